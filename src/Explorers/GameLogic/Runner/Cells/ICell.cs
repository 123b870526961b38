/*
 * A cell with settable Coordinates, a parent CellPrefab and a name; Instantiate receives the whole
 * cell list and an offset.
 */
using System;

namespace Explorers.GameLogic.Runner.Cells
{
    #region Interface: ICell

    public interface ICell
    {
        Coordinates Coordinates { get; set; }

        CellPrefab Parent { get; }

        String Name { get; }

        void Instantiate(System.Collections.Generic.IList<Cell> allCells, Coordinates offset);
    }

    #endregion
}
