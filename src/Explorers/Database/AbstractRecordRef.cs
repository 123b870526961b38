using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;

namespace Explorers.Database
{
    /// <summary>
    /// Serializable reference to a save record. Only the record's GUID is saved; the record itself
    /// is looked up through FindRecord on first use after loading.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class AbstractRecordRef<T> where T : class, ISerializedUnique
    {
        [SerializeField]
        [DataMember]
        private string guid;

        [NonSerialized]
        [IgnoreDataMember]
        private T record;

        protected AbstractRecordRef()
        { }

        protected AbstractRecordRef(T record)
        {
            Record = record;
        }

        protected AbstractRecordRef(string guid)
        {
            this.guid = guid;
        }

        /// <summary>
        /// Null when no GUID is set or no record has it. Setting null clears the GUID.
        /// </summary>
        [IgnoreDataMember]
        public T Record
        {
            get
            {
                if (record == null && !string.IsNullOrEmpty(guid))
                {
                    record = FindRecord(guid);
                }
                return record;
            }
            set
            {
                record = value;
                guid = value != null ? value.GUID : null;
            }
        }

        /// <summary>
        /// Returns the record with this GUID, or null.
        /// </summary>
        protected abstract T FindRecord(string guid);
    }
}
