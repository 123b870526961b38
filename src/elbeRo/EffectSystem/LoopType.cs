/*
 * Effect loop modes, mirroring the audio LoopType with Effect in Clip's place.
 */
using System;

namespace elbeRo.EffectSystem
{
    #region Enum: LoopType

    public enum LoopType
    {
        None,
        Effect,
        Sequence,
        SequenceLoopLast,
        SequenceRandomOrder,
        SequenceOnce
    }

    #endregion
}
