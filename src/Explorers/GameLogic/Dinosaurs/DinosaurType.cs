/*
 * Dinosaur species as bit flags, one bit each from 1 to 32, so a value can hold several at once.
 */
using System;

namespace Explorers.GameLogic.Dinosaurs
{
    #region Enum: DinosaurType

    [Flags]
    public enum DinosaurType
    {
        TyrannosaurusRex = 1 << 0,
        Velociraptor     = 1 << 1,
        Stegosaurus      = 1 << 2,
        Triceratops      = 1 << 3,
        Deinonychus      = 1 << 4,
        BabyTriceratops  = 1 << 5
    }

    #endregion
}
