using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Facts.Records;
using Explorers.GameLogic.World;
using Explorers.GameLogic.World.Base;
using Explorers.UI.Dialogs;

namespace Explorers.GameLogic.Player
{
	#region Class: PlayerRecord

	/// <summary>
	/// The save game of a player: credits, runner high score, owned dinosaurs, unlock states,
	/// facts, collectibles and the intros already shown. LocalPlayer saves it with the
	/// DataContract attributes; Changed fires when a value set here directly changes.
	/// </summary>
	[DataContract]
	public sealed class PlayerRecord
	{
		#region Fields

		[DataMember]
		private Dictionary<Currency, int> credits = new Dictionary<Currency, int>();

		[DataMember]
		private int runnerHighScore;

		[DataMember]
		private DinosaurRuntimeDatabase dinosaurs = new DinosaurRuntimeDatabase();

		[DataMember]
		private DinosaurSettingsRuntimeDatabase dinosaurSettings = new DinosaurSettingsRuntimeDatabase();

		[DataMember]
		private EnclosureRuntimeDatabase enclosures = new EnclosureRuntimeDatabase();

		[DataMember]
		private BaseUpgradeSettingsRuntimeDatabase baseUpgrades = new BaseUpgradeSettingsRuntimeDatabase();

		[DataMember]
		private FactRuntimeDatabase facts = new FactRuntimeDatabase();

		[DataMember]
		private List<CollectibleRecord> collectibles = new List<CollectibleRecord>();

		[DataMember]
		private IntroDialog.IntroDialogType shownTutorialIntros;

		#endregion

		public event Action Changed;

		#region Properties

		public Dictionary<Currency, int> Credits { get { return credits; } }

		public int RunnerHighScore
		{
			get { return runnerHighScore; }
			set
			{
				runnerHighScore = value;
				Changed?.Invoke();
			}
		}

		public DinosaurRuntimeDatabase Dinosaurs { get { return dinosaurs; } }

		/// <summary>
		/// Unlock state per species.
		/// </summary>
		public DinosaurSettingsRuntimeDatabase DinosaurSettingsRuntimeDatabase { get { return dinosaurSettings; } }

		public EnclosureRuntimeDatabase Enclosures { get { return enclosures; } }

		public BaseUpgradeSettingsRuntimeDatabase BaseUpgrades { get { return baseUpgrades; } }

		public FactRuntimeDatabase Facts { get { return facts; } }

		/// <summary>
		/// The collectibles lying in the world.
		/// </summary>
		public List<CollectibleRecord> Collectibles { get { return collectibles; } }

		public IntroDialog.IntroDialogType ShownTutorialIntros
		{
			get { return shownTutorialIntros; }
			set
			{
				shownTutorialIntros = value;
				Changed?.Invoke();
			}
		}

		#endregion

		#region Methods

		public bool IsDinosaurUnlocked(DinosaurSettings settings)
		{
			return dinosaurSettings.IsUnlocked(settings);
		}

		/// <summary>
		/// The type flags of every species recorded as unlocked.
		/// </summary>
		public DinosaurType GetUnlockedDinosaurTypes()
		{
			DinosaurType types = 0;
			foreach (DinosaurSettingsRecord record in dinosaurSettings)
			{
				if (record.Unlocked && record.Settings)
				{
					types |= record.Settings.Type;
				}
			}
			return types;
		}

		#endregion
	}

	#endregion
}
