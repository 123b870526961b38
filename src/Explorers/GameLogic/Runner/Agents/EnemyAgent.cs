/*
 * Enemy vehicle that, when its trigger collider meets a PlayerAgent, sends its serialized damage
 * of 0 to 5 to the player controller's ApplyDamage, which caps it at the remaining health; clicks
 * on it are ignored.
 */
using Explorers.Input;
using elbeRo.Attributes;
using elbeRo.Singleton;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents
{
    [AddComponentMenu("Explorers/GameLogic/Runner/Agents/Enemy Agent")]
    public class EnemyAgent : AbstractRunnerAgent
    {
        [SerializeField, Range(0, 5)]
        int damage;

        public virtual void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<PlayerAgent>() != null)
            {
                Debug.Log("Collided with enemy");
                RunnerManager.Instance.PlayerController.ApplyDamage(damage);
            }
        }

        public override void HandleClickEvent(UnityEngine.EventSystems.PointerEventData eventData) { }
    }
}
