/*
 * Serializable record of where an asset lives in an asset bundle: bundle name, variant, asset GUID
 * and asset name, all as strings.
 */
using System;
using UnityEngine;

namespace AssetSystem
{
	#region Struct: AssetBundleData

	[Serializable]
	public struct AssetBundleData
	{
		#region Public Variables

		[SerializeField]
		public string assetBundleName;
		[SerializeField]
		public string assetGuid;
		[SerializeField]
		public string assetName;
		[SerializeField]
		public string assetBundleVariant;

		#endregion
	}

	#endregion
}
