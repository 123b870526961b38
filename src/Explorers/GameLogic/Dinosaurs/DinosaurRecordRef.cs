/*
 * A serializable reference to a DinosaurRecord that can be saved by guid and resolved back through
 * the local player's dinosaur database. Implicit conversions let code pass either a record or a
 * reference where the other is expected.
 */
using System;
using System.Runtime.Serialization;
using Explorers.Database;
using Explorers.GameLogic.Player;
using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    [Serializable]
    [DataContract]
    public sealed class DinosaurRecordRef : AbstractRecordRef<DinosaurRecord>
    {
        public DinosaurRecordRef()
        { }

        public DinosaurRecordRef(DinosaurRecord record)
            : base(record)
        { }

        public DinosaurRecordRef(string guid)
        : base(guid)
        { }

        protected override DinosaurRecord FindRecord(string guid)
        {
            // Lookup goes through LocalPlayer.Instance, so the local player and its record must
            // exist before the reference is resolved.
            return LocalPlayer.Instance.Record.Dinosaurs.GetByGUID(guid);
        }

        public static implicit operator DinosaurRecordRef(DinosaurRecord record)
        {
            return new DinosaurRecordRef(record);
        }

        public static implicit operator DinosaurRecord(DinosaurRecordRef reference)
        {
            // Converting a null reference throws a NullReferenceException, because it reads
            // Record.
            return reference.Record;
        }
    }
}
