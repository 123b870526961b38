using Explorers.GameLogic.Facts;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Dialogs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs.StateMachine.Actions
{
    /// <summary>
    /// After a successful feed, unlocks a random fact about the dinosaur's type and shows it in the
    /// <see cref="DinoFactDialog" />, holding the state until the dialog is closed. Nothing happens
    /// when the feed failed.
    /// </summary>
    [AddComponentMenu("Explorers/Dinosaurs/Dinosaurs: Show Random Fact")]
    public sealed class ShowRandomFact : AbstractDinosaurAction, IBlockingAction
    {
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
        private BoolParameter fed;

        public bool IsFinished
        {
            get { return !DinoFactDialog.Instance.gameObject.activeSelf; }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            DinosaurType type = Agent.Settings.Type;
            FactSettings fact = fed.Value ? FactDatabase.GetRandomFact(f => (f.Type & type) != 0) : null;
            if (fact)
            {
                LocalPlayer.Instance.UnlockFacts(fact);
                DinoFactDialog.Instance.Show(LocalPlayer.Instance.Record.Facts.LoadOrCreate(fact).GetLocalizedDescription());
            }
        }
    }
}
