/// <summary>
/// Two loop modes: restart from the beginning, or ping-pong.
/// </summary>
public enum GoLoopType
{
    RestartFromBeginning,
    PingPong
}
