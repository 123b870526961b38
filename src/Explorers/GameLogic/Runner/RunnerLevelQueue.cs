/*
 * Keeps loaded level segments in creation order as three parallel lists, one cell matrix, one
 * model list and one biome per segment. The lists stay aligned because Enqueue, Dequeue and Clear
 * touch all three together. Dequeue takes the oldest entry. SnapBack walks every entry to re-key
 * its matrix and move its models and biome by one grid offset.
 */
using UnityEngine;
using System.Collections.Generic;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner
{
    public class RunnerLevelQueue
    {
        private List<CellMatrix> allCellMatrices = new List<CellMatrix>();
        private List<List<GameObject>> allModels = new List<List<GameObject>>();
        private List<GameObject> allBiomes = new List<GameObject>();

        public int Count
        {
            get
            {
                return allCellMatrices.Count;
            }
        }

        /// <summary>
        /// Null arguments still take a slot, so Count grows by one and the indices stay paired.
        /// </summary>
        public void Enqueue(CellMatrix newCellMatrix = null, List<GameObject> newModels = null, GameObject newBiome = null)
        {
            allCellMatrices.Add(newCellMatrix);
            allModels.Add(newModels);
            allBiomes.Add(newBiome);
        }

        /// <summary>
        /// Removes index 0 from each list; on an empty queue the list indexer throws, so callers
        /// bound their calls by Count.
        /// </summary>
        public void Dequeue(out CellMatrix cellMatrix, out List<GameObject> models, out GameObject biome)
        {
            cellMatrix = allCellMatrices[0];
            allCellMatrices.RemoveAt(0);

            models = allModels[0];
            allModels.RemoveAt(0);

            biome = allBiomes[0];
            allBiomes.RemoveAt(0);
        }

        public void Clear()
        {
            allCellMatrices.Clear();
            allModels.Clear();
            allBiomes.Clear();
        }

        public void SnapBack(Coordinates gridOffset)
        {
            for (int i = 0; i < Count; ++i)
            {
                SnapBackCellMatrix(allCellMatrices[i]);
                SnapBackModels(allModels[i], gridOffset);
                SnapBackBiome(allBiomes[i], gridOffset);
            }
        }

        /// <summary>
        /// Only re-keys the matrix to its cells' coordinates; no offset is applied here.
        /// </summary>
        public void SnapBackCellMatrix(CellMatrix matrix)
        {
            matrix.SynchKeysToCellCoordinates();
        }

        public void SnapBackModels(List<GameObject> models, Coordinates gridOffset)
        {
            for (int i = 0; i < models.Count; ++i)
            {
                models[i].transform.position += gridOffset.ToVector3();
            }
        }

        /// <summary>
        /// A segment without a biome is queued as null and skipped here.
        /// </summary>
        public void SnapBackBiome(GameObject biome, Coordinates gridOffset)
        {
            if (biome != null)
            {
                biome.transform.position += gridOffset.ToVector3();
            }
        }
    }
}
