/*
 * Pooled progress message. Create<T> takes an instance from the pool and tags it with a goal type
 * and an amount. Callers chain named parameters onto it, and QuestManager returns it to the pool
 * after delivery, which resets it.
 */
using Explorers.GameLogic.Quests.Goals;
using elbeRo.Pooling;
using System;
using System.Collections.Generic;

namespace Explorers.GameLogic.Quests
{
	public class QuestProgress : IPoolObject
	{
		private Type goalType;
		private int progress;
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public Type GoalType
		{
			get { return goalType; }
		}

		public int Progress
		{
			get { return progress; }
		}

		public bool TryGetValue<T>(string key, out T value)
		{
			value = default(T);
			if (parameters.TryGetValue(key, out object parameter))
			{
				// This is an unboxing cast, so a value stored with another type throws
				// InvalidCastException instead of returning false.
				value = (T)parameter;
				return true;
			}

			return false;
		}

		public QuestProgress AddParameter(string key, object value)
		{
			// Uses Dictionary.Add, so adding the same key twice to one message throws.
			parameters.Add(key, value);
			return this;
		}

		public void OnReturnedToPool()
		{
			goalType = null;
			parameters.Clear();
			progress = 0;
		}

		public static QuestProgress Create<T>(int progress) where T : AbstractQuestGoal
		{
			QuestProgress result = ObjectPoolManager.CreateObject<QuestProgress>(null);
			result.goalType = typeof(T);
			result.parameters.Clear();
			result.progress = progress;
			return result;
		}
	}
}
