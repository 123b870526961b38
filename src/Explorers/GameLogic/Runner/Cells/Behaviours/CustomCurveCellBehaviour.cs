/*
 * A concrete curve behaviour that uses the base class's serialized curve and exit offset
 * unchanged.
 */
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    [AddComponentMenu("Custom Curve")]
    public class CustomCurveCellBehaviour : AbstractCurveCellBehaviour
    {
    }
}
