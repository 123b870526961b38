using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Audio;
using elbeRo.Database;
using elbeRo.Math;
using elbeRo.Pooling;
using System.Collections.Generic;
using UnityEngine;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// Asset class that describes a runner segment.
    /// </summary>
    public sealed class RunnerSegment : IdAsset
    {
        [SerializeField] private CellPrefab cellPrefab;

        [SerializeField] private bool active = true;

        [SerializeField] private List<WeightedBiome> biomes = new List<WeightedBiome>();

        [System.NonSerialized] [HideInInspector] private CellMatrix cellMatrix;

        [System.NonSerialized] [HideInInspector] private Coordinates exitCoordinates;

        [System.NonSerialized] [HideInInspector] private Coordinates enterCoordinates;

        /// <summary>
        /// Gets a list of <see cref="WeightedBiome" />.
        /// </summary>
        public List<WeightedBiome> Biomes
        {
            get { return biomes; }
            set { biomes = value; }
        }

        public CellPrefab CellPrefab
        {
            get { return cellPrefab; }
            set { cellPrefab = value; }
        }

        #region Spawn properties

        /// <summary>
        /// Gets a value indicating if this segment can be spawned.
        /// </summary>
        public bool Active
        {
            get { return active; }
        }

        public Coordinates ExitCoordinates
        {
            get { return exitCoordinates; }
        }

        /// <summary>
        /// The coordinates of the enter cell. 
        /// Mirrored on x axis, since enter cell is the exit cell of the previous segment.
        /// </summary>
        public Coordinates EnterCoordinates
        {
            // A segment's enter cell matches the previous segment's exit cell, so X is flipped: a
            // stored enter cell at (2, 0, 5) reads as (-2, 0, 5).
            get { return new Coordinates(-enterCoordinates.X, enterCoordinates.Y, enterCoordinates.Z); }
        }

        #endregion

        private void OnEnable()
        {
            // Serialized data can leave the list null; recreating it keeps GetRandomBiome from
            // failing.
            if (biomes == null)
            {
                biomes = new List<WeightedBiome>();
            }
        }

        /// <summary>
        /// Gets a random biome <see cref="GameObject" />.
        /// </summary>
        /// <returns> The <see cref="GameObject" />. </returns>
        public GameObject GetRandomBiome()
        {
            var randomList = new WeightedRandomList<WeightedBiome>(biomes);
            // The pick is weighted by each biome's RandomWeight; if nothing is returned, the
            // result is null instead of throwing.
            var biome = randomList.GetItem(Random.value);
            return biome != null ? biome.Model : null;
        }

        /// <summary>
        /// Gets the cell matrix of the current RunnerSegment
        /// </summary>
        /// <returns> The CellMatrix. </returns>
        public CellMatrix GetCellMatrix()
        {
            // A new matrix is built on every call and replaces the cached one.
            cellMatrix = new CellMatrix();

            var parsedCells = new List<Cell>();
            cellPrefab.InstantiateAllCellsRecursive(parsedCells, new Coordinates());
            for (int i = 0; i < parsedCells.Count; i++)
            {
                Cell cell = parsedCells[i];
                // Add returns false when another cell already has these coordinates; the cells are
                // merged into the existing one instead of being dropped.
                if (!cellMatrix.Add(cell.Coordinates, cell))
                {
                    Cell existingCell = cellMatrix.GetCell(cell.Coordinates);
                    // if the cell doesn't have a model, use the model from the newly added cell
                    if (existingCell.Model == null)
                    {
                        existingCell.Model = cell.Model;
                    }
                    // add behaviours that may be missing due to conflicting coordinates
                    for (int j = 0; j < cell.Behaviours.Count; j++)
                    {
                        // Each behaviour is instantiated for the existing cell, so it binds to the
                        // cell that stays in the matrix.
                        existingCell.Behaviours.Add(cell.Behaviours[j].InstantiateBehaviour(existingCell));
                    }
                }
            }

            // ExitCoordinates and EnterCoordinates are only set once GetCellMatrix has run at
            // least once.
            exitCoordinates = cellPrefab.ExitCell.Coordinates;
            enterCoordinates = cellPrefab.EnterCell.Coordinates;
            return cellMatrix;
        }

        public GameObject GetModelAt(int index)
        {
            return biomes[index].Model;
        }
    }
}
