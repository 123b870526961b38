/// <summary>
/// Tween lifecycle states running, paused, complete and destroyed, numbered 0 to 3.
/// </summary>
public enum GoTweenState
{
    Running,
    Paused,
    Complete,
    Destroyed
}
