/*
 * Shows the runner round's running score, a row of heart images for the player's health, the
 * score-modifier text and a display for the active quest. On enable it takes a hearts renderer
 * from the object pool, reads the player's current health and then follows its changes, and
 * listens for quest start and quest success events. It also shows the currency dialog and spawns a
 * quest display if a quest was already active. On disable it undoes each of these and returns the
 * renderer to the pool. The exit button sends the "BackButton" trigger to the current minigame's
 * state machine.
 */
using System.Collections.Generic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Minigames;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Quests.Events;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using elbeRo.Audio;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.EventSystems;
using elbeRo.Pooling;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.UI.Transition;
using elbeRo.UI.Window;
using Explorers.GameLogic;
using Explorers.UI.Dialogs;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// This represents the top bar which displays the player's current score and the special items missions.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Runner Menu")]
    public class RunnerMenu : AbstractMenuSingleton<RunnerMenu>
    {
        /// <summary>
        /// The click handler is wired once in Awake, so it stays attached across enable and disable
        /// cycles.
        /// </summary>
        [HeaderAttribute("Buttons")]
        [SerializeField, VerifyNotNull] private GameObject exitButton = null;

        [HeaderAttribute("Labels")]
        [SerializeField, VerifyNotNull] private Text scoreLabel         = null;
        [SerializeField]                private Text modifierLabel      = null;
        [HeaderAttribute("Hearts Display")]
        [SerializeField, VerifyContiguous] private List<Image> heartImages    = null;
        [SerializeField, VerifyNotNull] private GameObject lifeLostEffect = null;
        [SerializeField, VerifyNotNull] private GameObject lifeGainedEffect = null;
        /// <summary>
        /// Template kept inactive in this menu's hierarchy; each started quest gets a pooled clone
        /// placed at the template's position.
        /// </summary>
        [SerializeField, VerifyNotNull] private GameObject questDisplayPrefab  = null;

        [HeaderAttribute("VFX")]
        [SerializeField] private GameObject uiSpeedUpVFX               = null;

        [HeaderAttribute("Audio")]
        [SerializeField] private AudioObject missionSucceededAudio     = null;

        /// <summary>
        /// Taken from the pool in OnEnable and returned in OnDisable, so it only exists while the
        /// menu is enabled.
        /// </summary>
        private LifeHeartRenderer heartsRenderer = null;
        /// <summary>
        /// Kept so that OnDisable unsubscribes from the same controller OnEnable subscribed to.
        /// </summary>
        private PlayerController playerController = null;
        private RunnerQuestDisplay questDisplayInstance = null;

        /// <summary>
        /// Exposes the score label's RectTransform to code that needs the label's place on screen.
        /// </summary>
        public RectTransform ScorePosition => scoreLabel.rectTransform;

        protected override void Awake()
        {
            base.Awake();
            // Hides the template so that only activated clones are ever visible.
            questDisplayPrefab.SetActive(false);
            UGUIEventListener.Get(exitButton).onPointerClick += HandleExitButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The renderer starts at 0 lives and gets the real count from SetLifes just below.
            heartsRenderer = ObjectPoolManager.CreateObject<LifeHeartRenderer>((renderer) =>
            {
                renderer.Initialize(heartImages, 0, lifeLostEffect, lifeGainedEffect);
            });

            playerController = RunnerManager.Instance.PlayerController;
            // Without a player controller the hearts stay at 0 and no health subscription is made.
            if (playerController != null)
            {
                // Sets the current health before subscribing, so the hearts are correct even if no
                // change event follows.
                SetLifes(playerController.Health);
                playerController.OnHealthChanged += SetLifes;
            }

            EventSystem.Instance.AddListener<QuestStarted>(HandleQuestStartedEvent);
            EventSystem.Instance.AddListener<QuestSucceeded>(HandleQuestSucceeded);

            // Read once per enable; the label does not update while the menu stays enabled.
            modifierLabel.text = BaseUpgradeManager.Instance.TotalScoreModifierText;

            CurrencyDialog.Instance.Show();
            // Covers a quest that started before this menu enabled, since the QuestStarted
            // listener was only just added.
            if (RunnerManager.Instance.ScoreModule.ActiveQuest)
            {
                UpdateActiveQuest(RunnerManager.Instance.ScoreModule.ActiveQuest);
            }
            questDisplayPrefab.SetActive(false);
        }

        private void OnDisable()
        {
            if (playerController != null)
            {
                playerController.OnHealthChanged -= SetLifes;
            }

            EventSystem.Instance.RemoveListener<QuestStarted>(HandleQuestStartedEvent);
            EventSystem.Instance.RemoveListener<QuestSucceeded>(HandleQuestSucceeded);

            // Dropping the reference does not return the display to the pool; the display returns
            // itself when the menu is deactivated, or after its tween-out once its quest succeeded.
            CurrencyDialog.Instance.Hide();
            questDisplayInstance = null;
            // Returned after the health unsubscription above, so no health change can reach a
            // renderer that is back in the pool.
            ObjectPoolManager.ReturnObject(heartsRenderer);
        }

        private void HandleExitButtonClickEvent(GameObject go)
        {
            // Input is switched off first; if no minigame is current, nothing else happens and the
            // menu stays non-interactive.
            SetInteractable(false);
            if (MinigameRuntimeManager.Current)
            {
                var stateMachineController = MinigameRuntimeManager.Current.Controller as StateMachineController;
                // The trigger name must match a trigger defined in the minigame's state machine.
                stateMachineController.SetTrigger("BackButton");
            }
        }

        protected override void Update()
        {
            base.Update();
            if (RunnerManager.Instance.IsInitialized)
            {
                // Written every frame, and only once the runner manager reports it is initialized.
                scoreLabel.text = RunnerManager.Instance.ScoreModule.TotalScore.ToString();
            }
        }

        private void SetLifes(int lifes)
        {
            heartsRenderer.SetLifes(lifes);
        }

        /// <summary>
        /// Each call clones a new display and overwrites questDisplayInstance, so earlier displays
        /// are left to return themselves to the pool. The clone is parented under this menu, moved
        /// to the template's anchored position, registered as a view on the quest controller and
        /// tweened in.
        /// </summary>
        private void UpdateActiveQuest(QuestController questController)
        {
            if (questController)
            {
                RectTransform rectTransform = questDisplayPrefab.GetComponent<RectTransform>();

                GameObject questDisplay = GameObjectPool.Instantiate(questDisplayPrefab, cachedRectTransform, rectTransform.position, null, null);
                questDisplay.SetActive(true);
                // In uGUI the first sibling draws first, so the quest display renders behind the
                // menu's other children.
                questDisplay.transform.SetAsFirstSibling();
                questDisplayInstance = questDisplay.GetComponent<RunnerQuestDisplay>();
                // Copied after parenting so the clone lines up with the template within this
                // menu's rect.
                questDisplayInstance.cachedRectTransform.anchoredPosition = rectTransform.anchoredPosition;
                questController.AddView(questDisplayInstance);
                questDisplayInstance.TweenIn();
            }
        }

        private void HandleQuestStartedEvent(QuestStarted @event)
        {
            UpdateActiveQuest(@event.Quest);
        }

        private void HandleQuestSucceeded(QuestSucceeded @event)
        {
            // Quest success only plays a sound here.
            AudioManager.Play(missionSucceededAudio);
        }

        public void PlaySpeedUpVFX()
        {
            // Both checks let the VFX object be left unassigned or contain no particle system
            // without error.
            if (uiSpeedUpVFX != null && uiSpeedUpVFX.GetComponentInChildren<ParticleSystem>() != null)
            {
                uiSpeedUpVFX.GetComponentInChildren<ParticleSystem>().Play();
            }
        }
    }
}
