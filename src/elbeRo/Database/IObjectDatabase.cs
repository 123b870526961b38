/*
 * Database of IIdAsset objects of one ObjectType, with Initialize, Shutdown and an IsInitialized
 * flag. Lookup by id goes through TryGetAsset, indexed access through GetAssetCount and
 * GetAssetAt. Predicate searches return either a list or the first match.
 */
using System;
using System.Collections.Generic;

namespace elbeRo.Database
{
    #region Interface: IObjectDatabase

    public interface IObjectDatabase
    {
        Type ObjectType { get; }

        Boolean IsInitialized { get; }

        Boolean TryGetAsset(String id, out IIdAsset asset);

        Int32 GetAssetCount();

        IIdAsset GetAssetAt(Int32 index);

        List<IIdAsset> FindAll(Predicate<IIdAsset> predicate);

        IIdAsset FindFirst(Predicate<IIdAsset> predicate);

        void Initialize();

        void Shutdown();
    }

    #endregion
}
