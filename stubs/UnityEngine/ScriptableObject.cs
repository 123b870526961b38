// Stand-in for the Unity engine: ScriptableObject, a data asset; Awake and OnEnable run when one is
// created, loaded or copied.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			FrameLoop.Created(instance);
			return instance;
		}
	}
}
