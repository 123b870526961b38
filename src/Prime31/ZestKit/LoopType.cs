/*
 * Loop modes, with None as the zero value.
 */
namespace Prime31.ZestKit
{
	public enum LoopType
	{
		None,
		RestartFromBeginning,
		PingPong
	}
}
