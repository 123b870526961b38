/*
 * Sent when an enclosure record's unlock state changes to unlocked.
 */
using elbeRo.EventSystems.Events;

namespace Explorers.GameLogic.World.Base.Events
{
    public sealed class EnclosureUnlockedEvent : AbstractEnclosureEvent
    { }
}
