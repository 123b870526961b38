using System.Collections.Generic;
using Explorers.GameLogic.Runner.Agents;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells
{
    /// <summary>
    /// All cells should inherit from <see cref="AbstractCell"/> so they can be assigned as <see cref="Cell"/>s and instantiated by the <see cref="CellPrefab"/>
    /// </summary>
    [System.Serializable]
    public abstract class AbstractCell : ScriptableObject, ICell
    {
        /// <summary>
        /// Hidden in the inspector and expected to be assigned by the owning CellPrefab.
        /// </summary>
        [SerializeField]
        [HideInInspector, VerifyNotNull]
        private CellPrefab parent;

        [SerializeField]
        protected Coordinates coordinates;

        public Coordinates Coordinates
        {
            get { return coordinates; }
            set { coordinates = value; }
        }

        public CellPrefab Parent
        {
            get { return parent; }
        }

        public string Name
        {
            get { return base.name; }
        }

        public override string ToString()
        {
            // Cells print as their grid coordinates.
            return this.Coordinates.ToString();
        }

        protected virtual void OnEnable()
        {
        }

        public abstract void Instantiate(IList<Cell> allCells, Coordinates offset);
    }
}
