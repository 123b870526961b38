/*
 * Moves a runner vehicle forward along the cell grid on each physics step and drives its animator
 * and sounds. FixedUpdate first asks the controller to check cell events. While the controller's
 * status is not None and the game is not paused, MoveForward then advances z by the runner speed
 * times the boost and passes the position through HandlePreviousCellExitOffset, FollowPath and
 * CheckForFalling before tilting the pitch to the path slope. Lane swaps run as a separate
 * coroutine that changes only x, so they overlap with forward movement. The controller owns health
 * and status and calls Fall, Land, Boost and Death here for the visible side.
 */
using elbeRo.General;
using Explorers.GameLogic.Runner.Cells;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using Explorers.Input;
using elbeRo.Audio;
using Coroutine = elbeRo.General.Coroutine;

namespace Explorers.GameLogic.Runner.Agents
{
    using Vehicles;
    [RequireComponent(typeof(BoxCollider))]
    public abstract partial class AbstractRunnerAgent : AbstractClickableMonoBehaviour
    {
        [SerializeField, VerifyNotNull]
        Animator animator;
        /// <summary>
        /// Step in cell progress between the two path samples used for the pitch tangent; near the
        /// end of a cell RotatePitch shifts both samples back by this amount.
        /// </summary>
        [SerializeField, Header("Rotation Behaviour")]
        float tangentDistance = 0.1f;
        /// <summary>
        /// Fraction of the remaining rotation applied on each FixedUpdate: 0.3 closes 30% of the
        /// gap to the target pitch per step.
        /// </summary>
        [SerializeField, Range(0.01f, 1)]
        float pitchLerpSpeed = 0.3f;

        /// <summary>
        /// Multiplier on the forward distance per step; 1 is normal speed.
        /// </summary>
        float speedBoost = 1;

        AbstractRunnerController controller;

        /// <summary>
        /// Cell the agent ended in after the last MoveForward.
        /// </summary>
        Cell lastCell;

        /// <summary>
        /// Handle of the running SwappingLane coroutine, null when no swap is in progress;
        /// SwappingLane clears it when done and Death kills it.
        /// </summary>
        Coroutine swappingLaneCoroutine;
        float laneSwappingTargetX;
        float laneSwappingOriginX;
        /// <summary>
        /// Time the current swap has run; SwapLaneBack reuses it as the duration of the reverse
        /// swap.
        /// </summary>
        float laneSwappingDeltaTime;
        /// <summary>
        /// Set by a forced swap; while that swap runs, requests that are not forced are refused.
        /// </summary>
        bool swappingLaneForced;

        /// <summary>
        /// Reset from the game settings on Awake and on every landing.
        /// </summary>
        float gravity;

        Vector3 lastPosition;

        /// <summary>
        /// Animator parameter ids are hashed once per instance, so the setter calls skip the string
        /// lookup.
        /// </summary>
        int animationHashFall = Animator.StringToHash("Fall");
        int animationHashDrive = Animator.StringToHash("IsDriving");
        int animationHashLand = Animator.StringToHash("Land");
        int animationHashNoImpactLand = Animator.StringToHash("NoImpactLand");
        int animationHashTakeDamage = Animator.StringToHash("TakeDamage");
        int animationHashCrash = Animator.StringToHash("Crash");
        int animationHashBoosting = Animator.StringToHash("IsBoosting");
        int animationHashLaneSwapRight = Animator.StringToHash("LaneSwapRight");
        int animationHashLaneSwapLeft = Animator.StringToHash("LaneSwapLeft");
        int animationHashEnemyIsLeft = Animator.StringToHash("EnemyIsLeft");
        int animationHashEnemyIsRight = Animator.StringToHash("EnemyIsRight");

        AudioObjectComponent drivingSound;


