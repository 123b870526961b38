/*
 * Serializable pair of currency and amount, listed on a quest's settings and read by index through
 * QuestSettings.GetRewardAt.
 */
using System;
using Explorers.GameLogic.Player;
using UnityEngine;

namespace Explorers.GameLogic.Quests
{
	[Serializable]
	public class QuestReward
	{
		[SerializeField] private Currency currency;
		[SerializeField] private int amount;

		public Currency Currency
		{
			get { return currency; }
		}

		public int Amount
		{
			get { return amount; }
		}

	}
}
