/*
 * Quest definition asset holding goals, description tokens and rewards. Goal lookups scan the goal
 * list in order and match on runtime type, including subclasses, so the first matching entry wins.
 * Records and the manager call back into it to find goals by id and to check validity, which
 * requires every goal to be valid.
 */
using System;
using System.Collections.Generic;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Tokens;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Localization;
using UnityEngine;

namespace Explorers.GameLogic.Quests
{
	public sealed class QuestSettings : IdAsset
	{
		[SerializeField, HideInInspector, VerifyLocalizationAvailable, LocalizedString] private string description = null;
		[SerializeField, HideInInspector, Preview(typeof(Sprite))] private Sprite image = null;

		[SerializeField, HideInInspector, VerifyNotNull, VerifyContiguous] private List<AbstractQuestGoal> goals = null;
		[SerializeField, HideInInspector] private List<AbstractToken> tokens = null;

		[SerializeField, HideInInspector] private List<QuestReward> rewards = null;

		public string Description
		{
			get { return description; }
		}

		public Sprite Image
		{
			get { return image; }
		}

		public List<AbstractQuestGoal> Goals
		{
			get { return goals; }
		}

		public List<AbstractToken> Tokens
		{
			get { return tokens; }
		}

		public int NumRewards
		{
			get { return rewards.Count; }
		}

		/// <summary>
		/// Serialized lists may load as null. Replacing them here lets the getters, NumRewards and
		/// the loops below assume the lists are non-null.
		/// </summary>
		private void OnEnable()
		{
			if (goals == null)
				goals = new List<AbstractQuestGoal>();

			if (tokens == null)
				tokens = new List<AbstractToken>();

			if (rewards == null)
				rewards = new List<QuestReward>();
		}
		public AbstractQuestGoal GetGoal(Type type)
		{
			for (int count = Goals.Count, t = 0; t < count; t++)
			{
				AbstractQuestGoal goal = Goals[t];
				// The Unity bool conversion skips null or destroyed goal entries. IsAssignableFrom
				// also matches subclasses, so asking for AbstractQuestGoal returns the first live
				// goal.
				if (goal && type.IsAssignableFrom(goal.GetType()))
				{
					return goal;
				}
			}

			return null;
		}

		public T GetGoal<T>() where T : AbstractQuestGoal
		{
			for (int count = Goals.Count, t = 0; t < count; t++)
			{
				AbstractQuestGoal goal = Goals[t];
				if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
				{
					return goal as T;
				}
			}

			return null;
		}

		public void GetGoals(IList<AbstractQuestGoal> results, Type type)
		{
			for (int count = Goals.Count, t = 0; t < count; t++)
			{
				AbstractQuestGoal goal = Goals[t];
				if (goal && type.IsAssignableFrom(goal.GetType()))
				{
					results.Add(goal);
				}
			}
		}

		public List<AbstractQuestGoal> GetGoals()
		{
			// Returns the stored list itself, so any change the caller makes affects this asset.
			return Goals;
		}

		public void GetGoals<T>(IList<T> results) where T : AbstractQuestGoal
		{
			for (int count = Goals.Count, t = 0; t < count; t++)
			{
				AbstractQuestGoal goal = Goals[t];
				if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
				{
					results.Add(goal as T);
				}
			}
		}

		/// <summary>
		/// Linear search by Id that returns the first goal with that id; on false, goal stays null.
		/// </summary>
		public bool TryGetQuestGoal(string id, out AbstractQuestGoal goal)
		{
			goal = null;
			for (int count = goals.Count, t = 0; t < count; t++)
			{
				if (Goals[t].Id == id)
				{
					goal = goals[t];
					return true;
				}
			}
			
			return false;
		}

		public bool GetIsValid()
		{
			bool allGoalsAreValid = true;
			// There is no early exit, so every goal's GetIsValid runs; an empty goal list counts
			// as valid.
			for (int count = goals.Count, t = 0; t < count; t++)
			{
				allGoalsAreValid &= goals[t].GetIsValid();
			}

			return allGoalsAreValid;
		}

		public QuestReward GetRewardAt(int index)
		{
			// The index must be between 0 and NumRewards minus one, or the list throws
			// ArgumentOutOfRangeException.
			return rewards[index];
		}
	}
}
