/*
 * Contract for a cache of assets addressed by IAsset wrappers. It can report whether an asset is
 * loading or cached, start an async load with a completion callback, unload, and try to fetch the
 * asset as T.
 */
using AssetSystem.Assets;
using AssetSystem.Components;
using elbeRo.Serialization;
using System;
using UnityEngine;

namespace AssetSystem
{
	#region Interface: IAssetCache

	public interface IAssetCache
	{
		#region Interface Methods

		bool IsAssetLoading(IAsset assetWrapper);
		bool IsAssetCached(IAsset assetWrapper);

		void LoadAssetAsync(IAsset assetWrapper, Action onCompleted);
		void UnloadAsset(IAsset assetWrapper);

		bool TryGetAsset<T>(IAsset assetWrapper, out T asset) where T : UnityEngine.Object;

		#endregion
	}

	#endregion
}
