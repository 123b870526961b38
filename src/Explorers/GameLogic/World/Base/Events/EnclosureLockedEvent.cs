/*
 * Sent when an enclosure record's unlock state changes to locked.
 */
namespace Explorers.GameLogic.World.Base.Events
{
    public sealed class EnclosureLockedEvent : AbstractEnclosureEvent
    { }
}
