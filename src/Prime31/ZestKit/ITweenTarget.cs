/*
 * Gets and sets a struct value of type T on a target object.
 */
namespace Prime31.ZestKit
{
	public interface ITweenTarget<T> where T : struct
	{
		void setTweenedValue(T value);

		T getTweenedValue();

		object getTargetObject();
	}
}
