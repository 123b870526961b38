/*
 * Picks runner segments one at a time. For the current index it first asks the game settings for a
 * single exception rule, then a repeating rule, and only if neither matches does it draw a random
 * active segment from the runtime database. The index and last segment persist between calls until
 * Reset clears them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.Runner
{
    public sealed class RunnerChainLogicModule
    {
        // The index for where the head is for the getnext function call
        int segmentIndex;

        /// <summary>
        /// Remembered so the random pick avoids returning the same segment twice in a row.
        /// </summary>
        RunnerSegment lastRunnerSegment;

        public RunnerChainLogicModule()
        {
            Reset();
        }

        public RunnerSegment GetNextSegment()
        {
            RunnerSegment segment = null;
            // The nested ifs give exception rules priority over repeating rules, and both over
            // random choice.
            if (!GameSettings.Instance.FindMatchingSingleExceptionRule(ref segment, segmentIndex))
                if (!GameSettings.Instance.FindMatchingRepeatingRule(ref segment, segmentIndex))
                    if (elbeRo.Database.RuntimeDatabaseManager.TryGetDatabase(out elbeRo.Database.AbstractGenericObjectDatabase<RunnerSegment> runnerSegmentDatabase))
                        GetRandomRunnerSegment(runnerSegmentDatabase, out segment);

            if (segment == null)
                Debug.LogError("Couldnt find a rule or a random active and nonrepeating segment!");

            // Both the index and the last segment advance even when the segment is null.
            segmentIndex += 1;
            lastRunnerSegment = segment;
            return segment;
        }

        void GetRandomRunnerSegment(elbeRo.Database.AbstractGenericObjectDatabase<RunnerSegment> database, out RunnerSegment segment)
        {
            List<RunnerSegment> activeSegments = database.FindAll(delegate (elbeRo.Database.IIdAsset s) { return ((RunnerSegment)s).Active; }).ConvertAll(delegate (elbeRo.Database.IIdAsset s) { return s as RunnerSegment; });
            for (int i = 0; i < activeSegments.Count; i++)
            {
                // Only the first match is removed, and a lone active segment is kept, so it may
                // repeat.
                if (activeSegments[i] == lastRunnerSegment)
                {
                    if (activeSegments.Count > 1)
                    {
                        activeSegments.RemoveAt(i);
                    }
                    else
                    {
                        Debug.LogWarning("Couldnt find a segment that is both active and wasn't already spawned as the last segment!");
                    }
                    break;
                }
            }
            if (activeSegments.Count == 0)
            {
                segment = null;
                return;
            }
            // The integer Random.Range excludes its upper bound, giving an index from 0 to
            // Count-1.
            segment = activeSegments[Random.Range(0, activeSegments.Count)];
        }

        public void Reset()
        {
            segmentIndex = 0;
            lastRunnerSegment = null;
        }
    }
}
