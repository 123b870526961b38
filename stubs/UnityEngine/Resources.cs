// Stand-in for the Unity engine: Resources, the game's assets read from
// <app folder>/Resources/<path>.json (see AssetReader); one instance per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The asset at the path (without extension), or null if there is none.</summary>
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object asset) && asset)
			{
				return asset;
			}
			string file = Path.Combine(Folder, path + ".json");
			return File.Exists(file) ? AssetReader.Read(path, File.ReadAllText(file), loaded => cache[path] = loaded) : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>The asset if it is of the type (for a prefab: its component of the type), else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			return AssetReader.Adapt(Load(path), systemTypeInstance);
		}

		/// <summary>Every asset of the type in the folder and its subfolders, by path.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var found = new List<T>();
			string folder = Path.Combine(Folder, path);
			if (Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					string assetPath = Path.ChangeExtension(Path.GetRelativePath(Folder, file), null).Replace('\\', '/');
					if (Load(assetPath, typeof(T)) is T asset)
					{
						found.Add(asset);
					}
				}
			}
			return found.ToArray();
		}

		internal static void Clear()
		{
			// Assets of the old run count as destroyed, so nothing keeps using a stale copy.
			foreach (Object asset in cache.Values)
			{
				if ((object)asset != null)
				{
					asset.destroyed = true;
				}
			}
			cache.Clear();
		}
	}
}
