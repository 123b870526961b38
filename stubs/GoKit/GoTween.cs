// Replacement for the GoKit tween library: one tween of one target, made by Go.to.
using System;
using System.Collections.Generic;

/// <summary>
/// Waits the config's delay, then moves the target's properties from their values at that moment
/// to the end values over duration seconds with the ease, and calls onComplete.
/// </summary>
public class GoTween : AbstractGoTween
{
    private readonly GoTweenConfig config;
    private float elapsed;
    /// <summary>
    /// One setter per tweened property, taking (linear progress, eased progress); made when the
    /// tween starts, so the start values are the ones after the delay.
    /// </summary>
    private List<Action<float, float>> properties;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
        state = GoTweenState.Running;
    }

    public object target { get; private set; }

    public float duration { get; private set; }

    internal void update(float deltaTime)
    {
        if (state != GoTweenState.Running)
        {
            return;
        }

        if (target is UnityEngine.Object unityObject && !unityObject)
        {
            destroy();
            return;
        }

        elapsed += deltaTime;
        if (elapsed < config.delay)
        {
            return;
        }

        float time = Math.Min(elapsed - config.delay, duration);
        goTo(time);
        if (time >= duration)
        {
            state = GoTweenState.Complete;
            Go.remove(this);
            if (config.onCompleteHandler != null)
            {
                config.onCompleteHandler(this);
            }
        }
    }

    public override void goTo(float time)
    {
        if (properties == null)
        {
            properties = config.properties.ConvertAll(property => property(target));
        }

        elapsed = config.delay + time;
        float progress = duration > 0f ? Math.Clamp(time / duration, 0f, 1f) : 1f;
        float eased = ease(config.easeType, progress);
        foreach (Action<float, float> property in properties)
        {
            property(progress, eased);
        }
    }

    /// <summary>
    /// Stops the tween for good; its onComplete is not called.
    /// </summary>
    public void destroy()
    {
        state = GoTweenState.Destroyed;
        Go.remove(this);
    }

    /// <summary>
    /// Maps linear progress (0..1) to the eased fraction of the way from start to end value.
    /// </summary>
    private static float ease(GoEaseType easeType, float t)
    {
        switch (easeType)
        {
            case GoEaseType.QuadIn:
                return t * t;
            case GoEaseType.Punch:
                // Out and back: a decaying swing that starts and ends at the start value.
                return t <= 0f || t >= 1f ? 0f : (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3));
            default:
                return t;
        }
    }
}