        public AbstractRunnerController Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
            }
        }

        public Animator Animator => animator;

        public float SpeedBoost { get => speedBoost; set => speedBoost = value; }

        protected override void Awake()
        {
            base.Awake();
            gravity = GameSettings.Instance.Gravity;
        }

        /// <summary>
        /// CheckCurrentCell runs every step, even while paused or dead, so cell enter, exit and
        /// stay events and the depth death check run before any movement.
        /// </summary>
        protected virtual void FixedUpdate()
        {
            Controller.CheckCurrentCell();

            if (Controller.VehicleStatus != VehicleStatus.None && !RunnerManager.Instance.IsPaused)
            {
                animator.SetBool(animationHashDrive, true);
                // The sound starts once when driving starts, and its handle is stopped on pause or
                // death.
                if (drivingSound == null)
                {
                    drivingSound = AudioManager.Play(Controller.Settings.DrivingSound, transform);
                }
                MoveForward();
            }
            else
            {
                if(drivingSound != null)
                {
                    drivingSound.Stop();
                    drivingSound = null;
                }

                animator.SetBool(animationHashDrive, false);
            }
        }

        // update agent position to be pushed forward
        public virtual void MoveForward()
        {
            // calculate next position based on constant speed and transition to next cell if needed
            Vector3 nextPositionPreAdjust = cachedTransform.position + new Vector3(0, 0, GameSettings.Instance.RunnerSpeed * speedBoost);
            // The cell at the unadjusted position only decides whether the path is followed at
            // all; FollowPath and the falling check use nextCell from the exit-offset step.
            Cell currentCell = Controller.GetCell(nextPositionPreAdjust);

            // if the agent is transitioning a cell, adjust position to the entry offset of the new cell and calculate remaining movement
            Vector3 nextPositionPostAdjust = nextPositionPreAdjust;
            Cell nextCell = currentCell;
            bool wasOffset = HandlePreviousCellExitOffset(out nextPositionPostAdjust, out nextCell, nextPositionPreAdjust, currentCell);

            // apply progression on current path
            Vector3 progressedPosition = nextPositionPostAdjust;
            // With no cell under the unadjusted position, no path is followed and the position
            // keeps its adjusted value.
            if (currentCell)
            {
                FollowPath(out progressedPosition, nextPositionPostAdjust, nextCell);
            }

            Vector3 finalPosition = progressedPosition;
            Cell finalCell = nextCell;

            // handle falling
            if(!wasOffset)
                CheckForFalling(out finalPosition, out finalCell, progressedPosition, nextCell);

            // Pitch is computed from the final position and cell before the position is written,
            // so rotation and position agree for this step.
            RotatePitch(finalPosition, finalCell);
            cachedTransform.position = finalPosition;
            lastCell = finalCell;
        }

        /// <summary>
        /// Samples the cell's path curve at two progress values tangentDistance apart, turns the
        /// rise into a slope vector and eases the rotation toward facing along it; with no cell the
        /// target is straight forward.
        /// </summary>
        void RotatePitch(Vector3 nextPosition, Cell nextCell)
        {
            Vector3 sampledTangent = Vector3.forward;
            if (nextCell)
            {
                //get tangent at current cell local progression
                float nextProgress = Cell.GetCellProgress(nextPosition);
                AnimationCurve pathCurve = nextCell.GetPath();
                float tangentEvalT = nextProgress + tangentDistance;
                float tangentEvalT2 = nextProgress;

                // Keeps the forward sample inside the curve: with tangentDistance 0.1 and progress
                // 0.95, the samples at 1.05 and 0.95 become 0.95 and 0.85.
                if (tangentEvalT > 1)
                {
                    tangentEvalT -= tangentDistance;
                    tangentEvalT2 -= tangentDistance;
                }

                float eval0 = pathCurve.Evaluate(tangentEvalT);
                float eval1 = pathCurve.Evaluate(tangentEvalT2);

                // y is the curve rise times cell height, z the sample spacing times cell depth; a
                // rise of 0.2, height 2, spacing 0.1 and depth 4 give (0, 0.4, 0.4), a 45 degree
                // upward pitch after normalizing.
                sampledTangent = new Vector3(0, (eval0 - eval1) * GameSettings.CellSize.y, (tangentDistance) * GameSettings.CellSize.z);
                sampledTangent.Normalize();
            }

            // visually rotate controller based on the slope
            cachedTransform.rotation = Quaternion.Lerp(cachedTransform.rotation, Quaternion.LookRotation(sampledTangent), pitchLerpSpeed);
        }

        public virtual void Fall()
        {
            animator.SetTrigger(animationHashFall);
        }

        /// <summary>
        /// Resets gravity, then picks the landing trigger by whether the landed cell has a curve
        /// behaviour.
        /// </summary>
        public virtual void Land(Cell landedCell)
        {
            gravity = GameSettings.Instance.Gravity;

            // Setting the trigger otherwise causes the agent to fall through the planes after landing
            bool usingDownwardCurve = landedCell.GetBehaviour<AbstractCurveCellBehaviour>();
            if (usingDownwardCurve)
            {
                animator.SetTrigger(animationHashNoImpactLand);            
            }
            else
            {
                animator.SetTrigger(animationHashLand);
            }
        }

        public virtual void Spawn() { }

        public void ApplyDamage(int amount)
        {
            animator.SetTrigger(animationHashTakeDamage);
        }

        public void AddHealth(int amount)
        {
            
        }

        /// <summary>
        /// Kills any running lane swap so x stops moving, plays the crash trigger and sound, and
        /// calls the callback after a fixed 0.5 second wait rather than on an animation event.
        /// </summary>
        public virtual void Death(Action onCrashAnimationComplete = null)
        {
            if (swappingLaneCoroutine != null)
            {
                swappingLaneCoroutine.KillCoroutine();
                swappingLaneCoroutine = null;
            }

            animator.SetTrigger(animationHashCrash);
            AudioManager.Play(Controller.Settings.CrashingSound, cachedTransform);

            Coroutine.WaitForSeconds(0.5f, () => { onCrashAnimationComplete?.Invoke(); });
        }

        public virtual void Boost()
        {
            animator.SetBool(animationHashBoosting, true);
            AudioManager.Play(Controller.Settings.BoostingSound, cachedTransform);
        }

        public virtual void EndBoost()
        {
            animator.SetBool(animationHashBoosting, false);
        }

        #region lane swapping
        /// <summary>
        /// Returns false only while a forced swap runs and this request is not forced. Otherwise
        /// any running swap is killed where it stands, and a new one starts from the current x and
        /// runs for the full configured duration.
        /// </summary>
        public virtual bool SwapLane(float deltaX, bool force = false)
        {
            // in case a lane swap is currently happening, abort it to start a new one
            if (swappingLaneCoroutine != null)
            {
                if (swappingLaneForced && !force)
                {
                    Debug.Log("Ignored input because current laneswap is forced");
                    return false;
                }

                swappingLaneCoroutine.KillCoroutine();
            }

            // start lane swapping
            swappingLaneForced = force;
            swappingLaneCoroutine = Coroutine.Create(SwappingLane(deltaX, GameSettings.Instance.SwapLaneDuration));
            return true;
        }

        /// <summary>
        /// Reverses a running swap using the time the killed swap had already run as the new
        /// duration, so going back takes as long as the way out: 0.1 s into a 0.3 s swap, the
        /// return lasts 0.1 s. The duration is read before the new coroutine resets the elapsed
        /// time. Without a running swap this behaves as SwapLane.
        /// </summary>
        public virtual bool SwapLaneBack(float deltaX, bool force = false)
        {
            if (swappingLaneCoroutine != null)
            {
                if (swappingLaneForced && !force)
                {
                    Debug.Log("Ignored input because current laneswap is forced");
                    return false;
                }

                swappingLaneCoroutine.KillCoroutine();
                swappingLaneForced = force;
                swappingLaneCoroutine = Coroutine.Create(SwappingLane(deltaX, laneSwappingDeltaTime));
            }
            else
            {
                SwapLane(deltaX, force);
            }
            return true;
        }

        /// <summary>
        /// Moves from the current x to current x plus deltaX by lerping on elapsed time, adding
        /// only the x difference so that y and z changes made by MoveForward in the same frame are
        /// kept.
        /// </summary>
        IEnumerator SwappingLane(float deltaX, float duration = 1)
        {
            laneSwappingDeltaTime = 0;
            laneSwappingOriginX = cachedTransform.position.x;
            laneSwappingTargetX = cachedTransform.position.x + deltaX;

            if (deltaX > 0)
            {
                animator.SetTrigger(animationHashLaneSwapRight);
            }
            else
            {
                animator.SetTrigger(animationHashLaneSwapLeft);
            }

            // Time.deltaTime is added after the end-of-frame wait, so the first frame stays at the
            // origin; a duration of 0 skips the loop and x snaps straight to the target.
            while (laneSwappingDeltaTime < duration)
            {
                float newX = Mathf.Lerp(laneSwappingOriginX, laneSwappingTargetX, laneSwappingDeltaTime / duration);
                cachedTransform.position += new Vector3(newX - cachedTransform.position.x, 0, 0);

                yield return new WaitForEndOfFrame();
                laneSwappingDeltaTime += Time.deltaTime;
            }

            // let's just 100% make sure we're exactly at the target position
            cachedTransform.position = new Vector3(laneSwappingTargetX, cachedTransform.position.y, cachedTransform.position.z);
            // Clearing the handle and the forced flag marks the swap as finished, so SwapLaneBack
            // treats the next request as a fresh swap.
            laneSwappingDeltaTime = 0;
            swappingLaneCoroutine = null;
            swappingLaneForced = false;
        }
        #endregion

        /// <summary>
        /// isRight selects the animator bool for an enemy on the right or on the left side.
        /// </summary>
        public void SetAgentAdjacent(bool isRight, bool isAdjacent)
        {
            if (isRight)
            {
                Animator.SetBool(animationHashEnemyIsRight, isAdjacent);
            }
            else
            {
                Animator.SetBool(animationHashEnemyIsLeft, isAdjacent);
            }
        }

        #region pooling
        /// <summary>
        /// Rebind resets the animator, so triggers and bools from the last run do not carry over
        /// when the pooled agent is reused.
        /// </summary>
        void OnReturnedToPool()
        {
            Animator.Rebind();
        }
        #endregion
    }
}
