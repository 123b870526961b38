/*
 * Pooled game event that carries the FactRecord it is about. The record is cleared when the event
 * goes back to the pool, so a reused event does not keep the old record.
 */
using Explorers.GameLogic.Facts.Records;
using elbeRo.EventSystems.Events;

namespace Explorers.GameLogic.Facts.Events
{
    public abstract class AbstractFactEvent : GameEvent
    {
        public FactRecord Record
        {
            get;
            set;
        }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            Record = null;
        }
    }
}
