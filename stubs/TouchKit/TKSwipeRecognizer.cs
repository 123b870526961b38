// Replacement for the TouchKit gesture library: the swipe recognizer. Distances are in screen
// pixels.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recognizes a swipe when a touch ends at least minimumDistance pixels from where it began along
/// one axis, and at most allowedVariance pixels away along the other.
/// </summary>
public class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
    private readonly float minimumDistance;
    private readonly float allowedVariance;
    /// <summary>
    /// Start position of each tracked finger.
    /// </summary>
    private readonly Dictionary<int, Vector2> starts = new Dictionary<int, Vector2>();

    public TKSwipeRecognizer(float minimumDistance, float allowedVariance)
    {
        this.minimumDistance = minimumDistance;
        this.allowedVariance = allowedVariance;
    }

    /// <summary>
    /// Raised with the recognizer when a swipe is recognized.
    /// </summary>
    public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

    /// <summary>
    /// The direction of the last recognized swipe (screen y points up).
    /// </summary>
    public TKSwipeDirection completedSwipeDirection { get; private set; }

    internal override void touchesUpdated(Touch[] touches)
    {
        foreach (Touch touch in touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                starts[touch.fingerId] = touch.position;
            }
            else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && starts.TryGetValue(touch.fingerId, out Vector2 start))
            {
                starts.Remove(touch.fingerId);
                if (touch.phase == TouchPhase.Ended)
                {
                    recognize(touch.position - start);
                }
            }
        }
    }

    private void recognize(Vector2 delta)
    {
        bool horizontal = Math.Abs(delta.x) >= Math.Abs(delta.y);
        float distance = horizontal ? Math.Abs(delta.x) : Math.Abs(delta.y);
        float variance = horizontal ? Math.Abs(delta.y) : Math.Abs(delta.x);
        if (distance < minimumDistance || variance > allowedVariance)
        {
            return;
        }

        completedSwipeDirection = horizontal
            ? (delta.x > 0f ? TKSwipeDirection.Right : TKSwipeDirection.Left)
            : (delta.y > 0f ? TKSwipeDirection.Up : TKSwipeDirection.Down);
        if (gestureRecognizedEvent != null)
        {
            gestureRecognizedEvent(this);
        }
    }
}
