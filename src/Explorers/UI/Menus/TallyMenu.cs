/*
 * After a runner round, shows a score tally and then alternates between it and a leaderboard. On
 * enable every row's text is hidden and a coroutine chain starts. After delayDuration, each row is
 * revealed in list order and its count and score count up while the running total grows. The total
 * then counts up from the unmodified sum to the modified total, the leaderboard is filled and
 * shown, and a second coroutine swaps the two containers until the menu is disabled. OnDisable
 * kills both coroutines and resets the running total and labels so the next enable starts over.
 * Exit and replay send "BackButton" or "ReplayButton" to the current minigame's state machine.
 */
using System.Collections;
using System.Collections.Generic;
using Explorers.GameLogic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Minigames;
using Explorers.GameLogic.Runner;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.General;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using Coroutine = elbeRo.General.Coroutine;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// This display shows the score-tally after playing a round of the runner.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Tally Menu")]
    public class TallyMenu : AbstractMenuSingleton<TallyMenu>
    {
        [Header("Buttons")]
        [SerializeField, VerifyNotNull] private GameObject exitButton   = null;
        [SerializeField, VerifyNotNull] private GameObject replayButton = null;

        [SerializeField] private Text totalScore    = null;
        [SerializeField] private Text totalModifier = null;

        /// <summary>
        /// Seconds taken by each row's count-up and by the final modifier count-up.
        /// </summary>
        [SerializeField] private float animationDuration = 0.5f;
        /// <summary>
        /// Seconds to wait after enable before the first row is revealed.
        /// </summary>
        [SerializeField] private float delayDuration = 0.5f;
        /// <summary>
        /// Seconds each container stays visible while the two alternate.
        /// </summary>
        [SerializeField] private float alternationDuration = 1f;
        [Header("Score")]
        [SerializeField] private GameObject scoreContainer = null;
        /// <summary>
        /// Rows animate in list order; modifierField may be left empty and is then skipped.
        /// </summary>
        [SerializeField, VerifyContiguous] private List<ScoreEventTypeAndTextFields> scoreTextFields = null;

        [Header("Leaderboard")]
        [SerializeField] private GameObject leaderBoardContainer = null;
        /// <summary>
        /// Its count sets how many leaderboard entries are read, so the leaderboard must hold at
        /// least that many.
        /// </summary>
        [SerializeField, VerifyContiguous] private List<NameAndScoreTextFields> leaderBoardTextFields = null;

        /// <summary>
        /// Unmodified sum of the rows animated so far; each row's total count-up and the modifier
        /// count-up start from it.
        /// </summary>
        private int cachedTotalScore = 0;
        /// <summary>
        /// Loop condition of AlternateBetweenLists; set only after the tally finishes and cleared
        /// on disable.
        /// </summary>
        private bool animateBetweenLists = false;
        private Coroutine animateTextFieldsCoroutine;
        private Coroutine alternatingCoroutine;

        protected override void Awake()
        {
            base.Awake();
            UGUIEventListener.Get(exitButton).onPointerClick += HandleExitButtonClickEvent;
            UGUIEventListener.Get(replayButton).onPointerClick += HandleReplayButtonClickEvent;
        }

        protected override void OnEnable()
        {
            scoreContainer.SetActive(true);
            leaderBoardContainer.SetActive(false);

            for (int i = 0; i < scoreTextFields.Count; i++)
            {
                scoreTextFields[i].amountField.enabled = false;
                scoreTextFields[i].scoreField.enabled = false;
                scoreTextFields[i].descriptionField.enabled = false;
                if (scoreTextFields[i].modifierField != null) scoreTextFields[i].modifierField.enabled = false;
                totalModifier.text = string.Empty;
            }

            AnimateList();
        }

        private void OnDisable()
        {
            if (alternatingCoroutine != null)
            {
                alternatingCoroutine.KillCoroutine();
                alternatingCoroutine = null;
            }
            if (animateTextFieldsCoroutine != null)
            {
                animateTextFieldsCoroutine.KillCoroutine();
                animateTextFieldsCoroutine = null;
            }
            this.animateBetweenLists = false;
            this.cachedTotalScore = 0;
            this.totalScore.text = string.Empty;
            this.totalModifier.text = string.Empty;
        }

        private void AnimateList()
        {
            // The alternating coroutine is only created in the completion callback, so it never
            // runs alongside the tally.
            animateTextFieldsCoroutine = Coroutine.Create(AnimateScoreTextFields(() =>
            {
                this.animateBetweenLists = true;
                alternatingCoroutine = Coroutine.Create(AlternateBetweenLists());
            }));
        }

        /// <summary>
        /// Begins with the leaderboard that SetLeaderBoard already showed, so it stays for one
        /// alternationDuration before the tally returns. The flag is only checked once per full
        /// cycle.
        /// </summary>
        private IEnumerator AlternateBetweenLists()
        {
            while (animateBetweenLists)
            {
                scoreContainer.SetActive(false);
                leaderBoardContainer.SetActive(true);
                yield return new WaitForSeconds(alternationDuration);
                scoreContainer.SetActive(true);
                leaderBoardContainer.SetActive(false);
                yield return new WaitForSeconds(alternationDuration);
            }
        }
        private IEnumerator AnimateScoreTextFields(System.Action onComplete)
        {
            yield return new WaitForSeconds(delayDuration);

            for (int i = 0; i < scoreTextFields.Count; i++)
            {
                scoreTextFields[i].amountField.enabled = true;
                scoreTextFields[i].scoreField.enabled = true;
                scoreTextFields[i].descriptionField.enabled = true;
                if (scoreTextFields[i].modifierField != null) scoreTextFields[i].modifierField.enabled = true;

                int score = RunnerManager.Instance.ScoreModule.GetScore(scoreTextFields[i].eventType);
                // Score divided by the per-event reward gives the event count, for example 250 /
                // 50 = 5, and integer division truncates. A reward of 0 would throw a
                // DivideByZeroException.
                int amount = score / GameSettings.Instance.GetScoreEventReward(scoreTextFields[i].eventType);
                // The global modifier is applied to the displayed count only; the score added to
                // the total stays unmodified.
                int modifiedAmount = BaseUpgradeManager.Instance.ApplyGlobalModifier(amount, scoreTextFields[i].eventType);

                // Each row finishes its count-up before the next row is revealed.
                yield return AnimateScoreTextField(scoreTextFields[i], modifiedAmount, score);
            }

            // Passes the unmodified sum built up by the rows as the start value.
            yield return AnimateTotalScoreModifier(cachedTotalScore);

            SetLeaderBoard();
            onComplete();
        }

        private IEnumerator AnimateScoreTextField(ScoreEventTypeAndTextFields textField, int amount, int score)
        {
            float delta = 0;

            while (delta < animationDuration)
            {
                // Mathf.Lerp clamps t to 0..1, and the cast truncates. For example, amount 5 at
                // half the duration gives 2.5, which shows as "(2)".
                textField.amountField.text = "(" + (int)Mathf.Lerp(0, amount, delta / animationDuration) + ")";
                textField.scoreField.text = ((int)Mathf.Lerp(0, score, delta / animationDuration)).ToString();
                if(textField.modifierField) textField.modifierField.text = BaseUpgradeManager.Instance.GetGlobalModifierText(textField.eventType);
                // The total counts from the previous sum to the previous sum plus this row's
                // score.
                totalScore.text = ((int)Mathf.Lerp(cachedTotalScore, cachedTotalScore + score, delta / animationDuration)).ToString();
                yield return new WaitForEndOfFrame();
                // Time is added after each frame, so the loop lasts about animationDuration. A
                // duration of 0 or less skips the loop and goes straight to the final values.
                delta += Time.deltaTime;
            }

            // The exact final values are written because the truncated lerp stops short of them.
            cachedTotalScore += score;
            totalScore.text = cachedTotalScore.ToString();
            textField.amountField.text = "(" + amount + ")";
            textField.scoreField.text = score.ToString();
        }

        private IEnumerator AnimateTotalScoreModifier(int unmodifiedTotalScore)
        {
            float delta = 0;
            // The modifier text appears as the total begins counting toward the modified score.
            totalModifier.text = BaseUpgradeManager.Instance.TotalScoreModifierText;

            while (delta < animationDuration)
            {
                // Counts from the unmodified sum up to the modified total.
                totalScore.text = ((int)Mathf.Lerp(unmodifiedTotalScore, RunnerManager.Instance.ScoreModule.ModifiedTotalScore, delta / animationDuration)).ToString();
                yield return new WaitForEndOfFrame();
                delta += Time.deltaTime;
            }

            totalScore.text = RunnerManager.Instance.ScoreModule.ModifiedTotalScore.ToString();
        }

        private void SetLeaderBoard()
        {
            // Entries are read by index up to leaderBoardTextFields.Count.
            List<GameSettings.LeaderBoardEntry> leaderBoard = new List<GameSettings.LeaderBoardEntry>(RunnerManager.Instance.GetFilledLeaderBoard());

            scoreContainer.SetActive(false);
            leaderBoardContainer.SetActive(true);

            for (int i = 0; i < leaderBoardTextFields.Count; i++)
            {
                leaderBoardTextFields[i].nameField.text = leaderBoard[i].name;
                leaderBoardTextFields[i].scoreField.text = leaderBoard[i].score.ToString();
                // Any entry whose name equals the player name is shown in yellow. All others are
                // reset to white so that fields reused across rounds lose an old highlight.
                if (leaderBoard[i].name.Equals(GameSettings.Instance.LeaderBoardPlayerName))
                {
                    leaderBoardTextFields[i].nameField.color = Color.yellow;
                    leaderBoardTextFields[i].scoreField.color = Color.yellow;
                }
                else
                {
                    leaderBoardTextFields[i].nameField.color = Color.white;
                    leaderBoardTextFields[i].scoreField.color = Color.white;
                }
            }
        }

        private void HandleExitButtonClickEvent(GameObject go)
        {
            // Same as the runner menu's exit: input is switched off even when no minigame is
            // current.
            SetInteractable(false);
            if (MinigameRuntimeManager.Current)
            {
                var stateMachineController = MinigameRuntimeManager.Current.Controller as StateMachineController;
                stateMachineController.SetTrigger("BackButton");
            }
        }

        private void HandleReplayButtonClickEvent(GameObject go)
        {
            // Input is switched off before sending "ReplayButton", as with exit.
            SetInteractable(false);
            if (MinigameRuntimeManager.Current)
            {
                var stateMachineController = MinigameRuntimeManager.Current.Controller as StateMachineController;
                stateMachineController.SetTrigger("ReplayButton");
            }
        }

        [System.Serializable]
        public struct ScoreEventTypeAndTextFields
        {
            [SerializeField] public ScoreEventType eventType;
            [SerializeField] public Text amountField;
            [SerializeField] public Text modifierField;
            [SerializeField] public Text scoreField;
            [SerializeField] public Text descriptionField;
        }

        [System.Serializable]
        public struct NameAndScoreTextFields
        {
            [SerializeField] public Text nameField;
            [SerializeField] public Text scoreField;
        }
    }
}
