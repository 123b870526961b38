using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
	/// <summary>
	/// Runs a copy of its <see cref="GameObjectController"/> on this GameObject: started in Start,
	/// updated every frame while enabled.
	/// </summary>
	public class GameObjectRuntime : MonoBehaviour, IGameObjectRuntime
	{
		#region Fields

		[SerializeField]
		private GameObjectController controller;

		/// <summary>
		/// The running copy of <see cref="controller"/>.
		/// </summary>
		private GameObjectController running;

		#endregion

		#region Properties

		public GameObject GameObject
		{
			get { return gameObject; }
		}

		#endregion

		#region MonoBehaviour Methods

		private void Start()
		{
			if (!running)
			{
				Restart();
			}
		}

		private void Update()
		{
			if (running && running.IsRunning)
			{
				running.Update();
			}
		}

		private void OnDestroy()
		{
			Dispose();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Runs the given controller instead of the current one. The same controller keeps running
		/// unless restart is true.
		/// </summary>
		public void SetController(GameObjectController controller, bool restart)
		{
			if (controller == this.controller && running && !restart)
			{
				return;
			}

			this.controller = controller;
			Restart();
		}

		public void SetTrigger(string trigger)
		{
			if (running)
			{
				running.SetTrigger(trigger);
			}
		}

		/// <summary>
		/// Stops and drops the running copy.
		/// </summary>
		public void Dispose()
		{
			if (running)
			{
				running.Stop();
				Destroy(running);
			}
			running = null;
		}

		#endregion

		#region Private Methods

		private void Restart()
		{
			Dispose();
			if (controller)
			{
				running = Instantiate(controller);
				running.Run(this);
			}
		}

		#endregion
	}
}
