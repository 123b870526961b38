/*
 * Goal met by catching dinosaurs whose type falls inside a flag mask. It is valid only when the
 * local player has unlocked at least one matching dinosaur, which decides whether the quest can be
 * offered.
 */
using System;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Quests.Controller;
using Explorers.GameLogic.Quests.Records;
using elbeRo.Attributes;
using elbeRo.Pooling;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Goals
{
	[AddComponentMenu("Catch Goal")]
	[DisallowMultipleComponent(typeof(AbstractQuestGoal))]
	public sealed class CatchGoal : AbstractQuestGoal
	{
		/// <summary>
		/// All bits are set, so by default every dinosaur type matches the mask.
		/// </summary>
		[SerializeField, EnumFlagMask] private DinosaurType dinosaurType = (DinosaurType)~0;

		public DinosaurType DinosaurType
		{
			get { return dinosaurType; }
		}

		public override IQuestGoalController CreateController(QuestRecord questRecord, IQuestGoalRecord record)
		{
			return new CatchGoalController(questRecord, this, record);
		}

		public override IQuestGoalRecord CreateRecord(QuestRecord questRecord)
		{
			return new QuestGoalRecord(questRecord, this);
		}

		/// <summary>
		/// Returns false until the local player is initialized. After that it is true when at least
		/// one database dinosaur shares a bit with the mask and is unlocked; for example, mask
		/// 0b0110 and type 0b0010 give 0b0010, which is nonzero.
		/// </summary>
		public override bool GetIsValid()
		{
			if (Player.LocalPlayer.Instance.IsInitialized)
			{
				using (CachedList<DinosaurSettings> list = CachedList<DinosaurSettings>.Get())
				{
					DinosaurDatabase.FindAllDinosaurs(list,
						settings => (settings.Type & dinosaurType) != 0 && Player.LocalPlayer.Instance.Record.IsDinosaurUnlocked(settings));

					return list.Count > 0;
				}
			}

			return false;
		}
	}
}
