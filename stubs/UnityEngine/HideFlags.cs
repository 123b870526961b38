// Stand-in for the Unity engine: HideFlags, editor visibility and save flags (recorded only).
using System;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1,
		NotEditable = 2,
		HideAndDontSave = 4
	}
}
