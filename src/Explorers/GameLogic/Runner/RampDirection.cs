/*
 * Up is +1 and Down is -1, so the value can serve as a sign.
 */
namespace Explorers.GameLogic.Runner
{
    public enum RampDirection
    {
        Up   = 1,
        Down = -1
    }
}
