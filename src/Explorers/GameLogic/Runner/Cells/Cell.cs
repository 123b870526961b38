/*
 * Represents one grid cell at runtime and fans its lifecycle out to an ordered list of behaviours.
 * Each Fire method invokes the public event first, then calls the matching hook on every behaviour
 * in list order. Instantiate clones a template cell, gives the clone its own behaviour instances,
 * shifts it by an offset and appends it to a shared list. Cleanup ends by destroying the cell, and
 * destroying the cell destroys its behaviours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells
{
	[AddComponentMenu("Default Cell")]
	public class Cell : AbstractCell
	{
		[SerializeField, HideInInspector]
		private List<AbstractCellBehaviour> behaviours;
		/// <summary>
		/// This is the scene object tied to the cell, if any. It is set through Initialize or the
		/// Model setter and read by behaviours for animation and parenting.
		/// </summary>
		private GameObject model;

		/// <summary>
		/// Every event starts with an empty handler, so the Fire methods can invoke them without
		/// null checks.
		/// </summary>
		public event Action OnCellSpawned = () => {};
		public event Action<AbstractRunnerController> OnCellEnter = a => {};
		public event Action<AbstractRunnerController> OnCellStay = a => {};
		public event Action<AbstractRunnerController> OnCellExit = a => {};
		public event Action OnCellCleanup = () => {};
		public event Action<Coordinates> OnCellSnapBack = a => {};

		public GameObject Model
		{
			get { return model; }
			set { model = value; }
		}

		public List<AbstractCellBehaviour> Behaviours
		{
			get { return behaviours; }
		}

		protected override void OnEnable()
		{
			// A cell created in code has no serialized list, so one is created here before any
			// behaviour lookup or Fire call uses it.
			if (behaviours == null)
			{
				behaviours = new List<AbstractCellBehaviour>();
			}
		}

		private void OnDestroy()
		{
			DestroyAllBehaviours();
		}

		private void DestroyAllBehaviours()
		{
			// Walks the list backwards and destroys each behaviour object. The list entries
			// themselves are left in place.
			int i = behaviours.Count;
			while (--i >= 0)
			{
				var behaviour = behaviours[i];
				Destroy(behaviour);
			}
		}

		public override string ToString()
		{
			return "Cell " + Coordinates.ToString();
		}

		/// <summary>
		/// The clone copies this cell's list. Each entry is then replaced with a behaviour
		/// instantiated for the clone, so clones do not share behaviour state with the template or
		/// with each other.
		/// </summary>
		public override void Instantiate(IList<Cell> allCells, Coordinates offset)
		{
			Cell cell = Instantiate(this);
			List<AbstractCellBehaviour> localBehaviours = new List<AbstractCellBehaviour>();
			for (int i = 0; i < this.behaviours.Count; i++)
			{
				if (cell != null && this.behaviours[i] != null)
				{
					cell.behaviours[i] = this.behaviours[i].InstantiateBehaviour(cell);
				}
				else
				{
					Debug.LogError(" Cell or Behaviour null: " + cell + " / " + behaviours[i]);
				}
			}

			// Runtime clones are hidden and kept out of saving. The offset moves the clone, for
			// example from template z 2 with offset z 10 to z 12.
			cell.hideFlags = HideFlags.HideAndDontSave;
			cell.Coordinates += offset;
			allCells.Add(cell);
		}

		/// <summary>
		/// This sets up a cell created with CreateInstance, for example the model-only cell that
		/// CellPrefab adds.
		/// </summary>
		public void Initialize(Coordinates coordinates, GameObject model = null)
		{
			this.coordinates = coordinates;
			this.model = model;
		}

		#region Get Stuff

		/// <summary>
		/// Returns how far a z position is through its cell, counted from the cell's back edge half
		/// a cell before its centre. With CellSize.z 2, z 4.5 gives (5.5 % 2) / 2 = 0.75.
		/// Non-negative positions give results in [0, 1).
		/// </summary>
		public static float GetCellProgress(Vector3 position)
		{
			return ((position.z + GameSettings.CellSize.z / 2) % GameSettings.CellSize.z) / GameSettings.CellSize.z;
		}

		/// <summary>
		/// Returns the first behaviour in list order that is a T or derives from T. Destroyed or
		/// null entries are skipped by Unity's bool check. Returns null if none match.
		/// </summary>
		public T GetBehaviour<T>() where T : AbstractCellBehaviour
		{
			for (int count = behaviours.Count, j = 0; j < count; j++)
			{
				AbstractCellBehaviour behaviour = behaviours[j];

				if (behaviour && typeof(T).IsAssignableFrom(behaviour.GetType()))
				{
					return behaviour as T;
				}
			}
			return null;
		}

		public AbstractCellBehaviour GetBehaviour(Type type)
		{
			for (int count = behaviours.Count, j = 0; j < count; j++)
			{
				AbstractCellBehaviour behaviour = behaviours[j];
				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
				{
					return behaviour;
				}
			}
			return null;
		}

		/// <summary>
		/// Matching behaviours are appended to results, so the caller clears the list beforehand if
		/// only this cell's matches are wanted.
		/// </summary>
		public void GetBehaviours<T>(IList<T> results) where T : AbstractCellBehaviour
		{
			for (int count = behaviours.Count, j = 0; j < count; j++)
			{
				AbstractCellBehaviour behaviour = behaviours[j];
				if (behaviour && behaviour is T)
				{
					results.Add(behaviour as T);
				}
			}
		}

		public void GetBehaviours(IList<AbstractCellBehaviour> results, Type type)
		{
			for (int count = behaviours.Count, j = 0; j < count; j++)
			{
				AbstractCellBehaviour behaviour = behaviours[j];
				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
				{
					results.Add(behaviour);
				}
			}
		}

		/// <summary>
		/// Returns a fresh array, so the caller may change it without touching the cell's list.
		/// </summary>
		public AbstractCellBehaviour[] GetBehaviours()
		{
			return behaviours.ToArray();
		}

		public int GetBehaviourCount()
		{
			return behaviours.Count;
		}

		#endregion Get Stuff

		#region Events

		public delegate void BehaviourDelegate(AbstractCellBehaviour behaviour);

		private void ForEach(BehaviourDelegate callback)
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				callback(behaviours[i]);
			}
		}

		/// <summary>
		/// In this and the other Fire methods, outside subscribers hear the event before any
		/// behaviour does.
		/// </summary>
		public void FireOnCellSpawned()
		{
			OnCellSpawned();
			ForEach((b) => b.OnCellSpawned());
		}

		public void FireOnCellEnter(AbstractRunnerController controller)
		{
			OnCellEnter(controller);
			ForEach((b) => b.OnCellEnter(controller));
		}

		public void FireOnCellStay(AbstractRunnerController controller)
		{
			OnCellStay(controller);
			ForEach((b) => b.OnCellStay(controller));
		}

		public void FireOnCellExit(AbstractRunnerController controller)
		{
			OnCellExit(controller);
			ForEach((b) => b.OnCellExit(controller));
		}

		public void FireOnCellCleanup()
		{
			OnCellCleanup();
			ForEach((b) => b.OnCellCleanup());
			// The cell destroys itself last, after every behaviour has cleaned up, and OnDestroy
			// then destroys the behaviours too. The cell is not used after this call.
			Destroy(this);
		}

		public void FireOnCellSnapBack(Coordinates gridOffset)
		{
			OnCellSnapBack(gridOffset);
			ForEach((b) => b.OnCellSnapBack(gridOffset));
		}

		#endregion Events

		#region Curves

		/// <summary>
		/// Builds a two-key curve with start at time 0 and end at time 1. Time is cell progress and
		/// the value is height in cell units.
		/// </summary>
		public static AnimationCurve CreateCurve(float start, float end)
		{
			AnimationCurve curve = new AnimationCurve();
			curve.AddKey(0, start);
			curve.AddKey(1, end);
			return curve;
		}

		/// <summary>
		/// The path comes from the first curve behaviour on the cell. A cell without one gets a
		/// flat path at height 0.
		/// </summary>
		public AnimationCurve GetPath()
		{
			AbstractCurveCellBehaviour findPathBehavior = GetBehaviour<AbstractCurveCellBehaviour>();
			AnimationCurve path = null;
			if (findPathBehavior)
			{
				path = findPathBehavior.GetPath();
			}
			else
			{
				path = CreateCurve(0, 0);
			}
			return path;
		}

		private void DrawDebugPath(AnimationCurve curve)
		{
			Vector3 startPoint = Coordinates.ToVector3() - new Vector3(0, 0, GameSettings.CellSize.z / 2);
			for (int i = 0; i < 100; i++)
			{
				float progress = i / 100f;
				Vector3 start = startPoint + new Vector3(0.0f, curve.Evaluate(progress) * GameSettings.CellSize.y,
					GameSettings.CellSize.z * progress);
				Vector3 end = startPoint + new Vector3(0.0f, curve.Evaluate((i + 1) / 100.0f) * GameSettings.CellSize.y,
					GameSettings.CellSize.z * ((i + 1) / 100.0f));
				Debug.DrawLine(start, end, Color.blue, 100.0f);
			}
		}

		#endregion Curves
	}
}
