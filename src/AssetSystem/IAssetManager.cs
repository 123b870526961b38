/*
 * Loads an IAsset asynchronously with a completion callback, or unloads it; a subset of the
 * cache's methods.
 */
using System;

namespace AssetSystem
{
    #region Interface: IAssetManager

    public interface IAssetManager
    {
        #region Interface Methods

        void LoadAssetAsync(AssetSystem.Assets.IAsset assetWrapper, Action onCompleted);
        void UnloadAsset(AssetSystem.Assets.IAsset assetWrapper);

        #endregion
    }

    #endregion
}
