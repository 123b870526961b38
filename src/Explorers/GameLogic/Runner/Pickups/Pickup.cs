/*
 * A trigger-driven collectible that, when entered, plays an optional sound and spawns an optional
 * pooled particle effect at its position under its parent. It then reports itself to the runner
 * score module and raises OnPickupReadyForPooling. Awake starts the idle animation at a phase
 * taken from the z position. OnReturnedToPool stops playback and drops every subscriber.
 */
using UnityEngine;
using System;
using elbeRo.Audio;
using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.Runner.Pickups
{
    [AddComponentMenu("Explorers/Runner/Pickup")]
    public class Pickup : elbeRo.General.CachedMonoBehaviour
    {
        [SerializeField]
        int amount = 0;
        [SerializeField]
        Currency currencyType;
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        AudioObject pickUpSfx;
        [SerializeField]
        GameObject particleVfx;
        [SerializeField]
        bool showScore = true;
        Animator cachedAnimator = null;

        public event Action OnPickupReadyForPooling = delegate { };

        public Currency Currency
        {
            get
            {
                return currencyType;
            }
        }

        public int Amount
        {
            get
            {
                return amount;
            }
        }

        public bool ShowScore
        {
            get
            {
                return showScore;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (!cachedAnimator)
            {
                cachedAnimator = GetComponent<Animator>();
            }

            // Phase is the position within a 50-unit band of z, so pickups 50 units apart start in
            // step; for example, z = 120 gives 20 / 50 = 0.4.
            float progress = transform.position.z % 50 / 50;
            cachedAnimator.Play("Idle", 0, progress);
        }

        void OnTriggerEnter(Collider other)
        {
            if (pickUpSfx)
                AudioManager.Play(pickUpSfx);
            if (particleVfx)
                elbeRo.Pooling.GameObjectPool.Instantiate(particleVfx, cachedTransform.parent, cachedTransform.position, cachedTransform.rotation);
            RunnerManager.Instance.ScoreModule.TrackPickup(this);
            // Raised last, after scoring, so listeners see a pickup that has already been counted.
            OnPickupReadyForPooling();
        }

        void OnReturnedToPool()
        {
            cachedAnimator.StopPlayback();
            // Resetting to an empty delegate, as at the declaration, keeps the raise in
            // OnTriggerEnter free of a null check and stops handlers from an earlier use firing
            // again.
            OnPickupReadyForPooling = delegate { };
        }
    }
}
