/*
 * Token that yields a fixed float, formatted in the current culture, or a reflected property value
 * when not constant.
 */
using Explorers.GameLogic.Quests.Records;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Tokens
{
	public sealed class FloatToken : AbstractToken
	{
		[SerializeField] private float value;
		
		public override string GetValue(QuestGoalRecord record)
		{
			return (constant ? value.ToString() : GetPropertyValue(record));
		}
	}
}
