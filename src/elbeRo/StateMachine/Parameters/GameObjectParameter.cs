using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// A GameObject action parameter (for example the minigame's "Target").
	/// </summary>
	[Serializable]
	public class GameObjectParameter : AbstractParameter<GameObject>
	{
	}
}
