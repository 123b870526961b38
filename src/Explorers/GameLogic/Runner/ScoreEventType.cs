/*
 * Score event kinds, numbered 0 to 6 in declaration order.
 */
namespace Explorers.GameLogic.Runner
{
    public enum ScoreEventType
    {
        Distance,
        CoinCollected,
        BluePrintCollected,
        GlowingFruitCollected,
        DinosaurUnlocked,
        MissionCompleted,
        Destructible
    }
}
