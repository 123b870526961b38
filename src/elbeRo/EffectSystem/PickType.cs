/*
 * Effect pick modes with the same members and order as the audio PickType.
 */
using System;

namespace elbeRo.EffectSystem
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
