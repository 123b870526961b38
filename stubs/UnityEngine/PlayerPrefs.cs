// Stand-in for the Unity engine: PlayerPrefs, kept in the JSON file playerprefs.json in the
// folder named by the environment variable EXPLORERS_DATA_DIR (default: .playerprefs in the
// current directory). The file is read on first use and written on every change, so a host
// that is killed keeps what was set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Values are int, float or string; null until the file has been read.</summary>
		private static Dictionary<string, object> values;

		private static string FilePath
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("EXPLORERS_DATA_DIR");
				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(Directory.GetCurrentDirectory(), ".playerprefs");
				}
				return Path.Combine(folder, "playerprefs.json");
			}
		}

		private static Dictionary<string, object> Values => values ??= Read();

		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Writes the file (to a temporary file first, so a killed host never leaves half of it).</summary>
		public static void Save()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					writer.WriteStartObject();
					foreach (KeyValuePair<string, object> entry in Values)
					{
						writer.WriteStartObject(entry.Key);
						switch (entry.Value)
						{
							case int i: writer.WriteNumber("int", i); break;
							case float f: writer.WriteNumber("float", f); break;
							default: writer.WriteString("string", (string)entry.Value); break;
						}
						writer.WriteEndObject();
					}
					writer.WriteEndObject();
				}
				File.WriteAllBytes(path + ".tmp", stream.ToArray());
			}
			File.Move(path + ".tmp", path, true);
		}

		/// <summary>Forgets the values held in memory; the next access reads the file again.</summary>
		internal static void StandInReload() => values = null;

		private static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		/// <summary>The file holds one object per key: {"key": {"int": 1}}, {"float": 0.5} or {"string": "..."}.</summary>
		private static Dictionary<string, object> Read()
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
			{
				return result;
			}
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FilePath)))
			{
				foreach (JsonProperty entry in document.RootElement.EnumerateObject())
				{
					foreach (JsonProperty typed in entry.Value.EnumerateObject())
					{
						result[entry.Name] = typed.Name switch
						{
							"int" => typed.Value.GetInt32(),
							"float" => typed.Value.GetSingle(),
							_ => typed.Value.GetString()
						};
					}
				}
			}
			return result;
		}
	}
}
