/*
 * Transform properties a tween can target, in world and local variants.
 */
namespace Prime31.ZestKit
{
	public enum TransformTargetType
	{
		Position,
		LocalPosition,
		LocalScale,
		EulerAngles,
		LocalEulerAngles
	}
}
