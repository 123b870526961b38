using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// Database for storing runner segments.
    /// </summary>
    public sealed class RunnerSegmentDatabase : AbstractGenericObjectDatabase<RunnerSegment>
    {
    }
}
