// Stand-in for the Unity engine: Animator. Nothing is animated; it records the parameters set, the
// triggers fired and the states played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private static readonly Dictionary<string, int> hashes = new Dictionary<string, int>();
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		/// <summary>What was asked, in order: "SetTrigger X", "SetBool X True", "Play X", "Rebind", "StopPlayback".</summary>
		internal readonly List<string> StandInLog = new List<string>();

		/// <summary>No root motion: nothing moves.</summary>
		public Vector3 deltaPosition => Vector3.zero;

		/// <summary>No root motion: the rotation stays the object's own.</summary>
		public Quaternion rootRotation => transform.rotation;

		/// <summary>A stable id per name (FNV-1a); the name can be found again from the id.</summary>
		public static int StringToHash(string name)
		{
			if (!hashes.TryGetValue(name, out int hash))
			{
				uint h = 2166136261;
				foreach (char c in name)
				{
					h = (h ^ c) * 16777619;
				}
				hash = (int)h;
				hashes[name] = hash;
				names[hash] = name;
			}
			return hash;
		}

		internal static string StandInName(int id) => names.TryGetValue(id, out string name) ? name : id.ToString();

		public void SetTrigger(string name) => SetTrigger(StringToHash(name));

		public void SetTrigger(int id)
		{
			StandInLog.Add("SetTrigger " + StandInName(id));
		}

		public void SetBool(int id, bool value) => StandInLog.Add("SetBool " + StandInName(id) + " " + value);

		public void Play(string stateName) => Play(stateName, -1, 0f);

		public void Play(string stateName, int layer, float normalizedTime)
		{
			StandInLog.Add("Play " + stateName);
		}

		/// <summary>Back to the default state with every parameter cleared.</summary>
		public void Rebind()
		{
			StandInLog.Add("Rebind");
		}

		public void StopPlayback() => StandInLog.Add("StopPlayback");
	}
}
