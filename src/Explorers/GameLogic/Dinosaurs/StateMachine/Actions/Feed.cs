/*
 * State action that spends one glowing fruit of the local player on entry. On success it triggers
 * the Feed animation and writes true to result, otherwise it writes false.
 */
using elbeRo.GameObjectStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.Dinosaurs.StateMachine.Actions
{
    [UnityEngine.AddComponentMenu("Explorers/Dinosaurs/Dinosaurs: Feed")]
    public class Feed : AbstractDinosaurAction
    {
        [UnityEngine.SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
        private BoolParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The animation plays and result becomes true only when RemoveCredits reports success.
            if (LocalPlayer.Instance.RemoveCredits(Currency.GlowingFruits, 1))
            {
                Agent.TriggerAnimation("Feed");
                result.Value = true;
            }
            else
            {
                result.Value = false;
            }
        }
    }
}
