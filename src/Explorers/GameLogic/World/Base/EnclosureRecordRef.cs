/*
 * Reference to an EnclosureRecord that can be built from the record itself or from a guid. A guid
 * is resolved by looking it up in the local player's enclosure database. The implicit conversions
 * let a record and a reference stand in for each other.
 */
using elbeRo.UI.Window;

using Explorers.Database;
using Explorers.GameLogic.Player;

using System;
using System.Runtime.Serialization;

namespace Explorers.GameLogic.World.Base
{
    [Serializable]
    [DataContract]
    public sealed class EnclosureRecordRef : AbstractRecordRef<EnclosureRecord>
    {
        public EnclosureRecordRef() : base()
        { }

        public EnclosureRecordRef(EnclosureRecord record) : base(record)
        { }

        public EnclosureRecordRef(string guid) : base(guid)
        { }

        /// <summary>
        /// Returns null when the guid is not among the local player's enclosures.
        /// </summary>
        protected override EnclosureRecord FindRecord(string guid)
        {
            EnclosureRecord record;
            if (LocalPlayer.Instance.Record.Enclosures.TryGetByGUID(guid, out record))
            {
                return record;
            }
            return null;
        }

        public static implicit operator EnclosureRecordRef(EnclosureRecord enclosure)
        {
            return new EnclosureRecordRef(enclosure);
        }

        /// <summary>
        /// The reference must not be null, since the conversion reads its Record directly.
        /// </summary>
        public static implicit operator EnclosureRecord(EnclosureRecordRef reference)
        {
            return reference.Record;
        }
    }
}
