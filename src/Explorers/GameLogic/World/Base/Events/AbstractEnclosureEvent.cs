/*
 * Base for pooled events about one enclosure; returning an event to the pool clears its record
 * reference.
 */
using Explorers.GameLogic.World.Base;

using elbeRo.EventSystems.Events;

namespace Explorers.GameLogic.World.Base.Events
{
    public abstract class AbstractEnclosureEvent : GameEvent
    {
        public EnclosureRecord Record { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Record = null;
        }
    }
}
