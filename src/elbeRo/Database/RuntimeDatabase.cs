using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
    #region Class: RuntimeDatabase

    /// <summary>
    /// Saved list of records, each unique by its GUID.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RuntimeDatabase<RecordType> : IRuntimeDatabase<RecordType> where RecordType : ISerializedUnique
    {
        [SerializeField]
        [DataMember]
        private List<RecordType> records = new List<RecordType>();

        public RuntimeDatabase()
        {
        }

        /// <summary>
        /// Copies the list; the records themselves are shared.
        /// </summary>
        public RuntimeDatabase(RuntimeDatabase<RecordType> rhs)
        {
            records = new List<RecordType>(rhs.records);
        }

        #region Methods

        /// <summary>
        /// False for null and for a record whose GUID is already present.
        /// </summary>
        public bool Add(RecordType record)
        {
            if (record == null || GetByGUID(record.GUID) != null)
            {
                return false;
            }
            records.Add(record);
            return true;
        }

        /// <summary>
        /// False when the record is not in the database.
        /// </summary>
        public bool Remove(RecordType record)
        {
            return records.Remove(record);
        }

        public RecordType FindFirst(Predicate<RecordType> predicate)
        {
            return records.Find(predicate);
        }

        /// <summary>
        /// The record with this GUID, or null.
        /// </summary>
        public RecordType GetByGUID(string guid)
        {
            return records.Find(record => record.GUID == guid);
        }

        public bool TryGetByGUID(string guid, out RecordType record)
        {
            record = GetByGUID(guid);
            return record != null;
        }

        public IEnumerator<RecordType> GetEnumerator()
        {
            return records.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    #endregion
}
