/*
 * Player and Enemy are single bits; Any is both, value 3.
 */
using System;

namespace Explorers.GameLogic.Runner
{
	[Flags]
	public enum ControllerSelection
	{
		Player = 1 << 0, 
		Enemy  = 1 << 1,
		Any    = Player | Enemy
	}
}
