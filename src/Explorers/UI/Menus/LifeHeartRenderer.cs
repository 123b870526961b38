using System.Collections.Generic;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// Shows the lives as hearts: the first hearts up to the number of lives are on, the rest off.
    /// The lost effect plays on the last heart that went off, the gained effect on the last heart
    /// that came on.
    /// </summary>
    public class LifeHeartRenderer : IPoolObject
    {
        private List<Image> heartImages;
        private GameObject lifeLostEffect;
        private GameObject lifeGainedEffect;
        private int lifes;

        public void Initialize(List<Image> heartImages, int lifes, GameObject lifeLostEffect, GameObject lifeGainedEffect)
        {
            this.heartImages = heartImages;
            this.lifeLostEffect = lifeLostEffect;
            this.lifeGainedEffect = lifeGainedEffect;
            this.lifes = lifes;

            for (int i = 0; i < heartImages.Count; i++)
            {
                heartImages[i].enabled = i < lifes;
            }
        }

        public void SetLifes(int lifes)
        {
            for (int i = 0; i < heartImages.Count; i++)
            {
                heartImages[i].enabled = i < lifes;
            }

            // Lives beyond the hearts have no heart to play on.
            int changedHeart = Mathf.Min(Mathf.Max(this.lifes, lifes), heartImages.Count) - 1;
            if (lifes < this.lifes && changedHeart >= 0)
            {
                PlayEffect(lifeLostEffect, heartImages[changedHeart]);
            }
            else if (lifes > this.lifes && changedHeart >= 0)
            {
                PlayEffect(lifeGainedEffect, heartImages[changedHeart]);
            }

            this.lifes = lifes;
        }

        private static void PlayEffect(GameObject effect, Image heart)
        {
            effect.transform.position = heart.transform.position;
            effect.SetActive(true);

            ParticleSystem particles = effect.GetComponentInChildren<ParticleSystem>();
            if (particles != null)
            {
                particles.Play();
            }
        }

        public void OnReturnedToPool()
        {
            heartImages = null;
            lifeLostEffect = null;
            lifeGainedEffect = null;
            lifes = 0;
        }
    }
}
