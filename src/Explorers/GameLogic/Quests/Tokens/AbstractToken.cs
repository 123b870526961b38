/*
 * Base for description placeholders. Each token names a text marker and a target goal. A subclass
 * either returns a fixed value or, when not constant, reads a named property by reflection from
 * the goal's record, or failing that from the goal asset itself.
 */
using System;
using System.Reflection;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Tokens
{
	public abstract class AbstractToken : ScriptableObject
	{
		[SerializeField] private string token;

		[SerializeField, HideInInspector] private QuestSettings parent = null;
		[SerializeField, HideInInspector] private AbstractQuestGoal targetGoal;

		/// <summary>
		/// Subclasses check this flag to choose between their serialized value and
		/// GetPropertyValue.
		/// </summary>
		[SerializeField, HideInInspector] protected bool constant = true;
		[SerializeField, HideInInspector] private string propertyName;

		public abstract string GetValue(QuestGoalRecord record);

		public string Token
		{
			get { return token; }
		}
		
		public string PropertyName
		{
			get { return propertyName; }
		}

		public AbstractQuestGoal TargetGoal
		{
			get { return targetGoal; }
		}

		protected virtual void OnEnable()
		{
			hideFlags = HideFlags.HideInHierarchy;
		}

		protected string GetPropertyValue(QuestGoalRecord record)
		{
			// Look at the QuestGoalRecord first
			PropertyInfo getValueInfo = record.GetType().GetProperty(PropertyName, BindingFlags.Public | BindingFlags.Instance);
			// Example: PropertyName "Progress" is found here on QuestGoalRecord, while a name that
			// only the goal declares, such as "Currency" on PickupGoal, falls through to the
			// second lookup.
			if (getValueInfo != null)
			{
				return Convert.ToString(getValueInfo.GetGetMethod().Invoke(record, null));
			}

			// Venture to look for QuestGoal next
			getValueInfo = TargetGoal.GetType().GetProperty(PropertyName, BindingFlags.Public | BindingFlags.Instance);
			if (getValueInfo != null)
			{
				return Convert.ToString(getValueInfo.GetGetMethod().Invoke(TargetGoal, null));
			}

			// Null when neither type has a public instance property with that name.
			return null;
		}
	}
}
