/*
 * Token that yields a fixed integer or, when not constant, a property value read from the goal
 * record or the goal.
 */
using Explorers.GameLogic.Quests.Records;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Tokens
{
	public sealed class IntToken : AbstractToken
	{
		[SerializeField] private int value;
		
		public override string GetValue(QuestGoalRecord record)
		{
			return (constant ? value.ToString() : GetPropertyValue(record));
		}
	}
}
