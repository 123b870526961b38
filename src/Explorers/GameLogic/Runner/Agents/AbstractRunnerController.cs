/*
 * Holds the game-side state of one runner vehicle: health, status, lane target, cell tracking and
 * the pooled vehicle object whose agent does the movement and animation. Construction takes the
 * prefab from the pool and links the agent back to this controller. The agent's FixedUpdate then
 * calls CheckCurrentCell each step, which fires cell exit, enter and stay events and calls Death
 * below a depth. SwapLane checks the target cell for curves and blocking behaviours before asking
 * the agent to move. Boost, Fall, Land, ApplyDamage and AddHealth change status or health and hand
 * the visible part to the agent.
 */
using Explorers.GameLogic.Runner.Cells;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using elbeRo.General;
using elbeRo.Pooling;
using elbeRo.Singleton;
using System;
using UnityEngine;
using Coroutine = elbeRo.General.Coroutine;

namespace Explorers.GameLogic.Runner.Agents
{
    using Agents.Vehicles;

    public abstract class AbstractRunnerController : IPoolObject
    {
        /// <summary>
        /// Starts with an empty handler, so Invoke never meets a null delegate.
        /// </summary>
        public event Action<int> OnHealthChanged = health => { };

        protected AbstractRunnerAgent agent;
        protected GameObject vehicle;
        /// <summary>
        /// Cell under the agent at the previous CheckCurrentCell, used to detect cell changes.
        /// </summary>
        protected Cell lastCell;

        protected VehicleSettings asset;

        // used for locking our inputs to discrete coordinate moves
        protected Coordinates laneSwappingTarget;

        /// <summary>
        /// Sign of the last accepted swap: -1, 1, or 0 after pooling. A request in the opposite
        /// direction is sent to the agent as SwapLaneBack.
        /// </summary>
        protected int lastDashDirection;

        /// <summary>
        /// Kept between 0 and Settings.Health by ApplyDamage and AddHealth.
        /// </summary>
        int health;

        // The timer of the running boost, stopped by a new boost and by pooling.
        Coroutine boostTimer;

        public AbstractRunnerAgent Agent => agent;
        public int Health => health;

        #region setup & shutdown

        public AbstractRunnerController(VehicleSettings asset, Coordinates spawnCoordinates = default(Coordinates), float cellOffset = 0)
        {
            this.asset = asset;
            this.health = asset.Health;
            Spawn(asset, spawnCoordinates, cellOffset);
            // Only the lane column X is kept; y and z are zero because SwapLane reads only the x
            // of this target.
            laneSwappingTarget = new Coordinates(RunnerManager.Instance.PositionToCoordinates(agent.cachedTransform.position).X, 0, 0);
        }

        public VehicleSettings Settings { get; private set; }

        public VehicleStatus VehicleStatus { get; private set; }

        /// <summary>
        /// Fires exit on the last tracked cell and, when the agent now stands in a different cell,
        /// on that cell too, before the vehicle goes back to the pool.
        /// </summary>
        public void ShutDown()
        {
            if (agent != null && lastCell != null)
            {
                lastCell.FireOnCellExit(this);
            }

            if (agent != null)
            {
                Cell currentCell = GetCell(agent.cachedTransform.position);
                if (lastCell != currentCell && currentCell != null)
                {
                    currentCell.FireOnCellExit(this);
                }
            }
            else if (lastCell != null)
            {
                lastCell.FireOnCellExit(this);
            }
            GameObjectPool.ReturnToPool(vehicle);
        }

        /// <summary>
        /// Takes the vehicle from the pool under the agent container at the spawn coordinates,
        /// pushed cellOffset along z; the prefab needs an AbstractRunnerAgent component. Status
        /// starts at Driving, so FixedUpdate moves the vehicle from the next step.
        /// </summary>
        public virtual void Spawn(VehicleSettings asset, Coordinates spawnCoordinates = default(Coordinates), float cellOffset = 0.0f)
        {
            Settings = asset;
            health = asset.Health;

            vehicle = GameObjectPool.Instantiate(asset.Prefab, MonoBehaviourSingleton<RunnerAgentContainer>.Instance.transform, spawnCoordinates.ToVector3() + new Vector3(0, 0, cellOffset));

            agent = vehicle.GetComponent<AbstractRunnerAgent>();
            agent.Controller = this;
            laneSwappingTarget = new Coordinates(RunnerManager.Instance.PositionToCoordinates(agent.cachedTransform.position).X, 0, 0);
            VehicleStatus = VehicleStatus.Driving;
        }

        #endregion

        #region status & cell change

