/*
 * When another collider enters this object's trigger, plays its sound effect if one is assigned
 * and reports the object to the runner's score module.
 */
using UnityEngine;
using elbeRo.Audio;

namespace Explorers.GameLogic.Runner.Destructibles
{
    [AddComponentMenu("Explorers/Runner/Destructible")]
    public class Destructible : elbeRo.General.CachedMonoBehaviour
    {
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        AudioObject soundEffect = null;
        void OnTriggerEnter(Collider other)
        {
            if (soundEffect)
                AudioManager.Play(soundEffect);
            RunnerManager.Instance.ScoreModule.TrackDestructible(this);
        }
    }
}
