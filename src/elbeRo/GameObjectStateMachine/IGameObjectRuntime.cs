/*
 * State machine runtime bound to a GameObject; it exposes that object and is disposable.
 */
using elbeRo.StateMachine;
using System;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
	#region Interface: IGameObjectRuntime

	public interface IGameObjectRuntime : IStateMachineRuntime, IDisposable
	{
		#region Interface Properties

		GameObject GameObject { get; }

		#endregion
	}

	#endregion
}
