/*
 * Binds a dinosaur's record and its scene agent to one controller that both point back to, so
 * either side can reach the other. Interaction starts the dino-feed minigame with the controller
 * as target, and animation calls pass through to the agent. Dispose breaks the back-references.
 */
using System;
using Explorers.GameLogic.Minigames;
using Explorers.GameLogic.Minigames.StateMachine;
using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    public sealed class DinosaurController : IDisposable, IMinigameTarget
    {
        public DinosaurController(DinosaurRecord record, DinosaurAgent agent)
        {
            Record = record;
            Agent = agent;

            // Circular references for ease of use/flow
            record.Controller = this;
            agent.Controller = this;
        }

        public DinosaurRecord Record { get; private set; }
        public DinosaurAgent Agent { get; private set; }

        public bool IsInteractable
        {
            // Interactability lives on the agent; this property only forwards reads and writes to
            // it.
            get => Agent.AgentIsInteractable;
            set => Agent.AgentIsInteractable = value;
        }

        public MinigameRuntime CurrentMinigameRuntime { get; set; }

        public void TryInteraction(DinosaurAgent agent)
        {
            // Always starts the same dino-feed minigame, passing this controller as the target.
            MinigameRuntimeManager.StartMinigame(MinigameDatabase.DinoFeedMinigame, this);
        }

        /// <summary>
        /// Lets a controller be tested directly as a condition, so a null reference reads as false.
        /// </summary>
        public static implicit operator bool(DinosaurController controller)
        {
            return controller != null;
        }

        public static bool operator true(DinosaurController controller)
        {
            return controller != null;
        }

        public static bool operator false(DinosaurController controller)
        {
            return controller == null;
        }

        public void TriggerAnimation(string trigger, int index = -1)
        {
            Agent.TriggerAnimation(trigger, index);
        }

        public void PlayAnimation(string name, int index = -1)
        {
            Agent.PlayAnimation(name, index);
        }

        public void SetTrigger(string trigger)
        {
            // Unlike TriggerAnimation, this goes straight to the agent's runtime object and takes
            // no index.
            Agent.GameObjectRuntime.SetTrigger(trigger);
        }

        public void Dispose()
        {
            // Only the back-references are cleared; Record and Agent still point at their objects
            // after disposal.
            if (Record != null)
            {
                Record.Controller = null;
            }

            if (Agent != null)
            {
                Agent.Controller = null;
            }
        }
    }
}
