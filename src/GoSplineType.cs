/// <summary>
/// Spline kinds: straight line, quadratic and cubic Bézier, and Catmull-Rom.
/// </summary>
public enum GoSplineType
{
    StraightLine,
    QuadraticBezier,
    CubicBezier,
    CatmullRom
}
