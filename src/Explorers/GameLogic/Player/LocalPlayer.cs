using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

using UnityEngine;

using elbeRo.EventSystems;
using elbeRo.Pooling;

using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Facts;
using Explorers.GameLogic.Facts.Events;
using Explorers.GameLogic.Facts.Records;
using Explorers.GameLogic.Items;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.World;
using Explorers.GameLogic.World.Base;
using Explorers.UI.Menus;

namespace Explorers.GameLogic.Player
{
	#region Class: LocalPlayer

	/// <summary>
	/// The player on this device, a scene component. On start it loads its record from the
	/// PlayerPrefs key "PlayerRecord" (a new record when there is none) and
	/// initializes the enclosures, dinosaurs, base and quests with it, then shows the HUD. Every
	/// change is saved at once, so a reset of the saved record lasts until the next change.
	/// </summary>
	[AddComponentMenu("Explorers/GameLogic/Player/Local Player")]
	public sealed class LocalPlayer : MonoBehaviour, IPlayer
	{
		#region Fields

		private const string PlayerRecordKey = "PlayerRecord";

		private static readonly DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(PlayerRecord));

		/// <summary>
		/// Prefab with a Collectible component, spawned for each collectible record.
		/// </summary>
		[SerializeField]
		private GameObject collectiblePrefab;

		#endregion

		#region Properties

		public static LocalPlayer Instance { get; private set; }

		public PlayerRecord Record { get; private set; }

		/// <summary>
		/// True once the record is loaded and the managers are initialized.
		/// </summary>
		public bool IsInitialized { get; private set; }

		public bool IsLocalPlayer { get { return true; } }

		#endregion

		/// <summary>
		/// Currency and the amount to show for it.
		/// </summary>
		public event Action<Currency, int> OnCurrencyChanged;

		#region MonoBehaviour

		private void Awake()
		{
			Instance = this;
		}

		private void Start()
		{
			Record = Load();
			Record.Changed += Save;

			EnclosureManager.Initialize(this);
			DinosaurManager.Initialize(this);
			BaseUpgradeManager.Initialize(this);
			QuestManager.Initialize(this);
			foreach (CollectibleRecord collectibleRecord in Record.Collectibles)
			{
				SpawnCollectible(collectibleRecord);
			}

			IsInitialized = true;
			Save();

			// The first window shown hides the splash screen.
			HUDMenu.Instance.Activate();
		}

		#endregion

		#region Saving

		private static PlayerRecord Load()
		{
			string json = PlayerPrefs.GetString(PlayerRecordKey);
			if (!string.IsNullOrEmpty(json))
			{
				using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
				{
					return (PlayerRecord)serializer.ReadObject(stream);
				}
			}

			return new PlayerRecord();
		}

