// Replacement for the TouchKit gesture library: the base of gesture recognizers.
using UnityEngine;

/// <summary>
/// Gets the frame's touches from <see cref="TouchKit"/> and recognizes a gesture in them.
/// </summary>
public abstract class TKAbstractGestureRecognizer
{
    internal abstract void touchesUpdated(Touch[] touches);
}
