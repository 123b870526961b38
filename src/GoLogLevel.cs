/// <summary>
/// Log levels from None to Error, numbered 0 to 3 in order.
/// </summary>
public enum GoLogLevel
{
    None,
    Info,
    Warn,
    Error
}
