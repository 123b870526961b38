using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Runner.Pickups;
using UnityEngine;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// Score result data.
    /// </summary>
    public class RunnerScoreResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunnerScoreResult" /> class.
        /// </summary>
        public RunnerScoreResult()
        {
        }
    }
}
