/*
 * Contract for a player: its PlayerRecord and whether it is local, credit operations per Currency,
 * and adding, removing or collecting collectibles. It also adds and removes dinosaur records and
 * unlocks enclosures, dinosaurs and facts.
 */
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Facts;
using Explorers.GameLogic.World;
using Explorers.GameLogic.World.Base;

namespace Explorers.GameLogic.Player
{
	#region Interface: IPlayer

	public interface IPlayer
	{
		#region Interface Properties

		PlayerRecord Record { get; }

		bool IsLocalPlayer { get; }

		#endregion

		#region Interface Methods

		/// <summary>
		/// Credits are counted per Currency; Remove and CanAfford return a bool, while Add and Set
		/// return nothing.
		/// </summary>
		void AddCredits(Currency currency, int credits);

		void SetCredits(Currency currency, int credits);

		bool RemoveCredits(Currency currency, int credits);

		bool CanAfford(Currency currency, int costs);

		bool AddCollectible(CollectibleRecord collectibleRecord);

		bool RemoveCollectible(CollectibleRecord collectibleRecord);

		bool Collect(CollectibleRecord collectibleRecord);

		void UnlockEnclosure(EnclosureSettings enclosure);

		bool AddDinosaur(DinosaurRecord dinosaurRecord);

		bool RemoveDinosaur(DinosaurRecord dinosaurRecord);

		/// <summary>
		/// params lets callers pass any number of settings or a ready array.
		/// </summary>
		void UnlockDinosaurs(params DinosaurSettings[] dinosaurs);

		void UnlockFacts(params FactSettings[] facts);

		#endregion
	}

	#endregion
}