		private void Save()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.WriteObject(stream, Record);
				PlayerPrefs.SetString(PlayerRecordKey, Encoding.UTF8.GetString(stream.ToArray()));
			}
			PlayerPrefs.Save();
		}

		#endregion

		#region Credits

		private int GetCredits(Currency currency)
		{
			int credits;
			Record.Credits.TryGetValue(currency, out credits);
			return credits;
		}

		public void SetCredits(Currency currency, int credits)
		{
			Record.Credits[currency] = credits;
			OnCurrencyChanged?.Invoke(currency, credits);
			Save();
		}

		public void AddCredits(Currency currency, int credits)
		{
			SetCredits(currency, GetCredits(currency) + credits);
		}

		public void AddCredits(Dictionary<Currency, int> credits)
		{
			foreach (KeyValuePair<Currency, int> pair in credits)
			{
				AddCredits(pair.Key, pair.Value);
			}
		}

		public bool RemoveCredits(Currency currency, int credits)
		{
			if (!CanAfford(currency, credits))
			{
				return false;
			}

			SetCredits(currency, GetCredits(currency) - credits);
			return true;
		}

		public bool CanAfford(Currency currency, int costs)
		{
			return GetCredits(currency) >= costs;
		}

		/// <summary>
		/// Shows the credits plus an amount not granted yet (the pickups of the running run),
		/// without changing the record.
		/// </summary>
		public void ShowIntermediateCurrency(Currency currency, int amount)
		{
			OnCurrencyChanged?.Invoke(currency, GetCredits(currency) + amount);
		}

		#endregion

		#region Base Upgrades

		/// <summary>
		/// The unlocked steps in the order of the upgrade list; a new list on every call.
		/// </summary>
		public List<BaseUpgradeSettingsRecord> GetAllUnlockedBaseUpgrades()
		{
			List<BaseUpgradeSettingsRecord> unlocked = new List<BaseUpgradeSettingsRecord>();
			for (int i = 0, count = BaseUpgradeDatabase.GetBaseUpgradeSettingsCount(); i < count; ++i)
			{
				BaseUpgradeSettingsRecord record = Record.BaseUpgrades.LoadOrCreate(BaseUpgradeDatabase.GetBaseUpgradeSettings(i));
				if (record.Unlocked)
				{
					unlocked.Add(record);
				}
			}
			return unlocked;
		}

		/// <summary>
		/// The first locked step of the upgrade list, or null when all are unlocked.
		/// </summary>
		public BaseUpgradeSettingsRecord GetNextBaseUpgrade()
		{
			for (int i = 0, count = BaseUpgradeDatabase.GetBaseUpgradeSettingsCount(); i < count; ++i)
			{
				BaseUpgradeSettingsRecord record = Record.BaseUpgrades.LoadOrCreate(BaseUpgradeDatabase.GetBaseUpgradeSettings(i));
				if (!record.Unlocked)
				{
					return record;
				}
			}
			return null;
		}

		/// <summary>
		/// Unlocks the next step without charging for it; false when all are unlocked.
		/// </summary>
		public bool UnlockNextBaseUpgrade()
		{
			BaseUpgradeSettingsRecord next = GetNextBaseUpgrade();
			if (next == null)
			{
				return false;
			}

			next.Unlocked = true;
			Save();
			return true;
		}

		#endregion

		#region Dinosaurs And Enclosures

		/// <summary>
		/// Adds the dinosaur to the player (if it is not already theirs) and, if it has no
		/// enclosure yet, puts it into an unlocked, empty enclosure of a matching type at a free
		/// spawnpoint and spawns it there. Returns whether it was placed.
		/// </summary>
		public bool AddDinosaur(DinosaurRecord dinosaurRecord)
		{
			Record.Dinosaurs.Add(dinosaurRecord);
			bool placed = !dinosaurRecord.Enclosure && PlaceDinosaur(dinosaurRecord);
			Save();
			return placed;
		}

		private static bool PlaceDinosaur(DinosaurRecord dinosaurRecord)
		{
			EnclosureController enclosure = null;
			EnclosureManager.Instance.ForEachEnclosure(controller =>
			{
				if (!enclosure && controller.Record.CanAddDinosaur(dinosaurRecord))
				{
					enclosure = controller;
				}
			});

			Spawnpoint spawnpoint = enclosure ? enclosure.GetRandomFreeSpawnpoint() : null;
			if (spawnpoint == null)
			{
				return false;
			}

			enclosure.Record.AddDinosaur(dinosaurRecord);
			dinosaurRecord.Spawnpoint = spawnpoint;
			DinosaurManager.SpawnDinosaur(enclosure, dinosaurRecord, spawnpoint);
			return true;
		}

		/// <summary>
		/// Takes the dinosaur out of its enclosure and away from the player; its spawned object is
		/// left to the caller.
		/// </summary>
		public bool RemoveDinosaur(DinosaurRecord dinosaurRecord)
		{
			EnclosureRecord enclosure = dinosaurRecord.Enclosure;
			if (enclosure)
			{
				enclosure.RemoveDinosaur(dinosaurRecord);
			}

			bool removed = Record.Dinosaurs.Remove(dinosaurRecord);
			Save();
			return removed;
		}

		/// <summary>
		/// Unlocks each species and gives the player a dinosaur of it.
		/// </summary>
		public void UnlockDinosaurs(params DinosaurSettings[] dinosaurs)
		{
			foreach (DinosaurSettings settings in dinosaurs)
			{
				Record.DinosaurSettingsRuntimeDatabase.LoadOrCreate(settings).Unlocked = true;
				AddDinosaur(Record.Dinosaurs.LoadOrCreate(settings));
			}
			Save();
		}

		public void UnlockEnclosure(EnclosureSettings enclosure)
		{
			Record.Enclosures.LoadOrCreateRecord(enclosure).IsUnlocked = true;
			Save();
		}

		#endregion

		#region Facts

		/// <summary>
		/// Unlocks the facts; each one that was locked sends an UnlockFactEvent.
		/// </summary>
		public void UnlockFacts(params FactSettings[] facts)
		{
			foreach (FactSettings fact in facts)
			{
				FactRecord record = Record.Facts.LoadOrCreate(fact);
				if (!record.IsUnlocked)
				{
					record.IsUnlocked = true;
					EventSystem.Instance.SendEvent((UnlockFactEvent evt) => { evt.Record = record; });
				}
			}
			Save();
		}

		#endregion

		#region Collectibles

		/// <summary>
		/// Gives the player the collectible and places it in the world; false if it is already
		/// theirs.
		/// </summary>
		public bool AddCollectible(CollectibleRecord collectibleRecord)
		{
			if (Record.Collectibles.Contains(collectibleRecord))
			{
				return false;
			}

			Record.Collectibles.Add(collectibleRecord);
			SpawnCollectible(collectibleRecord);
			Save();
			return true;
		}

		public bool RemoveCollectible(CollectibleRecord collectibleRecord)
		{
			bool removed = Record.Collectibles.Remove(collectibleRecord);
			Save();
			return removed;
		}

		/// <summary>
		/// Removes the collectible and grants its item: a currency item adds its count to the
		/// credits. False, granting nothing, if the collectible is not the player's.
		/// </summary>
		public bool Collect(CollectibleRecord collectibleRecord)
		{
			if (!RemoveCollectible(collectibleRecord))
			{
				return false;
			}

			ItemRecord item = collectibleRecord.ItemRecord;
			CurrencyComponent currency = item.ItemSettings.GetComponent<CurrencyComponent>();
			if (currency)
			{
				AddCredits(currency.Currency, item.Count);
			}
			return true;
		}

		private void SpawnCollectible(CollectibleRecord collectibleRecord)
		{
			GameObject collectible = GameObjectPool.Instantiate(collectiblePrefab, null, collectibleRecord.Position, collectibleRecord.Rotation);
			collectible.GetComponent<Collectible>().UpdateData(collectibleRecord);
		}

		#endregion
	}

	#endregion
}
