using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Quests.Events;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Runner.Destructibles;
using Explorers.GameLogic.Runner.Events;
using Explorers.GameLogic.Runner.Pickups;
using Explorers.UI;
using Explorers.UI.Menus;
using elbeRo;
using elbeRo.EventSystems;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Explorers.GameLogic.BaseUpgrades;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// A score module that keeps track of runner score (pickups, dinosaurs, destructibles, results).
    /// </summary>
    public sealed class RunnerScoreModule : IRunnerModule
    {
        /// <summary>
        /// Holds one entry per ScoreEventType, filled with zeros by FillDictionaryWithValues, so
        /// TrackScore can add with += and never meets a missing key.
        /// </summary>
        private Dictionary<ScoreEventType, int> score = new Dictionary<ScoreEventType, int>();

        /// <summary>
        /// Running sum of every amount passed to TrackScore, kept alongside the per-type totals.
        /// </summary>
        private int totalScore;

        private List<GameObject> unlockedDinosaurs = new List<GameObject>();

        /// <summary>
        /// Raw pickup amounts per currency for this run, before any global modifier; these are what
        /// ApplyModifierAndAddCredits converts to credits.
        /// </summary>
        private Dictionary<Currency, int> pickups = new Dictionary<Currency, int>();

        private QuestController activeQuest;

        private List<QuestController> finishedQuests = new List<QuestController>();

        public RunnerScoreModule()
        {
            FillDictionaryWithValues();
            // The listener stays registered until Dispose is called.
            EventSystem.Instance.AddListener<QuestSucceeded>(HandleQuestSucceededEvent);
        }

        /// <summary>
        /// Gets the total score with global score modifier applied.
        /// </summary>
        public int ModifiedTotalScore
        {
            // The modifier is a fraction added to 1, so 0.25 on a total of 1000 gives 1250; the
            // cast to int drops any fractional part.
            get { return (int)((1 + BaseUpgradeManager.Instance.TotalScoreModifier) * totalScore); }
        }

        /// <summary>
        /// Gets the total score
        /// </summary>
        public int TotalScore
        {
            get { return totalScore; }
        }

        /// <summary>
        /// Gets a list of unlocked dinosaurs
        /// </summary>
        public List<GameObject> UnlockedDinosaurs
        {
            get { return unlockedDinosaurs; }
        }

        /// <summary>
        /// Gets a list of pickups
        /// </summary>
        public Dictionary<Currency, int> Pickups
        {
            get { return pickups; }
        }

        /// <summary>
        /// Gets the active quest, if there is any.
        /// </summary>
        public QuestController ActiveQuest
        {
            get { return activeQuest; }
        }

        /// <summary>
        /// Gets the number of finished quests.
        /// </summary>
        public int NumFinishedQuests
        {
            get { return finishedQuests.Count; }
        }

        private void FillDictionaryWithValues()
        {
            // Called again after score.Clear(), so every enum value must be added back or later
            // TrackScore calls would throw on a missing key.
            var values = Enum.GetValues(typeof (ScoreEventType));
            foreach (var value in values)
            {
                score.Add((ScoreEventType) value, 0);
            }
        }

        /// <summary>
        /// Gets the score value.
        /// </summary>
        /// <param name="type"> The specified score type. </param>
        /// <returns>Returns the score amount for a specified type.</returns>
        public int GetScore(ScoreEventType type)
        {
            if (score.ContainsKey(type))
            {
                // Falls back to 0 for a type with no entry.
                return score[type];
            }
            return 0;
        }

        /// <summary>
        /// Adds score for a specified score type.
        /// </summary>
        /// <param name="eventType"> The specified score type to add to. </param>
        /// <param name="amount"> Amount added to the score. </param>
        private void TrackScore(ScoreEventType eventType, int amount)
        {
            score[eventType] += amount;
            totalScore += amount;
        }

        /// <summary>
        /// Removes all scores.
        /// </summary>
        public void ClearScore()
        {
            // apply any global score modifier to any pickups score, add credits to local player
            ApplyModifierAndAddCredits();

            // Clearing and refilling resets every type to zero while keeping one entry per enum
            // value.
            score.Clear();
            FillDictionaryWithValues();

            unlockedDinosaurs.Clear();
            pickups.Clear();
            totalScore = 0;

            ClearQuests();
        }

        public void ApplyModifierAndAddCredits()
        {
            // Calculating earned credits
            Dictionary<Currency, int> earnedPickups = new Dictionary<Currency, int>();
            // Each currency is modified using the score event type it maps to, so the global
            // modifier for coins, blueprints or glowing fruits applies separately.
            foreach (KeyValuePair<Currency, int> pickup in pickups)
            {
                var modifiedAmount =
                    BaseUpgradeManager.Instance.ApplyGlobalModifier(pickup.Value,
                        GetScoreEventTypeFromCurrency(pickup.Key));
                earnedPickups.Add(pickup.Key, modifiedAmount);
            }
            // Called once per ClearScore; calling it again before the pickups are cleared would
            // grant the same credits twice.
            LocalPlayer.Instance.AddCredits(earnedPickups);
        }

        /// <summary>
        /// Tracks caught dinosaurs quest progress, score gain and adds it to a player.
        /// </summary>
        /// <param name="dinosaurSettings"> Dinosaur that was caught. </param>
        public void TrackCaughtDinosaur(DinosaurSettings dinosaurSettings)
        {
            var questProgress = QuestProgress.Create<CatchGoal>(1).AddParameter("dinosaurSettings", dinosaurSettings);
            QuestManager.ReportQuestProgress(questProgress);
            // A caught dinosaur adds a flat reward, whatever the dinosaur.
            TrackScore(ScoreEventType.DinosaurUnlocked, GameSettings.Instance.GetScoreEventReward(ScoreEventType.DinosaurUnlocked));
            unlockedDinosaurs.Add(dinosaurSettings.UnboxingPosePrefab);

            var record = LocalPlayer.Instance.Record.Dinosaurs.LoadOrCreate(dinosaurSettings);
            LocalPlayer.Instance.AddDinosaur(record);
        }

        /// <summary>
        /// Tracks pickup quest progress, score gain.
        /// </summary>
        /// <param name="pickup"> The pickup gathered from the runner. </param>
        public void TrackPickup(Pickup pickup)
        {
            var currencyType = pickup.Currency;
            var amount = pickup.Amount;
            QuestManager.ReportQuestProgress(QuestProgress.Create<PickupGoal>(pickup.Amount).AddParameter("currencyType", currencyType));
            var scoreEventType = GetScoreEventTypeFromCurrency(currencyType);
            // Score scales with the pickup amount: 5 coins at a reward of 10 give 50.
            var score = pickup.Amount * GameSettings.Instance.GetScoreEventReward(scoreEventType);
            TrackScore(scoreEventType, score);

            if (pickup.ShowScore)
            {
                ShowPickUpScorePopup(pickup, score);
            }

            // The first pickup of a currency creates its entry; later ones add to it.
            if (!pickups.ContainsKey(currencyType))
            {
                pickups.Add(currencyType, amount);
            }
            else
            {
                pickups[currencyType] += amount;
            }
            // Shows the running total for the run, not the amount of this single pickup.
            LocalPlayer.Instance.ShowIntermediateCurrency(currencyType, pickups[currencyType]);
        }

        private void ShowPickUpScorePopup(Pickup pickup, int score)
        {
            var pickupScreenPos = pickup.cachedGameObject.WorldToPointOnRectTransform(ScreenPopups.Instance.cachedRectTransform);
            var worldPosition = RunnerMenu.Instance.ScorePosition.position;
            ScreenPopups.ShowScoreMessage(score, pickupScreenPos, worldPosition);
        }

        /// <summary>
        /// Tracks destructible quest progress, score gain.
        /// </summary>
        /// <param name="destructible"> The destructible destroyed by the runner. </param>
        public void TrackDestructible(Destructible destructible)
        {
            QuestManager.ReportQuestProgress(QuestProgress.Create<DestructionGoal>(1));
            var scoreEventType = ScoreEventType.Destructible;
            var score = GameSettings.Instance.GetScoreEventReward(scoreEventType);
            TrackScore(scoreEventType, score);
            ShowDestructibleScorePopup(destructible, score);
        }

        private void ShowDestructibleScorePopup(Destructible destructible, int score)
        {
            Vector3 destructibleScreenPos = destructible.cachedGameObject.WorldToPointOnRectTransform(ScreenPopups.Instance.cachedRectTransform);
            Vector3 worldPosition = RunnerMenu.Instance.ScorePosition.position;
            ScreenPopups.ShowScoreMessage(score, destructibleScreenPos, worldPosition);
        }

        private static ScoreEventType GetScoreEventTypeFromCurrency(Currency currency)
        {
            switch (currency)
            {
                case Currency.Coins:
                    return ScoreEventType.CoinCollected;

                case Currency.BluePrints:
                    return ScoreEventType.BluePrintCollected;

                case Currency.GlowingFruits:
                    return ScoreEventType.GlowingFruitCollected;
            }
            // Any currency not listed here scores as a coin.
            return ScoreEventType.CoinCollected;
        }

        /// <summary>
        /// Tracks distance quest progress, score gain.
        /// </summary>
        /// <param name="distance"> Distance traveled (meters) </param>
        public void TrackDistance(int distance)
        {
            var questProgress = QuestProgress.Create<DistanceGoal>(distance);
            QuestManager.ReportQuestProgress(questProgress);
            // Score is the distance times the per-meter reward: 120 meters at 2 gives 240.
            TrackScore(ScoreEventType.Distance, distance * GameSettings.Instance.GetScoreEventReward(ScoreEventType.Distance));
        }

        /// <summary>
        /// Starts a random quest.
        /// </summary>
        public void StartRandomQuest()
        {
            // Removes any current quest first, so only one quest is active at a time.
            ClearActiveQuest();
            QuestSettings quest = QuestManager.GetRandomQuest();
            if (quest)
            {
                StartQuest(quest);
            }
            else
            {
                Debug.LogError("ScoreModule: no random quest found.");
            }
        }

        private void StartQuest(QuestSettings quest)
        {
            QuestController controller = QuestManager.StartQuest(quest);
            if (controller)
            {
                // If QuestManager returns no controller, the active quest stays null.
                SetActiveQuest(controller);
            }
        }

        private bool TryGetQuestControllerByQuestSettings(QuestSettings questSettings, out QuestController questController)
        {
            // Returns false when no finished quest uses these settings.
            questController = finishedQuests.FirstOrDefault(controller => questSettings == controller.Record.Settings);
            return questController;
        }

        /// <summary>
        /// Sets the current active quest.
        /// </summary>
        /// <param name="questController"> Controller of the quest. </param>
        private void SetActiveQuest(QuestController questController)
        {
            activeQuest = questController;
            // Listeners are notified also when the quest is cleared to null.
            EventSystem.Instance.SendEvent<ActiveQuestChanged>(@event => { @event.Quest = questController; });
        }

        /// <summary>
        /// Handles the events when a quest is completed.
        /// </summary>
        private void HandleQuestSucceededEvent(QuestSucceeded @event)
        {
            // Successes of quests other than the active one are ignored.
            if (@event.Quest == activeQuest)
            {
                TrackQuestScore();
                // The quest's own rewards go to the player at once, without the score modifiers.
                for (int i = 0; i < activeQuest.Record.Settings.NumRewards; i++)
                {
                    QuestReward reward = activeQuest.Record.Settings.GetRewardAt(i);
                    LocalPlayer.Instance.AddCredits(reward.Currency, reward.Amount);
                }
                AddFinishedQuest(activeQuest);
                // Starts a new quest straight away, so a run always moves on to the next quest
                // after each success.
                StartRandomQuest();
            }
        }

        /// <summary>
        /// Adds quest to finished quests.
        /// </summary>
        /// <param name="questController"> Quest to be added to finished quests. </param>
        private void AddFinishedQuest(QuestController questController)
        {
            // The quest is unregistered from QuestManager but kept here so the results can still
            // read it.
            QuestManager.RemoveQuest(questController);
            finishedQuests.Add(questController);
        }

        /// <summary>
        /// Clears quests, removes active and finished quests.
        /// </summary>
        private void ClearQuests()
        {
            finishedQuests.Clear();
            ClearActiveQuest();
        }

        private void ClearActiveQuest()
        {
            if (activeQuest != null)
            {
                // Only an active quest is removed from QuestManager here; finished quests were
                // already removed when they succeeded.
                QuestManager.RemoveQuest(activeQuest);
                SetActiveQuest(null);
            }
        }

        /// <summary>
        /// Gets the specified finished quest.
        /// </summary>
        /// <param name="index"> The specified index. </param>
        /// <returns> Returns finished quest at <c> index </c>. </returns>
        public QuestController GetFinishedQuestAt(int index)
        {
            // Throws when index is outside 0 to NumFinishedQuests - 1.
            return finishedQuests[index];
        }

        /// <summary>
        /// Tracks quest score.
        /// </summary>
        private void TrackQuestScore()
        {
            var successReward = GameSettings.Instance.GetScoreEventReward(ScoreEventType.MissionCompleted);
            TrackScore(ScoreEventType.MissionCompleted, successReward);
        }

        private void ShowQuestScorePopup(QuestController questController, int score)
        {
            IQuestView view = questController.GetViewAt(0);
            Vector3 questScreenPos = view.GameObject.WorldToPointOnRectTransform(ScreenPopups.Instance.cachedRectTransform);
            Vector3 worldPosition = RunnerMenu.Instance.ScorePosition.position;
            ScreenPopups.ShowScoreMessage(score, questScreenPos, worldPosition);
        }

        public void Dispose()
        {
            // Must be called when the module is discarded, or the event system keeps a reference
            // to it and the handler keeps running.
            EventSystem.Instance.RemoveListener<QuestSucceeded>(HandleQuestSucceededEvent);
        }
    }
}
