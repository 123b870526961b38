/*
 * Audio loop modes, from no looping to clip and sequence variants.
 */
using System;

namespace elbeRo.Audio
{
	#region Enum: LoopType

	public enum LoopType
	{
		None,
		Clip,
		Sequence,
		SequenceLoopLast,
		SequenceRandomOrder,
		SequenceOnce
	}

	#endregion
}