        /// <summary>
        /// Compares the cell under the agent with the one from the last call. On a change it fires
        /// exit on the old cell and enter on the new one, each only if present; on the same cell it
        /// fires stay.
        /// </summary>
        public void CheckCurrentCell()
        {
            Cell currentCell = GetCell(agent.cachedTransform.position);

            if (lastCell != currentCell)
            {
                if (lastCell != null)
                {
                    lastCell.FireOnCellExit(this);
                }

                if (currentCell != null)
                {
                    currentCell.FireOnCellEnter(this);
                }
            }
            else if (currentCell != null)
            {
                currentCell.FireOnCellStay(this);
            }

            // Check for Death; a vehicle that is already dead stays down there and dies only once.
            if (VehicleStatus != VehicleStatus.None && RunnerManager.Instance.PositionToCoordinates(agent.cachedTransform.position).Y < -15)
            {
                Death();
            }

            // Stored last, so the next call compares against this step's cell.
            lastCell = currentCell;
        }

        #endregion

        #region methods based on input settings
        public virtual Cell GetCell(Vector3 position)
        {
            return RunnerManager.Instance.GetCell(position);
        }

        public virtual void GenerateLevelSegments()
        {
            RunnerManager.Instance.GenerateLevelSegmentsAhead();
        }

        /// <summary>
        /// Proceeds only when the status shares bits with Driving.
        /// </summary>
        public virtual void Boost()
        {
          
            if((VehicleStatus & VehicleStatus.Driving) == 0)
            {
                return;
            }
            VehicleStatus = VehicleStatus.Boosting;
            agent.Boost();

            // When the timer ends, status goes back to Driving unless the vehicle fell or died
            // meanwhile. The timer of a boost before a fall would else end this one.
            if (boostTimer != null)
            {
                boostTimer.KillCoroutine();
            }
            // A second Boost within the duration kills the first timer, so the boost lasts
            // BoostDuration from the latest call.
            boostTimer = Coroutine.WaitForSeconds(GameSettings.BoostDuration, () =>
            {
                if (VehicleStatus == VehicleStatus.Boosting)
                {
                    VehicleStatus = VehicleStatus.Driving;
                }
                agent.EndBoost();
            });
        }

        /// <summary>
        /// Runs once per fall: while the Falling bit is set, repeated calls do nothing.
        /// </summary>
        public virtual void Fall()
        {
            if((VehicleStatus & VehicleStatus.Falling) == 0)
            { 
                VehicleStatus = VehicleStatus.Falling;
                agent.Fall();
            }
        }

        /// <summary>
        /// Only ends a fall; landing while not falling leaves status and animation unchanged.
        /// </summary>
        public virtual void Land(Cell cell)
        {
            if((VehicleStatus & VehicleStatus.Falling) != 0)
            {
                VehicleStatus = VehicleStatus.Driving;
                agent.Land(cell);
            }
        }

        /// <summary>
        /// Each accepted swap moves the stored target by one lane, so quick repeated inputs add up
        /// lane by lane. With target X 2, two Right inputs aim at 3 and then 4 while the agent is
        /// still moving, and delta is measured from the current x.
        /// </summary>
        public virtual void SwapLane(InputDirection direction, bool force = false)
        {
            if((VehicleStatus & VehicleStatus.None) != 0)
            {
                return;
            }
            //decide direction we are going
            float directionOffset = direction == InputDirection.Left ? -(GameSettings.CellSize.x) : GameSettings.CellSize.x;
            //get runner coordinates
            Coordinates runnerCoordinates = RunnerManager.Instance.PositionToCoordinates(agent.cachedTransform.position);

            // Left gives -1 and any other direction gives 1.
            int sign = (int)Mathf.Sign(directionOffset);
            Coordinates laneOffset = new Coordinates(sign, 0, 0);

            //get lane target coordinates
            Coordinates laneSwappingTarget = this.laneSwappingTarget + laneOffset;

            //get distance from current lane to new lane
            float delta = laneSwappingTarget.ToVector3().x - agent.cachedTransform.position.x;

            //target cell 
            Cell targetCell = RunnerManager.Instance.GetCell(agent.cachedTransform.position + new Vector3(delta, 0, 0));

            //dash cannot stack, check the direction we last dashed and see if its the opposite of what we just tried
            if (sign == lastDashDirection * -1)
            {
                // A blocked lane or a refused request leaves both the target and the last
                // direction unchanged.
                if (CheckLaneFreeForSwapping(targetCell))
                {
                    if ((agent.SwapLaneBack(delta, force)))
                    {
                        //allow new dashes to be queued once the lane change starts, as cells take a moment to switch
                        lastDashDirection = sign;
                        // Assigns the field from the local of the same name that holds the new
                        // target.
                        this.laneSwappingTarget = laneSwappingTarget; 
                    }
                }
                              
            }
            else
            {
                if (CheckLaneFreeForSwapping(targetCell))
                {
                    if ((agent.SwapLane(delta, force)))
                    {
                        //allow new dashes to be queued once the lane change starts, as cells take a moment to switch
                        lastDashDirection = sign;
                        this.laneSwappingTarget = laneSwappingTarget;
                    }
                }              
            }
        }

