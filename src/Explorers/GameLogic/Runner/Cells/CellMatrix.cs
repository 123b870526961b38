/*
 * Maps grid coordinates to cells in a dictionary and offers lookups, bulk merges and removals, and
 * shifts of the whole set. Keys normally match each cell's own Coordinates. Translate keeps the
 * two in step and can notify every cell with a snap-back. SynchKeysToCellCoordinates rebuilds the
 * keys from the cells after the cells have been moved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells
{
	public class CellMatrix
	{
		private Dictionary<Coordinates, Cell> dictionary = new Dictionary<Coordinates, Cell>();

		public CellMatrix()
		{
		}

		public bool HasCell(Coordinates coordinates)
		{
			return Dictionary.ContainsKey(coordinates);
		}

		public Cell GetCell(Coordinates coordinates)
		{
			if (Dictionary.ContainsKey(coordinates))
			{
				return Dictionary[coordinates];
			}
			return null;
		}

		/// <summary>
		/// Returns a new dictionary of the pairs that pass predicate, or of all pairs if predicate
		/// is null. The action runs only on pairs that pass. The cells are the same objects, not
		/// copies.
		/// </summary>
		public Dictionary<Coordinates, Cell> GetAllCells(Predicate<KeyValuePair<Coordinates, Cell>> predicate = null,
			Action<KeyValuePair<Coordinates, Cell>> action = null)
		{
			Dictionary<Coordinates, Cell> results = new Dictionary<Coordinates, Cell>();

			foreach (KeyValuePair<Coordinates, Cell> pair in this.Dictionary)
			{
				if (predicate == null ||predicate(pair))
				{
					results.Add(pair.Key, pair.Value);
					if (action != null)
					{
						action(pair);
					}
				}
			}

			return results;
		}

		public int CellCount
		{
			// Returns -1 only if the setter has replaced the dictionary with null.
			get { return this.Dictionary != null ? this.Dictionary.Count : -1; }
		}

		public Dictionary<Coordinates, Cell> Dictionary
		{
			get { return dictionary; }
			set { dictionary = value; }
		}

		/// <summary>
		/// Duplicate coordinates are skipped silently, so cells already in this matrix win.
		/// </summary>
		public void Add(CellMatrix other)
		{
			foreach (KeyValuePair<Coordinates, Cell> pair in other.Dictionary)
			{
				this.Add(pair);
			}
		}

		/// <summary>
		/// Removal is by key only, so any cell already at those coordinates is removed, even if it
		/// is a different cell.
		/// </summary>
		public void Remove(CellMatrix removedCellMatrix)
		{
			foreach (KeyValuePair<Coordinates, Cell> pair in removedCellMatrix.Dictionary)
			{
				this.Dictionary.Remove(pair.Key);
			}
		}

		/// <summary>
		/// Rebuilds the dictionary keyed by each cell's current Coordinates. If two cells share
		/// coordinates, Dictionary.Add throws and the old dictionary is kept.
		/// </summary>
		public void SynchKeysToCellCoordinates()
		{
			Dictionary<Coordinates, Cell> temp = new Dictionary<Coordinates, Cell>();
			foreach (KeyValuePair<Coordinates, Cell> pair in this.Dictionary)
			{
				temp.Add(pair.Value.Coordinates, pair.Value);
			}

			this.dictionary = temp;
		}

		public void Translate(Coordinates offset, bool fireSnapBackEvent = false)
		{
			// Make sure the coordinates in the cell match this key
			Dictionary<Coordinates, Cell> temp = new Dictionary<Coordinates, Cell>();
			// Both the key and the cell's coordinates move by the same offset. For example, key z
			// 15 with offset z -10 becomes z 5. The snap-back fires after each cell has moved.
			foreach (KeyValuePair<Coordinates, Cell> pair in this.Dictionary)
			{
				pair.Value.Coordinates += offset;
				temp.Add(pair.Key + offset, pair.Value);

				if (fireSnapBackEvent)
				{
					pair.Value.FireOnCellSnapBack(offset);
				}
			}
			this.Dictionary = temp;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Create a simple textual representation of this cellmatrix via Strings :)
		/// </summary>
		public override string ToString()
		{
			string localResult = string.Empty;

			int i = 0;
			foreach (KeyValuePair<Coordinates, Cell> pair in this.Dictionary)
			{
				// Indices below 10 get an extra space, so single- and double-digit indices line
				// up.
				localResult += "[" + i + (i >= 10 ? string.Empty : " ") + "] " + pair.Value.ToString() + "\n";
				i++;
			}

			return localResult;
		}

		/// <summary>
		/// Returns false and keeps the existing cell when the coordinates are already taken.
		/// </summary>
		public bool Add(Coordinates coordinates, Cell cell)
		{
			if (!this.Dictionary.ContainsKey(coordinates))
			{
				this.Dictionary.Add(coordinates, cell);
				return true;
			}
			else
			{
				return false;
			}
		}

		public void Add(KeyValuePair<Coordinates, Cell> pair)
		{
			this.Add(pair.Key, pair.Value);
		}

		public void Remove(Coordinates key)
		{
			this.Dictionary.Remove(key);
		}

		public void Clear()
		{
			this.Dictionary.Clear();
		}
	}
}
