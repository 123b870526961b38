/*
 * Audio categories Sfx, Music and Custom, numbered 0 to 2.
 */
using System;

namespace elbeRo.Audio
{
	#region Enum: CategoryType

	public enum CategoryType
	{
		Sfx,
		Music,
		Custom
	}

	#endregion
}
