using Explorers.GameLogic.Runner.Cells;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// The steps of <see cref="MoveForward"/>: leaving curves that end higher or lower, following
    /// the cell paths, falling where there is no cell and landing again.
    /// </summary>
    public abstract partial class AbstractRunnerAgent
    {
        /// <summary>
        /// MoveForward calls this first on every step, so lastPosition is the position before the
        /// step. When the agent moves into the next row after a curve cell with an exit Y offset (an
        /// Up ramp has 1), it continues in the cell at that offset, at that cell's base height.
        /// </summary>
        bool HandlePreviousCellExitOffset(out Vector3 nextPositionPostAdjust, out Cell nextCell, Vector3 nextPositionPreAdjust, Cell currentCell)
        {
            lastPosition = cachedTransform.position;
            nextPositionPostAdjust = nextPositionPreAdjust;
            nextCell = currentCell;

            AbstractCurveCellBehaviour curve = lastCell ? lastCell.GetBehaviour<AbstractCurveCellBehaviour>() : null;
            Coordinates nextCoordinates = RunnerManager.Instance.PositionToCoordinates(nextPositionPreAdjust);
            // A lane swap between equal curves changes the cell but not the row, so it keeps the
            // height.
            if (curve == null || curve.ExitYOffset == 0 || nextCoordinates.Z == lastCell.Coordinates.Z)
            {
                return false;
            }

            Coordinates exitCoordinates = new Coordinates(nextCoordinates.X, lastCell.Coordinates.Y + curve.ExitYOffset, nextCoordinates.Z);
            nextPositionPostAdjust = new Vector3(nextPositionPreAdjust.x, exitCoordinates.Y * GameSettings.CellSize.y, nextPositionPreAdjust.z);
            nextCell = RunnerManager.Instance.GetCell(exitCoordinates);
            return true;
        }

        void FollowPath(out Vector3 progressedPosition, Vector3 nextPositionPostAdjust, Cell nextCell)
        {
            progressedPosition = nextPositionPostAdjust;
            if (nextCell)
            {
                progressedPosition = new Vector3(nextPositionPostAdjust.x, GetPathHeight(nextPositionPostAdjust, nextCell), nextPositionPostAdjust.z);
            }
        }

        /// <summary>
        /// Without a cell under it the agent falls: each step it drops by gravity, which grows by
        /// the global gravity on every step of the fall, until it reaches the path of a cell and
        /// lands there. A driving agent on a cell stays on its path, and so does one whose path
        /// goes on just below it, such as the top of a Down ramp in the next row.
        /// </summary>
        void CheckForFalling(out Vector3 finalPosition, out Cell finalCell, Vector3 progressedPosition, Cell nextCell)
        {
            finalPosition = progressedPosition;
            finalCell = nextCell;

            bool isFalling = (Controller.VehicleStatus & VehicleStatus.Falling) != 0;
            if (nextCell && !isFalling)
            {
                return;
            }

            if (!nextCell && !isFalling)
            {
                // A path may sink by one cell height per cell length and still carry the agent.
                float reach = GameSettings.Instance.RunnerSpeed * speedBoost * GameSettings.CellSize.y / GameSettings.CellSize.z;
                Cell cellBelow = Controller.GetCell(progressedPosition - new Vector3(0, reach, 0));
                if (cellBelow && GetPathHeight(progressedPosition, cellBelow) >= lastPosition.y - reach)
                {
                    finalPosition = new Vector3(progressedPosition.x, GetPathHeight(progressedPosition, cellBelow), progressedPosition.z);
                    finalCell = cellBelow;
                    return;
                }

                Controller.Fall();
            }

            Vector3 droppedPosition = new Vector3(progressedPosition.x, lastPosition.y - gravity, progressedPosition.z);
            gravity += GameSettings.Instance.Gravity;

            Cell landingCell = nextCell ? nextCell : Controller.GetCell(droppedPosition);
            if (landingCell && droppedPosition.y <= GetPathHeight(droppedPosition, landingCell))
            {
                // Landing resets gravity to the global value.
                finalPosition = new Vector3(droppedPosition.x, GetPathHeight(droppedPosition, landingCell), droppedPosition.z);
                finalCell = landingCell;
                Controller.Land(landingCell);
            }
            else
            {
                finalPosition = droppedPosition;
                finalCell = null;
            }
        }

        /// <summary>
        /// Path values are in cell heights above the cell's base, over the progress through the
        /// cell, so a flat cell gives its base and an Up ramp rises one full cell.
        /// </summary>
        static float GetPathHeight(Vector3 position, Cell cell)
        {
            return (cell.Coordinates.Y + cell.GetPath().Evaluate(Cell.GetCellProgress(position))) * GameSettings.CellSize.y;
        }
    }
}
