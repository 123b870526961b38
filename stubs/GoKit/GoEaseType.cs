// Replacement for the GoKit tween library: the ease curves (the ones the game uses, and Linear,
// the default of a config).

/// <summary>
/// How a tween moves from its start to its end value over time.
/// </summary>
public enum GoEaseType
{
    Linear,
    QuadIn,
    Punch
}
