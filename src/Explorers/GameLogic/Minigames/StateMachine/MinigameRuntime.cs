using UnityEngine;

using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;

namespace Explorers.GameLogic.Minigames.StateMachine
{
    /// <summary>
    /// Runs a copy of a minigame state machine on the target's GameObject, which the machine gets
    /// as parameter "Target". When the machine ends, the target and the manager forget this
    /// runtime and it removes itself.
    /// </summary>
    public sealed class MinigameRuntime : MonoBehaviour, IGameObjectRuntime
    {
        private IMinigameTarget target;

        /// <summary>
        /// The running copy of the minigame.
        /// </summary>
        public StateMachineController Controller { get; private set; }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public void Run(StateMachineController minigame, IMinigameTarget target)
        {
            this.target = target;
            target.CurrentMinigameRuntime = this;

            Controller = Instantiate(minigame);
            Controller.SetParameter("Target", gameObject);
            Controller.Finished += Dispose;
            Controller.Run(this);
        }

        private void Update()
        {
            if (Controller.IsRunning)
            {
                Controller.Update();
            }
        }

        /// <summary>
        /// Ends the minigame (stopping the machine if it still runs) and removes this runtime.
        /// </summary>
        public void Dispose()
        {
            Controller.Finished -= Dispose;
            if (Controller.IsRunning)
            {
                Controller.Stop();
            }

            if (target.CurrentMinigameRuntime == this)
            {
                target.CurrentMinigameRuntime = null;
            }
            MinigameRuntimeManager.Release(this);

            Destroy(Controller);
            Destroy(this);
        }
    }
}
