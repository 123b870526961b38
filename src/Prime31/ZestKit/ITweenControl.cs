/*
 * Extends ITweenable with a context object, jumping to an elapsed time, a completion enumerator
 * and target access.
 */
using System.Collections;

namespace Prime31.ZestKit
{
	public interface ITweenControl : ITweenable
	{
		object context { get; }

		void jumpToElapsedTime(float elapsedTime);

		IEnumerator waitForCompletion();

		object getTargetObject();
	}
}
