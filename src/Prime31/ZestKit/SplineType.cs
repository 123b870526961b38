/*
 * Spline kinds, with a general Bezier added after CatmullRom as value 4.
 */
namespace Prime31.ZestKit
{
	public enum SplineType
	{
		StraightLine,
		QuadraticBezier,
		CubicBezier,
		CatmullRom,
		Bezier
	}
}
