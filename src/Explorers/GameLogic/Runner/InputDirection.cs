/*
 * Four directions as bits 1, 2, 4 and 8, so several can be held together.
 */
using System;

namespace Explorers.GameLogic.Runner
{
    [Flags]
    public enum InputDirection
    {
        Up    = 1 << 0,
        Right = 1 << 1,
        Down  = 1 << 2,
        Left  = 1 << 3
    }
}
