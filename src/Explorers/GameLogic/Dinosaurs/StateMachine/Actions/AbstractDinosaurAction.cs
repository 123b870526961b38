/*
 * Base for dinosaur state machine actions. It gives lazily cached access to the DinosaurAgent and
 * NavMeshAgent on the state machine's game object.
 */
using elbeRo.GameObjectStateMachine.Actions;

using UnityEngine;
using UnityEngine.AI;

namespace Explorers.GameLogic.Dinosaurs.StateMachine.Actions
{
    public abstract class AbstractDinosaurAction : AbstractAction
    {
        private DinosaurAgent cachedAgent;
        private NavMeshAgent cachedNavMeshAgent;

        public DinosaurAgent Agent
        {
            get
            {
                // The bool conversion uses Unity's destroyed check, so a destroyed component is
                // fetched again instead of being returned.
                if (!cachedAgent)
                {
                    cachedAgent = Runtime.GameObject.GetComponent<DinosaurAgent>();
                }

                return cachedAgent;
            }
        }

        public NavMeshAgent NavMeshAgent
        {
            get
            {
                // Same refetch rule as Agent: GetComponent runs again only while the cached value
                // is missing or destroyed.
                if (!cachedNavMeshAgent)
                {
                    cachedNavMeshAgent = Runtime.GameObject.GetComponent<NavMeshAgent>();
                }

                return cachedNavMeshAgent;
            }
        }
    }
}
