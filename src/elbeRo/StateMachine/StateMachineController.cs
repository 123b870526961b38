using elbeRo.StateMachine.Parameters;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A state machine asset: named states with actions and transitions, and named parameters. A
	/// copy made with Instantiate is what runs: <see cref="Run"/> enters the entry state,
	/// <see cref="Update"/> drives it every frame and <see cref="SetTrigger"/> takes transitions.
	/// Triggers set while the machine is busy calling its actions (for example from
	/// OnStateEnter) are queued and taken right after.
	/// </summary>
	public class StateMachineController : ScriptableObject
	{
		#region Fields

		/// <summary>
		/// The public bool IsFinished property per action type (null when the type has none).
		/// </summary>
		private static readonly Dictionary<Type, PropertyInfo> isFinishedProperties = new Dictionary<Type, PropertyInfo>();

		public string entryState;
		public List<State> states = new List<State>();
		public List<ParameterValue> parameters = new List<ParameterValue>();

		private State current;
		private bool busy;
		private Queue<string> pendingTriggers;

		#endregion

		#region Properties

		/// <summary>
		/// Raised when the machine ends: a transition without target was taken, or it was stopped.
		/// </summary>
		public event Action Finished;

		public IStateMachineRuntime Runtime { get; private set; }

		public bool IsRunning { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Binds every parameter of every action to this machine and enters the entry state.
		/// </summary>
		public void Run(IStateMachineRuntime runtime)
		{
			Runtime = runtime;
			IsRunning = true;
			pendingTriggers = new Queue<string>();

			foreach (State state in states)
			{
				foreach (SerializedAction action in state.actions)
				{
					Bind(action);
				}
			}

			Guarded(() => Enter(FindState(entryState)));
		}

		/// <summary>
		/// Updates the current state's actions, then takes its first transition without trigger if
		/// every action that has an IsFinished property has finished.
		/// </summary>
		public void Update()
		{
			if (!IsRunning || busy)
			{
				return;
			}

			Guarded(() =>
			{
				State state = current;
				foreach (SerializedAction action in state.actions)
				{
					if (current != state)
					{
						return;
					}
					action.OnStateUpdate();
				}

				if (current == state && state.actions.TrueForAll(IsFinished))
				{
					Transition transition = state.transitions.Find(t => string.IsNullOrEmpty(t.trigger));
					if (transition != null)
					{
						Take(transition);
					}
				}
			});
		}

		/// <summary>
		/// Takes the current state's transition with this trigger; ignored when it has none.
		/// </summary>
		public void SetTrigger(string trigger)
		{
			if (!IsRunning)
			{
				return;
			}

			if (busy)
			{
				pendingTriggers.Enqueue(trigger);
			}
			else
			{
				Guarded(() => Fire(trigger));
			}
		}

		/// <summary>
		/// Exits the current state and ends the machine.
		/// </summary>
		public void Stop()
		{
			if (IsRunning)
			{
				Guarded(() =>
				{
					Exit();
					End();
				});
			}
		}

		public void SetParameter(string name, object value)
		{
			ParameterValue parameter = parameters.Find(p => p.name == name);
			if (parameter == null)
			{
				parameter = new ParameterValue { name = name };
				parameters.Add(parameter);
			}

			parameter.Set(value);
		}

		internal T GetParameter<T>(string name)
		{
			ParameterValue parameter = parameters.Find(p => p.name == name);
			return parameter != null ? (T)parameter.Get(typeof(T)) : default(T);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Runs body with the machine marked busy, then takes the triggers queued meanwhile.
		/// </summary>
		private void Guarded(Action body)
		{
			if (busy)
			{
				body();
				return;
			}

			busy = true;
			try
			{
				body();
				while (IsRunning && pendingTriggers.Count > 0)
				{
					Fire(pendingTriggers.Dequeue());
				}
			}
			finally
			{
				busy = false;
			}
		}

		private void Fire(string trigger)
		{
			Transition transition = string.IsNullOrEmpty(trigger) ? null : current.transitions.Find(t => t.trigger == trigger);
			if (transition != null)
			{
				Take(transition);
			}
		}

		private void Take(Transition transition)
		{
			Exit();
			if (string.IsNullOrEmpty(transition.target))
			{
				End();
			}
			else
			{
				Enter(FindState(transition.target));
			}
		}

		private void Enter(State state)
		{
			if (state == null)
			{
				End();
				return;
			}

			current = state;
			foreach (SerializedAction action in state.actions)
			{
				if (current != state)
				{
					return;
				}
				action.OnStateEnter();
			}
		}

		private void Exit()
		{
			State state = current;
			current = null;
			if (state == null)
			{
				return;
			}

			foreach (SerializedAction action in state.actions)
			{
				action.OnStateExit();
			}
		}

		private void End()
		{
			current = null;
			IsRunning = false;
			if (Finished != null)
			{
				Finished();
			}
		}

		private State FindState(string stateName)
		{
			State state = states.Find(s => s.name == stateName);
			if (state == null)
			{
				Debug.LogError("State machine " + name + " has no state '" + stateName + "'; it ends.");
			}
			return state;
		}

		/// <summary>
		/// Points the action at this machine and binds every parameter field it declares (also in
		/// its base classes); an unset parameter field gets a new parameter, as Unity's serializer
		/// would have made one.
		/// </summary>
		private void Bind(SerializedAction action)
		{
			action.Controller = this;

			for (Type type = action.GetType(); type != typeof(SerializedAction); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(AbstractParameter).IsAssignableFrom(field.FieldType))
					{
						continue;
					}

					AbstractParameter parameter = (AbstractParameter)field.GetValue(action);
					if (parameter == null)
					{
						parameter = (AbstractParameter)Activator.CreateInstance(field.FieldType);
						field.SetValue(action, parameter);
					}

					parameter.controller = this;
				}
			}
		}

		private static bool IsFinished(SerializedAction action)
		{
			Type type = action.GetType();
			if (!isFinishedProperties.TryGetValue(type, out PropertyInfo property))
			{
				property = type.GetProperty("IsFinished", BindingFlags.Instance | BindingFlags.Public);
				if (property != null && property.PropertyType != typeof(bool))
				{
					property = null;
				}
				isFinishedProperties[type] = property;
			}

			return property == null || (bool)property.GetValue(action);
		}

		#endregion
	}
}
