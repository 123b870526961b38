using System;
using System.Collections.Generic;

using UnityEngine;

using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic
{
    /// <summary>
    /// Global tuning asset, loaded from Resources/GameSettings: runner grid and movement, score
    /// rewards, currency icons, the leaderboard and the segment chain rules.
    /// </summary>
    public sealed class GameSettings : ScriptableObject
    {
        #region Nested Types

        [Serializable]
        public class LeaderBoardEntry
        {
            public string name;
            public int score;

            public LeaderBoardEntry(string name, int score)
            {
                this.name = name;
                this.score = score;
            }
        }

        [Serializable]
        public class ScoreEventReward
        {
            public ScoreEventType type;
            public int reward;
        }

        [Serializable]
        public class CurrencyIcon
        {
            public Currency currency;
            public Sprite icon;
        }

        /// <summary>
        /// The segment placed at exactly one position of the chain (0 is the first segment).
        /// </summary>
        [Serializable]
        public class SingleExceptionRule
        {
            public int position;
            public RunnerSegment segment;
        }

        /// <summary>
        /// The segment placed every interval positions: interval 5 gives positions 5, 10, 15, ...
        /// </summary>
        [Serializable]
        public class RepeatingRule
        {
            public int interval;
            public RunnerSegment segment;
        }

        #endregion

        #region Fields

        private static GameSettings instance;

        [Header("Runner")]
        [SerializeField] private Vector3 cellSize = Vector3.one;
        [SerializeField] private float runnerSpeed;
        [SerializeField] private float boostDuration;
        [SerializeField] private float gravity;
        [SerializeField] private float swapLaneDuration;
        [SerializeField] private int minPreLoadedSegments;
        [SerializeField] private int snapBackThreshold;
        [SerializeField] private Coordinates playerVehicleSpawnCoordinates;
        [SerializeField] private float enemyWithCageFleeingSpeed;

        [Header("Score")]
        [SerializeField] private List<ScoreEventReward> scoreEventRewards = new List<ScoreEventReward>();
        [SerializeField] private List<CurrencyIcon> currencyIcons = new List<CurrencyIcon>();

        [Header("Leaderboard")]
        [SerializeField] private List<LeaderBoardEntry> leaderBoardFakeEntries = new List<LeaderBoardEntry>();
        [SerializeField] private string leaderBoardPlayerName;

        [Header("Segment Chain")]
        [SerializeField] private List<SingleExceptionRule> singleExceptionRules = new List<SingleExceptionRule>();
        [SerializeField] private List<RepeatingRule> repeatingRules = new List<RepeatingRule>();

        #endregion

        #region Properties

        public static GameSettings Instance
        {
            get
            {
                if (!instance)
                {
                    instance = Resources.Load<GameSettings>("GameSettings");
                }
                return instance;
            }
        }

        public static Vector3 CellSize { get { return Instance.cellSize; } }
        public static float BoostDuration { get { return Instance.boostDuration; } }
        public static int MinPreLoadedSegments { get { return Instance.minPreLoadedSegments; } }
        public static int SnapBackThreshold { get { return Instance.snapBackThreshold; } }

        /// <summary>
        /// Forward step per physics tick: the base speed times SpeedModifier.
        /// </summary>
        public float RunnerSpeed { get { return runnerSpeed * SpeedModifier; } }

        /// <summary>
        /// Runtime only: reset to 1 at the start of a run, raised by speed cells.
        /// </summary>
        public float SpeedModifier { get; set; } = 1f;

        public float Gravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        public float SwapLaneDuration
        {
            get { return swapLaneDuration; }
            set { swapLaneDuration = value; }
        }

        public Coordinates PlayerVehicleSpawnCoordinates { get { return playerVehicleSpawnCoordinates; } }
        public float EnemyWithCageFleeingSpeed { get { return enemyWithCageFleeingSpeed; } }
        public List<LeaderBoardEntry> LeaderBoardFakeEntries { get { return leaderBoardFakeEntries; } }
        public string LeaderBoardPlayerName { get { return leaderBoardPlayerName; } }

        #endregion

        #region Methods

        /// <summary>
        /// Points for one event of the type; 0 when the type has no reward set.
        /// </summary>
        public int GetScoreEventReward(ScoreEventType type)
        {
            ScoreEventReward entry = scoreEventRewards.Find(r => r.type == type);
            return entry != null ? entry.reward : 0;
        }

        /// <summary>
        /// Null when the currency has no icon set.
        /// </summary>
        public Sprite GetCurrencyIcon(Currency currency)
        {
            CurrencyIcon entry = currencyIcons.Find(i => i.currency == currency);
            return entry != null ? entry.icon : null;
        }

        /// <summary>
        /// Writes the segment fixed at this chain position, if any, and reports whether one is.
        /// </summary>
        public bool FindMatchingSingleExceptionRule(ref RunnerSegment segment, int segmentIndex)
        {
            SingleExceptionRule rule = singleExceptionRules.Find(r => r.position == segmentIndex);
            if (rule == null)
            {
                return false;
            }

            segment = rule.segment;
            return true;
        }

        /// <summary>
        /// Writes the segment of the first repeating rule due at this chain position, if any, and
        /// reports whether one is.
        /// </summary>
        public bool FindMatchingRepeatingRule(ref RunnerSegment segment, int segmentIndex)
        {
            RepeatingRule rule = repeatingRules.Find(r => r.interval > 0 && segmentIndex > 0 && segmentIndex % r.interval == 0);
            if (rule == null)
            {
                return false;
            }

            segment = rule.segment;
            return true;
        }

        #endregion
    }
}
