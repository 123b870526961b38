// Replacement for the GoKit tween library: the fluent description of a tween (properties, delay,
// ease, completion callback). Every setter returns the config.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a tween changes and how. Each tweened property is kept as a function that, when the tween
/// starts, reads the start value from the target and returns the setter for the running tween.
/// </summary>
public class GoTweenConfig
{
    internal readonly List<Func<object, Action<float, float>>> properties = new List<Func<object, Action<float, float>>>();
    internal float delay;
    internal GoEaseType easeType = GoEaseType.Linear;
    internal Action<AbstractGoTween> onCompleteHandler;

    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    /// <summary>
    /// Called with the tween when it has finished.
    /// </summary>
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }

    /// <summary>
    /// Tweens the Transform's localScale to endValue (by endValue when relative).
    /// </summary>
    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        return add(target =>
        {
            Transform transform = (Transform)target;
            Vector3 start = transform.localScale;
            Vector3 end = isRelative ? start + endValue : endValue;
            return (progress, eased) => transform.localScale = start + (end - start) * eased;
        });
    }

    /// <summary>
    /// Tweens the RectTransform's anchoredPosition to endValue (by endValue when relative).
    /// </summary>
    public GoTweenConfig anchoredPosition(Vector2 endValue, bool isRelative = false)
    {
        return add(target =>
        {
            RectTransform rectTransform = (RectTransform)target;
            Vector3 start = rectTransform.anchoredPosition;
            Vector3 end = isRelative ? start + (Vector3)endValue : (Vector3)endValue;
            return (progress, eased) => rectTransform.anchoredPosition = start + (end - start) * eased;
        });
    }

    /// <summary>
    /// Moves the Transform's position along the path.
    /// </summary>
    public GoTweenConfig positionPath(GoSpline path)
    {
        return add(target =>
        {
            Transform transform = (Transform)target;
            return (progress, eased) => transform.position = path.getPointOnPath(eased);
        });
    }

    /// <summary>
    /// Tweens the target's Color property of that name (for example "color").
    /// </summary>
    public GoTweenConfig colorProp(string propertyName, Color endValue)
    {
        return add(target =>
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            Color start = (Color)property.GetValue(target);
            return (progress, eased) => property.SetValue(target, new Color(
                start.r + (endValue.r - start.r) * eased,
                start.g + (endValue.g - start.g) * eased,
                start.b + (endValue.b - start.b) * eased,
                start.a + (endValue.a - start.a) * eased));
        });
    }

    /// <summary>
    /// Tweens the target's float property of that name (for example "alpha").
    /// </summary>
    public GoTweenConfig floatProp(string propertyName, float endValue)
    {
        return add(target =>
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            float start = (float)property.GetValue(target);
            return (progress, eased) => property.SetValue(target, start + (endValue - start) * eased);
        });
    }

    /// <summary>
    /// Shakes the Transform's position, scale and/or rotation (shakeType) by up to shakeMagnitude
    /// per axis, fading out linearly over the tween; a new offset every frameMod frames. At the
    /// start and the end of the tween the properties are at their start values.
    /// </summary>
    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod = 1, bool useLocalProperties = false)
    {
        return add(target =>
        {
            Transform transform = (Transform)target;
            Vector3 position = useLocalProperties ? transform.localPosition : transform.position;
            Vector3 scale = transform.localScale;
            Vector3 eulers = useLocalProperties ? transform.localEulerAngles : transform.eulerAngles;
            int frame = 0;

            return (progress, eased) =>
            {
                bool atRest = progress <= 0f || progress >= 1f;
                if (!atRest && frame++ % Math.Max(frameMod, 1) != 0)
                {
                    return;
                }

                float amount = atRest ? 0f : 1f - progress;
                if ((shakeType & GoShakeType.Position) != 0)
                {
                    Vector3 value = position + randomOffset(shakeMagnitude, amount);
                    if (useLocalProperties) transform.localPosition = value; else transform.position = value;
                }
                if ((shakeType & GoShakeType.Scale) != 0)
                {
                    transform.localScale = scale + randomOffset(shakeMagnitude, amount);
                }
                if ((shakeType & GoShakeType.Eulers) != 0)
                {
                    Vector3 value = eulers + randomOffset(shakeMagnitude, amount);
                    if (useLocalProperties) transform.localEulerAngles = value; else transform.eulerAngles = value;
                }
            };
        });
    }

    private GoTweenConfig add(Func<object, Action<float, float>> property)
    {
        properties.Add(property);
        return this;
    }

    private static Vector3 randomOffset(Vector3 magnitude, float amount)
    {
        return new Vector3(
            (UnityEngine.Random.value * 2f - 1f) * magnitude.x,
            (UnityEngine.Random.value * 2f - 1f) * magnitude.y,
            (UnityEngine.Random.value * 2f - 1f) * magnitude.z) * amount;
    }
}
