/*
 * A pooled UI element that shows one quest's description, icon and goal progress as
 * "progress/target", with a background that shows whether the quest is new or completed.
 * RunnerMenu clones it, then registers it with a QuestController through AddView, and the
 * controller is kept in Controller. UpdateView refreshes everything, OnQuestChanged refreshes only
 * the progress and OnQuestSucceeded refreshes only the completion state. A succeeded quest's
 * display tweens out and goes back to the pool. Disabling it unregisters it from its controller,
 * and returning it to the pool clears Controller.
 */
using System;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Pooling;
using elbeRo.UI.Transition;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// A display for a quest shown within the runner menu.
    /// </summary>
    public sealed class RunnerQuestDisplay : CachedMonoBehaviour, ITransitionContainer, IQuestView
    {
        [HeaderAttribute("Texts")]
        [SerializeField, VerifyNotNull] private Text title     = null;
        [SerializeField, VerifyNotNull] private Text amountText = null;

        [HeaderAttribute("Images")]
        [SerializeField, VerifyNotNull] private Image icon = null;

        [SerializeField, VerifyNotNull] private GameObject newMissionBackground = null;
        [SerializeField, VerifyNotNull] private GameObject completedMissionBackground = null;

        private AbstractTransition[] cachedTransitions;

        /// <summary>
        /// The transitions are gathered from the children on first access and cached, so children
        /// added later are not included.
        /// </summary>
        public AbstractTransition[] Transitions
        {
            get
            {
                if (cachedTransitions == null)
                {
                    cachedTransitions = GetComponentsInChildren<AbstractTransition>();
                }
                return cachedTransitions;
            }
        }

        public QuestController Controller { get; set; }

        public GameObject GameObject { get { return cachedGameObject; } }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// Unregistering here stops the controller from updating a display that has gone back to
        /// the pool.
        /// </summary>
        private void OnDisable()
        {
            if (Controller)
            {
                Controller.RemoveView(this);
            }
        }

        /// <summary>
        /// Returns the whole display object to the pool; the parent argument is not used.
        /// </summary>
        private void OnParentBeingDeactivated(GameObject parent)
        {
            GameObjectPool.ReturnToPool(cachedGameObject);
        }

        public void UpdateView()
        {
            title.text = Controller.Record.GetLocalizedDescription();
            icon.ApplySprite(Controller.Record.Settings.Image);

            // A succeeded quest's display tweens out in UpdateSucceeded and goes back to the pool.
            UpdateGoal();
            UpdateSucceeded();
        }

        public void OnQuestChanged()
        {
            UpdateGoal();
        }

        public void OnQuestSucceeded()
        {
            UpdateSucceeded();
        }

        private void UpdateGoal()
        {
            if (Controller)
            {
                var goalSetting = Controller.Record.Settings.GetGoal<AbstractQuestGoal>();
                Controller.Record.TryGetGoalRecord(goalSetting, out QuestGoalRecord goalRecord);

                // For example, a goal record with progress 3 and value 10 shows "3/10".
                amountText.text = $"{goalRecord.Progress}/{goalRecord.Value}";
            }
        }

        private void UpdateSucceeded()
        {
            bool isSucceeded = Controller.Record.GetIsSucceeded();
            // Exactly one of the two backgrounds is active at any time.
            newMissionBackground.SetActive(!isSucceeded);
            completedMissionBackground.SetActive(isSucceeded);
            // Only a succeeded quest's display tweens out; it returns to the pool when it finishes.
            if (isSucceeded)
            {
                this.TweenOut(() => GameObjectPool.ReturnToPool(cachedGameObject));
            }
        }

        private void OnReturnedToPool()
        {
            // A reused instance starts with no controller, and OnDisable then skips RemoveView.
            Controller = null;
        }
    }
}