        /// <summary>
        /// A missing target cell counts as free. Otherwise the swap needs matching curves and a
        /// passable target, with the current cell looked up from the agent's coordinates.
        /// </summary>
        bool CheckLaneFreeForSwapping(Cell targetCell)
        {
            bool canSwapLane = true;

            if (targetCell != null)
            {
                Coordinates runnerCoordinates = RunnerManager.Instance.PositionToCoordinates(agent.cachedTransform.position);
                Cell currentCell = RunnerManager.Instance.GetCell(runnerCoordinates);

                AbstractCurveCellBehaviour currentCellCurve = currentCell != null ? currentCell.GetBehaviour<AbstractCurveCellBehaviour>() : null;
                AbstractCurveCellBehaviour targetCellCurve = targetCell != null ? targetCell.GetBehaviour<AbstractCurveCellBehaviour>() : null;

                canSwapLane = CheckCurves(currentCell, targetCell, currentCellCurve, targetCellCurve) && CheckPassability(targetCell) ;
            }
        
            return canSwapLane;
        }
        /// <summary>
        /// Refuses a target that has a BlockingCellBehaviour for which CheckIdentity holds for this
        /// controller, or that has any RequiresActionCellBehaviour.
        /// </summary>
        bool CheckPassability(Cell targetCell)
        {
            //Get the behaviors that stop non passable actions
            if (targetCell.GetBehaviour<BlockingCellBehaviour>() != null && AbstractCellBehaviour.CheckIdentity(this, targetCell.GetBehaviour<BlockingCellBehaviour>()))
            {
                return false;
            }

            if (targetCell.GetBehaviour<RequiresActionCellBehaviour>() != null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// A target without a curve always passes. A curved target passes only when the current
        /// cell also has a curve that CheckCurveEquality accepts, so a move from a flat cell onto a
        /// curve is refused.
        /// </summary>
        bool CheckCurves(Cell currentCell, Cell targetCell, AbstractCurveCellBehaviour currentCurveBehaviour, AbstractCurveCellBehaviour targetCurveBehaviour)
        {
            bool canSwapCurve = false;

            if (targetCurveBehaviour == null)
            {
                canSwapCurve = true;
            }
            else if (currentCurveBehaviour != null)
            {
                canSwapCurve = targetCurveBehaviour.CheckCurveEquality(currentCurveBehaviour);
            }

            return canSwapCurve;
        }

        /// <summary>
        /// With health 2 and damage 5, amount becomes 2, health reaches 0 and Death runs, which
        /// invokes OnHealthChanged with 0. Zero or negative amounts, or a vehicle already at 0
        /// health, change nothing.
        /// </summary>
        public void ApplyDamage(int amount)
        {
            // to avoid both negative damages and overheading, get the smallest value between damage and bumps left
            amount = Mathf.Min(amount, health);

            if (amount > 0)
            {
                agent.ApplyDamage(amount);
                health = Mathf.Clamp(health - amount, 0, Settings.Health);
                Debug.Log($"Received {amount} damage. Remaining: {health}");

                if (health <= 0)
                {
                    Death();
                }
                else
                {
                    OnHealthChanged.Invoke(health);
                }
            }
        }

        /// <summary>
        /// With a maximum of 3, health 2 and amount 5, amount becomes 1 and health becomes 3; at
        /// full health nothing happens and no event fires.
        /// </summary>
        public void AddHealth(int amount)
        {
            // to avoid overhealing, get the smallest value between the amount and the missing health
            amount = Mathf.Min(Settings.Health - Health, amount);

            if (amount > 0)
            {
                agent.AddHealth(amount);
                health = Mathf.Clamp(health + amount, 0, Settings.Health);
                OnHealthChanged.Invoke(health);
            }
        }

        /// <summary>
        /// Setting status to None stops FixedUpdate movement and the driving sound and makes
        /// CheckCurrentCell skip its depth check. Both adjacency bools are cleared before the crash
        /// animation.
        /// </summary>
        public virtual void Death(Action onComplete = null)
        {
            OnHealthChanged.Invoke(0);

            VehicleStatus = VehicleStatus.None;
            agent.SetAgentAdjacent(true, false);
            agent.SetAgentAdjacent(false, false);
            agent.Death(() => { onComplete?.Invoke(); });
        }


        #endregion

        #region pooling
        /// <summary>
        /// Clears references and status for reuse; health and the lane target are set again by
        /// Spawn.
        /// </summary>
        public void OnReturnedToPool()
        {
            if (boostTimer != null)
            {
                boostTimer.KillCoroutine();
            }
            this.agent = null;
            this.VehicleStatus = VehicleStatus.None;
            this.asset = null;
            this.lastCell = null;
            this.lastDashDirection = 0;
            this.vehicle = null;
            this.Settings = null;
        }
        #endregion
    }
}
