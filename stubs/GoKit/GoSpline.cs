// Replacement for the GoKit tween library: a path for GoTweenConfig.positionPath.
using UnityEngine;

/// <summary>
/// A Catmull-Rom spline through the nodes from the second to the last but one; the first and the
/// last node only shape the ends (callers repeat the start and end node).
/// </summary>
public class GoSpline
{
    private readonly Vector3[] nodes;

    public GoSpline(Vector3[] nodes)
    {
        this.nodes = nodes;
    }

    /// <summary>
    /// The point at t (0: start, 1: end), the segments taking equal shares of t.
    /// </summary>
    internal Vector3 getPointOnPath(float t)
    {
        int segments = nodes.Length - 3;
        float scaled = System.Math.Clamp(t, 0f, 1f) * segments;
        int i = System.Math.Min((int)scaled, segments - 1);
        float u = scaled - i;

        Vector3 p0 = nodes[i], p1 = nodes[i + 1], p2 = nodes[i + 2], p3 = nodes[i + 3];
        return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
    }
}
