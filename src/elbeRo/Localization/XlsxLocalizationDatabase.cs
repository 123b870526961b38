/*
 * Keeps localization rows serialized as ids with per-language values and answers lookups from a
 * dictionary built from them on first use. Initialize merges rows that share an id and records,
 * per id, the first non-empty default-language text as fallback. GetString and IsNullOrEmpty build
 * the cache lazily, while the id searches read the serialized rows directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace elbeRo.Localization
{
	public class XLSXLocalizationDatabase : AbstractLocalizationDatabase
	{
		[SerializeField, HideInInspector]
		private LocalizationData[] localizationData = default;

		[SerializeField]
		private Object localizationTable = default;

		private Dictionary<string, LocalizationContent> cachedLocalization = default;

		public override bool IsInitialized
		{
			get { return cachedLocalization != null; }
		}

		/// <summary>
		/// Rows with the same id merge into one entry, and a language appearing twice keeps the
		/// later text. Example with default English: id a with English "" and then English "Hi"
		/// ends with content English = "Hi" and defaultContent "Hi", because the empty first value
		/// is skipped for the fallback.
		/// </summary>
		public override void Initialize()
		{
			cachedLocalization = new Dictionary<string, LocalizationContent>();

			int length = localizationData.Length;
			for (int i = 0; i < length; i++)
			{
				var entry = localizationData[i];

                string locaID = entry.id;

                LocalizationContent currentCachedData;
                if (!cachedLocalization.TryGetValue(locaID, out currentCachedData))
                {
                    currentCachedData = new LocalizationContent();
                    currentCachedData.locaId = locaID;
                    currentCachedData.content = new Dictionary<string, string>(8);

                    cachedLocalization[locaID] = currentCachedData;
                }
                if(currentCachedData != null)
                {
                    int valuesLength = entry.values.Length;
                    for (int j = 0; j < valuesLength; j++)
                    {
                        var value = entry.values[j];
                        string key = value.language;

                        string text = value.value;
                        if (key.Equals(this.Options.DefaultLanguage) && string.IsNullOrEmpty(currentCachedData.defaultContent) && !string.IsNullOrEmpty(text))
                        {
                            currentCachedData.defaultContent = text;
                        }
                        currentCachedData.content[key] = text;
                    }
                }
            }
        }

		/// <summary>
		/// Distinct language names across all rows. The returned array follows HashSet order and is
		/// not sorted.
		/// </summary>
		public override string[] GetAllLanguages()
		{
			var result = new HashSet<string>();

			if (localizationData != null)
			{
				int length = localizationData.Length;
				for (int i = 0; i < length; i++)
				{
					var entry = localizationData[i];

					int valuesLength = entry.values.Length;
					for (int j = 0; j < valuesLength; j++)
					{
						var value = entry.values[j];

						result.Add(value.language);
					}
				}
			}
			return result.ToArray();
		}

        /// <summary>
        /// Plural lookups return the ordinary text.
        /// </summary>
        public override string GetPluralString(string id, string language)
        {
            return GetString(id, language);
        }

        /// <summary>
        /// Returns the text for the language when it is non-empty, otherwise the id's
        /// default-language text, which is string.Empty when there was none. Unknown ids give null.
        /// Example: an id with only English and defaultContent "Hi", asked for French, returns
        /// "Hi".
        /// </summary>
        public override string GetString(string id, string language)
		{
			if(!IsInitialized)
			{
				Initialize();
			}

			LocalizationContent cachedContent;
			if(cachedLocalization.TryGetValue(id, out cachedContent))
			{
				string resultText;
                if(cachedContent.content.TryGetValue(language, out resultText) && !string.IsNullOrEmpty(resultText))
                {
                    return resultText;
                }
                return cachedContent.defaultContent;
			}
			return null;
		}

		/// <summary>
		/// Checks only the requested language, with no default fallback: true for unknown ids,
		/// missing languages or empty text.
		/// </summary>
		public override bool IsNullOrEmpty(string id, string language)
		{
			if (!IsInitialized)
			{
				Initialize();
			}

			LocalizationContent content;
			if (cachedLocalization.TryGetValue(id, out content) && content.content.ContainsKey(language))
			{
				string resultText;
				if(content.content.TryGetValue(language, out resultText))
				{
					return string.IsNullOrEmpty(resultText);
				}
			}
			return true;
		}

		public override string FindFirstId(System.Predicate<string> predicate)
		{
			var length = localizationData.Length;
			for (int i = 0; i < length; i++)
			{
				var entry = localizationData[i];

				string locaId = entry.id;
				if (predicate(locaId))
				{
					return locaId;
				}
			}
			return null;
		}

		/// <summary>
		/// Appends in row order without clearing result, so an id present in several rows is added
		/// once per row.
		/// </summary>
		public override void FindAllIds(IList<string> result, System.Predicate<string> predicate)
		{
			var length = localizationData.Length;
			for (int i = 0; i < length; i++)
			{
				var entry = localizationData[i];

				string locaId = entry.id;
				if (predicate(locaId))
				{
					result.Add(locaId);
				}
			}
		}

		[System.Serializable]
		public class LocalizationData
		{
			[SerializeField]
			public string id;

			[SerializeField]
			public LanguageValue[] values;

			[System.Serializable]
			public class LanguageValue
			{
				[SerializeField]
				public string language;

				[SerializeField]
				public string value;
			}
		}

		/// <summary>
		/// Cached content for one id, keyed by language name.
		/// </summary>
		public class LocalizationContent
		{
			public string locaId = default;

			public Dictionary<string, string> content = default;

			public string defaultContent = string.Empty;
		}
	}
}
