// Stand-in for the Unity engine: AnimationCurve and Keyframe. The curve is evaluated linearly
// between its keys and clamped at both ends; tangents are kept but not used.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public int tangentMode;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
			tangentMode = 0;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		/// <summary>The keys, sorted by time.</summary>
		public Keyframe[] keys = new Keyframe[0];

		/// <summary>Adds a key in time order and returns its index; -1 when a key already has that time.</summary>
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

		public int AddKey(Keyframe key)
		{
			List<Keyframe> list = new List<Keyframe>(keys);
			int index = 0;
			while (index < list.Count && list[index].time < key.time)
			{
				index++;
			}
			if (index < list.Count && list[index].time == key.time)
			{
				return -1;
			}
			list.Insert(index, key);
			keys = list.ToArray();
			return index;
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
			{
				return 0f;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					float span = b.time - a.time;
					return span > 0f ? a.value + (b.value - a.value) * (time - a.time) / span : b.value;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
