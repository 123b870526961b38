/*
 * Describes reusable groups of cells and turns them into runtime Cell instances. CellPrefab asks
 * each of its cells to instantiate into a shared list at an offset. A CellPrefabReference in that
 * list picks one of its weighted prefabs at random and calls back into CellPrefab with its own
 * coordinates added to the offset. This nests prefabs to any depth. After its cells are added, the
 * prefab's model is attached to a cell at the offset position.
 */
using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using elbeRo.Math;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells
{
	[AddComponentMenu("")]
	public class CellPrefab : IdAsset
	{
		[SerializeField] private GameObject model;
		[SerializeField, VerifyContiguous(), HideInInspector] private List<AbstractCell> cells;
		[SerializeField, HideInInspector] private AbstractCell enterCell;
		[SerializeField, HideInInspector] private AbstractCell exitCell;

        [System.Obsolete("Avoid direct access to list members, use GetCellAt and NumCells instead.")]
        public List<AbstractCell> Cells
		{
			get { return cells; }
		}

		public int NumCells
		{
			get { return cells.Count; }
		}

        public GameObject Model
		{
			get { return model; }
		}

		public AbstractCell EnterCell
		{
			get { return enterCell; }
		}

		public AbstractCell ExitCell
		{
			get { return exitCell; }
		}

        private void OnEnable()
        {
            if (this.cells == null)
            {
                cells = new List<AbstractCell>();
            }
        }

		public override string ToString()
		{
			return "CellPrefab: " + name;
		}

        /// <param name="offset">
        /// The number of cells to offset the instantiation locations in Z.
        /// </param>
		public void InstantiateAllCellsRecursive(IList<Cell> allCells, Coordinates offset = new Coordinates())
		{
			for (int i = 0; i < NumCells; i++)
			{
				this.GetCellAt(i).Instantiate(allCells, offset);
			}

			if (Model != null)
			{
				Cell realCellWithModel = null;
				// The search runs over the whole list, including cells added before this call, and
				// keeps the last cell found at the offset.
				for (int i = 0; i < allCells.Count; i++)
				{
					if (allCells[i].Coordinates == offset)
					{
						realCellWithModel = allCells[i];
					}
				}

				if (realCellWithModel == null)
				{
					// If no cell sits at the offset, an otherwise empty hidden Cell is added just
					// to carry the model.
					Cell cell = ScriptableObject.CreateInstance<Cell>();
					cell.hideFlags = HideFlags.HideAndDontSave;
					cell.Initialize(offset, Model);
					allCells.Add(cell);
				}
				else
				{
					realCellWithModel.Model = Model;
				}
			}
		}

		/// <summary>
		/// Returns the ICell instance at the given index
		/// </summary>
		public ICell GetCellAt(int index)
		{
			// Index must be in [0, NumCells), as List indexing throws otherwise.
			return this.cells[index];
		}
	}

	[System.Serializable]
	public struct CellPrefabAndProbability
	{
		[SerializeField] public CellPrefab cellPrefab;
		[SerializeField] public float probability;

		public CellPrefabAndProbability(CellPrefab cellPrefab, float probability)
		{
			this.cellPrefab = cellPrefab;
			this.probability = probability;
		}
	}

	[AddComponentMenu("Prefab Reference")]
	public class CellPrefabReference : AbstractCell
	{
		[SerializeField, VerifyContiguous()] private List<WeightedRandomCellPrefabs> referencedCellPrefabs = new List<WeightedRandomCellPrefabs>();

		public int NumPrefabs
		{
			get { return referencedCellPrefabs.Count; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			if (this.referencedCellPrefabs == null)
			{
				referencedCellPrefabs = new List<WeightedRandomCellPrefabs>();
			}
		}

		public override string ToString()
		{
			return this.Coordinates + " => " + this.referencedCellPrefabs.Count + " ref. cellPrefabs.";
		}

		/// <summary>
		/// If no prefab is picked, nothing is added to allCells.
		/// </summary>
		public override void Instantiate(IList<Cell> allCells, Coordinates offset)
		{
			CellPrefab randomPrefab = GetRandomPrefab();
			if (randomPrefab != null)
			{
				randomPrefab.InstantiateAllCellsRecursive(allCells, this.Coordinates + offset);
			}
		}

		/// <summary>
		/// Builds a weighted list from the entries and draws with Random.value in [0, 1]. Entries
		/// with larger RandomWeight are picked more often. A null draw yields a null prefab.
		/// </summary>
		public CellPrefab GetRandomPrefab()
		{
			WeightedRandomList<WeightedRandomCellPrefabs> list = new WeightedRandomList<WeightedRandomCellPrefabs>(this.referencedCellPrefabs);
			WeightedRandomCellPrefabs result = list.GetItem(Random.value);

			return result != null ? result.Prefab : null;
		}

		public CellPrefab GetCellPrefabAt(int index)
		{
			return this.referencedCellPrefabs[index].Prefab;
		}
	}

	[System.Serializable]
	public sealed class WeightedRandomCellPrefabs : IHasRandomWeight
	{
		[SerializeField, VerifyNotNull] private CellPrefab prefab;
		/// <summary>
		/// This weight is relative to the other entries of the same reference. For example, weights
		/// 1 and 3 give roughly 25% and 75% odds, if the list picks in proportion to weight.
		/// </summary>
		[SerializeField, elbeRo.Attributes.Positive] private float randomWeight = 1f;

		public WeightedRandomCellPrefabs(CellPrefab prefab, float weight)
		{
			this.prefab = prefab;
			this.randomWeight = weight;
		}

		public CellPrefab Prefab
		{
			get { return prefab; }
		}

		public float RandomWeight
		{
			get
			{
				float localRandomMultiplier = 1f;
				return randomWeight * localRandomMultiplier;
			}
		}
	}
}
