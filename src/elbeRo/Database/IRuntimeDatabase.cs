/*
 * Enumerable store of records implementing ISerializedUnique; its only write method, Add, returns
 * a Boolean for each record.
 */
using elbeRo.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;

namespace elbeRo.Database
{
    #region Interface: IRuntimeDatabase

    public interface IRuntimeDatabase<RecordType> : IEnumerable, IEnumerable<RecordType> where RecordType : ISerializedUnique
    {
        #region Interface Methods

        Boolean Add(RecordType record);

        #endregion
    }

    #endregion
}
