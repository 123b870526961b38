/*
 * Concrete fact event with no members beyond the inherited record.
 */
namespace Explorers.GameLogic.Facts.Events
{
    public sealed class UnlockFactEvent : AbstractFactEvent
    { }
}
