// Stand-in for the Unity engine: Animator. Nothing is animated; it records the parameters
// (triggers are bools until reset, as in Unity), the triggers fired and the states played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private static readonly Dictionary<string, int> hashes = new Dictionary<string, int>();
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		/// <summary>What was asked, in order: "SetTrigger X", "ResetTrigger X", "Play X", "Rebind", "StopPlayback".</summary>
		internal readonly List<string> StandInLog = new List<string>();

		/// <summary>The state played last, or null.</summary>
		internal string StandInState { get; private set; }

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
			parameters[id] = true;
			StandInLog.Add("SetTrigger " + StandInName(id));
		}

		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));

		public void ResetTrigger(int id)
		{
			parameters[id] = false;
			StandInLog.Add("ResetTrigger " + StandInName(id));
		}

		public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
		public void SetBool(int id, bool value) => parameters[id] = value;
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;

		public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
		public void SetFloat(int id, float value) => parameters[id] = value;
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;

		public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
		public void SetInteger(int id, int value) => parameters[id] = value;
		public int GetInteger(string name) => GetInteger(StringToHash(name));
		public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;

		public void Play(string stateName) => Play(stateName, -1, 0f);

		public void Play(string stateName, int layer, float normalizedTime)
		{
			StandInState = stateName;
			StandInLog.Add("Play " + stateName);
		}

		/// <summary>Back to the default state with every parameter cleared.</summary>
		public void Rebind()
		{
			parameters.Clear();
			StandInState = null;
			StandInLog.Add("Rebind");
		}

		public void StopPlayback() => StandInLog.Add("StopPlayback");
	}
}
