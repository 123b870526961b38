// Replacement for the GoKit tween library: the base of tweens, as handed to onComplete callbacks.

/// <summary>
/// A tween that can be moved to a point in time.
/// </summary>
public abstract class AbstractGoTween
{
    public GoTweenState state { get; protected set; }

    /// <summary>
    /// Puts the tweened properties where they are at time seconds into the tween (0: the start).
    /// </summary>
    public abstract void goTo(float time);
}
