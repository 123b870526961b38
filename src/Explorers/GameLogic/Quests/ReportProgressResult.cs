/*
 * None is 0; Reported and GoalFinished are bits 1 and 2, combinable.
 */
using System;

namespace Explorers.GameLogic.Quests
{
    [Flags]
    public enum ReportProgressResult
    {
        None         = 0 << 0,
        Reported     = 1 << 0,
        GoalFinished = 1 << 1
    }
}
