/*
 * Names where an asset is loaded from: Default, Resource, WWW or AssetBundle.
 */
using System;

namespace AssetSystem
{
	#region Enum: AssetType

	public enum AssetType
	{
		Default,
		Resource,
		WWW,
		AssetBundle
	}

	#endregion
}
