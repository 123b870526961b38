/*
 * Cell lifecycle events as separate bits, so one value can select several.
 */
using System;

namespace Explorers.GameLogic.Runner
{
    [Flags]
    public enum CellEvent
    {
        OnCellSpawned = 1 << 0,
        OnCellEnter   = 1 << 1,
        OnCellStay    = 1 << 2,
        OnCellExit    = 1 << 3,
        OnCellCleanup = 1 << 4
    }
}
