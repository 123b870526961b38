/*
 * Pick modes Disabled, Sequence, Random, RandomNotTwice and LoopStartingWithFirst, numbered 0 to
 * 4.
 */
using System;

namespace elbeRo.Audio
{
	#region Enum: PickType

	public enum PickType
	{
		Disabled,
		Sequence,
		Random,
		RandomNotTwice,
		LoopStartingWithFirst
	}

	#endregion
}
