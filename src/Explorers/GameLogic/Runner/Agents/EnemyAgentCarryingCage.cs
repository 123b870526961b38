/*
 * An enemy that carries a caged dinosaur, which the player frees by clicking the enemy while level
 * with it and close beside it. Update measures that adjacency every frame. Each change of the flag
 * shows or hides the interaction icon prompt and spawns or clears a pooled adjacency effect. Each
 * accepted click spends one tap and hides a chain at particular counts. At zero taps the cage
 * opens, the carried dinosaur is credited to the score module and the enemy flees faster. OnEnable
 * and OnReturnedToPool restore taps, chains and cage so a pooled instance starts fresh.
 */
using elbeRo.Audio;
using UnityEngine;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells;
using Explorers.GameLogic.World;
using Explorers.UI.Menus;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Pooling;
using elbeRo.General;
using elbeRo.Singleton;
using UnityEngine.EventSystems;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// An <see cref="EnemyAgent"/> that is <c>ShutDown()</c> by its controller.
    /// </summary>
    /// <seealso cref="EnemyAgent"/>
    [AddComponentMenu("Explorers/EnemyAgent Carrying Cage")]
    public class EnemyAgentCarryingCage : EnemyAgent
    {
        /// <summary>
        /// Number of accepted clicks needed to open the cage. It is also the count the icon prompt
        /// first shows, limited to 1–10 in the inspector.
        /// </summary>
        [Header("Cage Values"), SerializeField, Range(1, 10)]
        private int requiredUnlockTaps = 5;
        [SerializeField] private InteractionIconPrompt iconPrefab;
        [SerializeField, VerifyNotNull] private Transform iconAttachmentTransform;
        [SerializeField, VerifyNotNull]
        private GameObject cage;
        [SerializeField, VerifyNotNull]
        private GameObject chain1;
        [SerializeField, VerifyNotNull]
        private GameObject chain2;
        [SerializeField, VerifyNotNull]
        private GameObject chain3;

        [SerializeField]
        private AudioObject chainBreakSFX;
        [SerializeField]
        private AudioObject releaseCageSFX;

        [SerializeField]
        private AgentsAdjacentEffect adjacentEffect;

        /// <summary>
        /// Counts down from requiredUnlockTaps by one per accepted click. Zero means the cage is
        /// released, and later clicks are ignored.
        /// </summary>
        private int remainingUnlockTaps;
        private InteractionIconPrompt iconPrompt;
        /// <summary>
        /// Backing field for IsPlayerAgentAdjacent. Set it through the property so the change
        /// handlers run.
        /// </summary>
        private bool isPlayerAgentAdjacent;

        /// <summary>
        /// The effect spawned most recently by this enemy. Before it is cleaned up, its Enemy is
        /// checked against this, because the pooled object may since serve another enemy.
        /// </summary>
        private AgentsAdjacentEffect spawnedAdjacentEffect;

        /// <summary>
        /// Delay before a broken chain is hidden, so the object vanishes only after its break
        /// animation has played.
        /// </summary>
        [SerializeField]
        private float chainAnimationClipLength = 0.15f;
        [SerializeField]
        private float cageAnimationClipLength = 1f;

        /// <summary>
        /// Trigger names are hashed once per instance, so BreakChain and ReleaseCage don't hash
        /// strings on every click.
        /// </summary>
        int animationHashBreakChain1 = Animator.StringToHash("BreakChain1");
        int animationHashBreakChain2 = Animator.StringToHash("BreakChain2");
        int animationHashBreakChain3 = Animator.StringToHash("BreakChain3");
        int animationHashReleaseCage = Animator.StringToHash("ReleaseCage");

        /// <summary>
        /// Is the player agent near an unlockable cage?
        /// </summary>
        public bool IsPlayerAgentAdjacent
        {
            get { return this.isPlayerAgentAdjacent; }
            set
            {
                // The handlers run only on a real change, so Update can assign false every frame
                // without respawning or cleaning effects each time.
                if (value != this.isPlayerAgentAdjacent)
                {
                    PlayerAdjacencyChangedEvent(value);
                }

                this.isPlayerAgentAdjacent = value;
            }
        }

        public bool IsCageReleased { get; set; }
        public DinosaurSettings DinoBeingCarried { get; set; }
        public bool AgentIsDead { get; set; }


        protected override void OnEnable()
        {
            base.OnEnable();

            // Restores a full set of taps, chains and cage each time the agent is enabled,
            // including when it is reused from a pool.
            remainingUnlockTaps = requiredUnlockTaps;
            IsCageReleased = false;
            IsPlayerAgentAdjacent = false;
            chain1.SetActive(true);
            chain2.SetActive(true);
            chain3.SetActive(true);
            cage.SetActive(true);
            AgentIsDead = false;
        }

        private void Update()
        {
            // A dead or already released enemy can no longer be unlocked. Forcing false here hides
            // the prompt and clears the effect through the change handler.
            if (AgentIsDead || IsCageReleased)
            {
                IsPlayerAgentAdjacent = false;
                return;
            }
            // Until the runner is initialized and a player agent exists there is nothing to
            // measure against, so the enemy counts as not adjacent.
            if (RunnerManager.Instance.IsInitialized == false || RunnerManager.Instance.PlayerController == null || RunnerManager.Instance.PlayerController.PlayerAgent == null)
            {
                IsPlayerAgentAdjacent = false;
                return;
            }

            UpdateAgentsAdjacent();
        }

        private void UpdateAgentsAdjacent()
        {
            Vector3 agentPosition = RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position;
            // Height must match within 0.1, and the sideways gap must be at most 1.25 cell widths.
            // With CellSize.x = 2 the limit is 2.5, so the next lane counts but two lanes away (4)
            // does not. Position along the track (z) is not compared.
            bool yIsAdjacent = Mathf.Abs(RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position.y - this.cachedTransform.position.y) <= 0.1f;
            bool xIsAdjacent = Mathf.Abs(agentPosition.x - this.cachedTransform.position.x) <= GameSettings.CellSize.x * 1.25f;
            IsPlayerAgentAdjacent = yIsAdjacent && xIsAdjacent;
        }

        public override void HandleClickEvent(PointerEventData eventData)
        {
            base.HandleClickEvent(eventData);

            // Clicks while not adjacent still reach the base handler but don't count as taps.
            if (IsPlayerAgentAdjacent)
            {
                BreakChain();
            }
        }

        private void BreakChain()
        {
            // Stops extra taps after release, for example clicks that arrive before Update has
            // cleared adjacency.
            if (remainingUnlockTaps == 0)
            {
                return;
            }
            
            remainingUnlockTaps--;
            
            // Chains break only when the remaining count reaches 3, 2 or 1. With
            // requiredUnlockTaps = 5, tap 1 leaves 4 and breaks nothing, taps 2–4 break chain3,
            // chain2 and chain1, and tap 5 releases the cage.
            switch (remainingUnlockTaps)
            {
                case 1:
                    Animator.SetTrigger(animationHashBreakChain1);
                    // The animation trigger fires at once, but the chain object is hidden only
                    // after the clip length, through the delayed callback.
                    elbeRo.General.Coroutine.WaitForSeconds(chainAnimationClipLength, delegate()
                    {
                        chain1.SetActive(false);
                    });
                    break;
                case 2:
                    Animator.SetTrigger(animationHashBreakChain2);
                    elbeRo.General.Coroutine.WaitForSeconds(chainAnimationClipLength, delegate()
                    {
                        chain2.SetActive(false);
                    });
                    break;
                case 3:
                    Animator.SetTrigger(animationHashBreakChain3);
                    elbeRo.General.Coroutine.WaitForSeconds(chainAnimationClipLength, delegate()
                    {
                        chain3.SetActive(false);
                    });
                    break;
                default:
                    break;
            }
            
            if (iconPrompt)
            {
                // Updates the prompt's displayed count, clamped to the range 0 to
                // requiredUnlockTaps.
                this.iconPrompt.SetAmount(Mathf.Clamp(remainingUnlockTaps, 0, requiredUnlockTaps));
            }

            if (chainBreakSFX != null)
            {
                AudioManager.Play(chainBreakSFX, base.transform);
            }

            // The final tap goes straight to release, after the sound for that tap has played.
            if (remainingUnlockTaps == 0)
            {
                ReleaseCage();
            }
        }

        private void ReleaseCage()
        {
            Animator.SetTrigger(animationHashReleaseCage);
            // The cage is hidden after its release clip. The score, flag and speed changes below
            // take effect at once.
            elbeRo.General.Coroutine.WaitForSeconds(cageAnimationClipLength, delegate()
            {
                cage.SetActive(false);
            });
            RunnerManager.Instance.ScoreModule.TrackCaughtDinosaur(DinoBeingCarried);
            IsCageReleased = true;

            if (releaseCageSFX != null)
            {
                AudioManager.Play(releaseCageSFX, base.transform);
            }

            // The fleeing speed stays in effect until OnReturnedToPool sets SpeedBoost back to 1.
            SpeedBoost = GameSettings.Instance.EnemyWithCageFleeingSpeed;

            // The prompt goes back to the pool now. Next frame Update sees IsCageReleased and sets
            // adjacency false, and that falling edge clears the adjacency effect. HandleIconPrompt
            // then finds no prompt and does nothing.
            CleanUpIconPrompt();
        }

        public override void Death(System.Action onComplete = null)
        {
            // Set before the base death runs, so the next Update stops measuring adjacency and
            // cannot bring the prompt or effect back.
            AgentIsDead = true;
            
            base.Death(onComplete);

            if (spawnedAdjacentEffect != null && spawnedAdjacentEffect.Enemy == this)
            {
                spawnedAdjacentEffect.CleanUp();
            }

            IsPlayerAgentAdjacent = false;

            // On death the prompt is only hidden. It goes back to the pool in OnReturnedToPool.
            if (iconPrompt)
            {
                iconPrompt.Hide();
            }
        }

        private void CleanUpIconPrompt()
        {
            if (iconPrompt)
            {
                GameObjectPool.ReturnToPool(iconPrompt.gameObject);
                iconPrompt = null;
            }
        }

        private void PlayerAdjacencyChangedEvent(bool isAdjacent)
        {
            HandleIconPrompt(isAdjacent);
            HandleAgentsAdjacentEffects(isAdjacent);
        }

        private void HandleAgentsAdjacentEffects(bool isAdjacent)
        {
            if (isAdjacent)
            {
                // A new effect is spawned from the pool on every rising edge of adjacency. The
                // previous one is only cleaned up on the falling edge, and only while it is still
                // this enemy's: an effect that ended itself may be back in the pool or another's.
                AgentsAdjacentEffect SpawnedEffect = GameObjectPool.Instantiate(adjacentEffect.gameObject).GetComponent<AgentsAdjacentEffect>();
                SpawnedEffect.Initialize(RunnerManager.Instance.PlayerController.PlayerAgent, this);
                spawnedAdjacentEffect = SpawnedEffect;
            }
            else
            {
                if (spawnedAdjacentEffect != null && spawnedAdjacentEffect.Enemy == this)
                {
                    spawnedAdjacentEffect.CleanUp();
                }
            }
        }

        private void HandleIconPrompt(bool newValue)
        {
            if (newValue && iconPrompt == null)
            {
                // The first rising edge takes a prompt from the pool, parents it under the HUD
                // prompt container and attaches it to iconAttachmentTransform with the full tap
                // count.
                iconPrompt = GameObjectPool.Instantiate(iconPrefab.gameObject, HUDMenu.Instance.InteractionPromptContainer.transform, Vector3.zero, Quaternion.identity).GetComponent<InteractionIconPrompt>();
                this.iconPrompt.Show(this.iconAttachmentTransform, requiredUnlockTaps);

            }
            else if (iconPrompt != null)
            {
                if (newValue)
                {
                    iconPrompt.Tween.TweenIn();
                }
                else
                {
                    iconPrompt.Tween.TweenOut();
                }
            }
        }

        /// <summary>
        /// Restores taps, speed, prompt, chains and cage for reuse. Animator.Rebind resets the
        /// animator, so broken-chain or released poses don't carry over into the next spawn.
        /// </summary>
        private void OnReturnedToPool()
        {
            remainingUnlockTaps = requiredUnlockTaps;
            SpeedBoost = 1;
            CleanUpIconPrompt();
            chain1.SetActive(true);
            chain2.SetActive(true);
            chain3.SetActive(true);
            cage.SetActive(true);
            // Without the rebind, a reused agent could keep the animator pose from its previous
            // release.
            Animator.Rebind();
            AgentIsDead = false;
        }
    }
}
