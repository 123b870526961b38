/*
 * Binds one enclosure record to its scene enclosure, linking both to the controller on
 * construction and unlinking them on Dispose. Unlock and empty state come from the record, while
 * type and interactability go to the enclosure. Free spawnpoints are found by removing those held
 * by the record's dinosaurs from all the enclosure's spawnpoints.
 */
using Explorers.GameLogic.Dinosaurs;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.World.Base
{
	public sealed class EnclosureController : IDisposable
	{
		public Enclosure Enclosure { get; private set; }
		public EnclosureRecord Record { get; private set; }

		public bool IsUnlocked
		{
			get
			{
				return Record.IsUnlocked;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return Record.IsEmpty;
			}
		}
		public DinosaurType DinosaurType
		{
			get
			{
				return Enclosure.Settings.Type;
			}
		}

		public bool IsInteractable
		{
			get
			{
				return Enclosure.IsInteractable;
			}

			set
			{
				Enclosure.IsInteractable = value;
			}
		}

		public EnclosureController(EnclosureRecord record, Enclosure enclosure)
		{
			Enclosure = enclosure;
			Record = record;

			// Back-references let record and enclosure reach this controller; Dispose clears them
			// again.
			Record.Controller = this;
			Enclosure.Controller = this;

			// Passes true so the enclosure shows its unlock state at once when the controller is
			// built.
			UpdateUnlocked(true);
			UpdateEnclosureState();
		}

		public void TryInteraction()
		{
		}

		/// <summary>
		/// Lets a controller be tested directly in conditions, with null reading as false.
		/// </summary>
		public static implicit operator bool(EnclosureController controller)
		{
			return controller != null;
		}

		public static bool operator true(EnclosureController controller)
		{
			return controller != null;
		}

		public static bool operator false(EnclosureController controller)
		{
			return controller == null;
		}

		public void UpdateUnlocked(bool immediately)
		{
			Enclosure.UpdateUnlocked(immediately);
		}
		public void UpdateEnclosureState()
		{
		}

		public void Dispose()
		{
			// Each side is unlinked only if present, so Dispose tolerates a missing record or
			// enclosure.
			if (Record)
			{
				Record.Controller = null;
			}

			if (Enclosure)
			{
				Enclosure.Controller = null;
			}
		}

		public DinosaurController FindFirst(Predicate<DinosaurController> predicate)
		{
			for (int i = 0, cnt = Record.NumDinosaurs; i < cnt; i++)
			{
				DinosaurRecord dinosaurRecord = Record.GetDinosaurAt(i);

				// Dinosaurs without a controller are skipped, so the predicate never receives
				// null.
				if (dinosaurRecord.Controller != null &&
					predicate(dinosaurRecord.Controller))
				{
					return dinosaurRecord.Controller;
				}
			}

			return null;
		}

		public Spawnpoint GetRandomFreeSpawnpoint()
		{
			using (CachedList<Spawnpoint> cachedList = CachedList<Spawnpoint>.Get())
			{
				// Gathers every spawnpoint; with four spawnpoints and three occupied, one remains
				// and is returned.
				Enclosure.FindAll(cachedList, (spawnpoint) => { return true; });

				for (int i = 0; i < Record.NumDinosaurs; i++)
				{
					DinosaurRecord dinosaurRecord = Record.GetDinosaurAt(i);
					Spawnpoint spawnpoint = dinosaurRecord.Spawnpoint;

					if (spawnpoint != null)
					{
						cachedList.Remove(spawnpoint);
					}
				}

				// When every spawnpoint is taken, null is returned.
				if (cachedList.Count > 0)
				{
					return cachedList.RandomElement();
				}
			}

			return null;
		}
	}
}
