/*
 * Serves localized text through static members backed by one Localizer asset loaded lazily from
 * Resources, which wraps an AbstractLocalizationDatabase. The first access to Instance loads the
 * asset, initializes the database, collects its languages and picks the current language from the
 * options or the system language. Lookups strip the id with StripComments, swap ignored languages
 * for the default one and fall back to the id itself when no text exists. Setting CurrentLanguage
 * broadcasts OnLocalize under the MenuManager in play mode and then raises OnLanguageChangedEvent.
 */
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.Window;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace elbeRo.Localization
{
	[ExecuteInEditMode]
	public class Localizer : ScriptableObject, ISingleton
	{
		private static string fileName = "Localizer";
		private static Localizer instance = null;

		[SerializeField]
		private AbstractLocalizationDatabase localizationAsset = null;
		private string currentLanguage = null;
		private string[] languages = new string[0];

		public static event Action OnLanguageChangedEvent = null;

		/// <summary>
		/// instance is assigned before Initialize runs, so Initialize's own reads of Instance
		/// return it without loading again. When the Resources load fails, null is returned and the
		/// load is retried on the next access.
		/// </summary>
		private static Localizer Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load(fileName, typeof(Localizer)) as Localizer;
					if (instance != null)
					{
						Initialize();
					}
				}
				return instance;
			}
		}

		public static ILocalizationDatabase Asset
		{
			get { return Instance.localizationAsset; }
		}

		public static bool SuppressWarnings { get; set; }

		public static bool Automatic
		{
			get
			{
				return Instance.localizationAsset
					? Instance.localizationAsset.Options.Automatic
					: false;
			}
		}

		public static string CurrentLanguage
		{
			get { return Instance.currentLanguage; }
			// The value is not checked against Languages. An unknown name just makes lookups
			// return ids or default-language text, depending on the database.
			set
			{
				Instance.currentLanguage = value;
				Instance.PerformLocalization();
				if(OnLanguageChangedEvent != null)
				{
					OnLanguageChangedEvent();					
				}
			}
		}

		public static string[] Languages
		{
			get { return Instance.languages; }
		}

		public Localizer()
		{
		}

		/// <summary>
		/// Get and GetString behave the same. Every static lookup here throws
		/// NullReferenceException when no Localizer asset can be loaded.
		/// </summary>
		public static string Get(string locaId, string language = null)
		{
            if (Instance)
            {
                return Instance.GetLocalizedString(locaId, language);
            }
            else
            {
                throw new NullReferenceException();
            }
        }

        public static string GetString(string locaId, string language = null)
        {
            if (Instance)
            {
                return Instance.GetLocalizedString(locaId, language);
            }
            else
            {
                throw new NullReferenceException();
            }
        }

        public static string GetPluralString(string locaId, string language = null)
        {
            if (Instance)
            {
                return Instance.GetLocalizedString(locaId, language, true);
            }
            else
            {
                throw new NullReferenceException();
            }
        }

        /// <summary>
        /// filter is a regular expression matched case-insensitively against every id. For example,
        /// "^tip_" picks one of the ids starting with tip_; null comes back when nothing matches.
        /// </summary>
        public static string GetRandomLocaID(string filter)
		{
			if (Instance)
			{
				using (var result = new CachedList<string>())
				{
					Instance.localizationAsset.FindAllIds(
						result: result,
						predicate: id => Regex.IsMatch(id, filter, RegexOptions.IgnoreCase)
						);

					if (result.Count > 0)
					{
						return result.RandomElement();
					}
				}

				return null;
			}
			throw new NullReferenceException();
		}

		public static bool ContainsKey(string locaId)
		{
            if (Instance)
            {
                return Instance.ContainsKeyInternal(locaId);
            }
            else
            {
                throw new NullReferenceException();
            }
        }

		/// <summary>
		/// Checks that the id exists, whatever the language: true when the database reports an id
		/// equal to the stripped one.
		/// </summary>
		private bool ContainsKeyInternal(string locaId)
		{
			string strippedId = locaId.StripComments();
			return !string.IsNullOrEmpty(
				Asset.FindFirstId(id => id.Equals(strippedId))
				);
		}

		/// <summary>
		/// Example: currentLanguage "German" is listed in IgnoredLanguages and DefaultLanguage is
		/// "English", so the lookup uses English. If the database returns null or empty, a warning
		/// is logged unless suppressed, and the stripped id is returned, so missing entries show as
		/// their ids. When no target language resolves, the database is not asked and the stripped
		/// id comes back without a warning.
		/// </summary>
		public string GetLocalizedString(string locaId, string language = null, bool plural = false)
		{
			string strippedId = locaId.StripComments();
			string result = strippedId;

			// An id that is null or empty after stripping returns empty without a warning.
			if (string.IsNullOrEmpty(strippedId))
			{
				return string.Empty;
			}

			string targetLanguage = string.IsNullOrEmpty(language)
				? currentLanguage
				: language;

			if (localizationAsset.Options.IgnoredLanguages != null && localizationAsset.Options.IgnoredLanguages.Contains(targetLanguage))
			{
				targetLanguage = localizationAsset.Options.DefaultLanguage;
			}

			if (!string.IsNullOrEmpty(targetLanguage))
			{
				result = plural
					? localizationAsset.GetPluralString(strippedId, targetLanguage)
					: Asset.GetString(strippedId, targetLanguage);
			}

			if (!SuppressWarnings && string.IsNullOrEmpty(result))
			{
				Debug.LogWarning("Missing LocaId: " + strippedId);
			}

			return string.IsNullOrEmpty(result)
				? strippedId
				: result;
		}

		/// <summary>
		/// Unlike GetLocalizedString, this asks the database whether text exists for that exact
		/// language, so database fallbacks do not count. Returns false when there is no asset or no
		/// resolved language.
		/// </summary>
		public static bool ContainsLocalizedString(string locaId, string language = null)
		{
			if (!Instance.localizationAsset)
			{
				return false;
			}

			string targetLanguage = string.IsNullOrEmpty(language)
				? CurrentLanguage
				: language;

			if (Instance.localizationAsset.Options.IgnoredLanguages != null && Instance.localizationAsset.Options.IgnoredLanguages.Contains(targetLanguage))
			{
				targetLanguage = Instance.localizationAsset.Options.DefaultLanguage;
			}

			if (!string.IsNullOrEmpty(targetLanguage))
			{
				return !Asset.IsNullOrEmpty(locaId.StripComments(), targetLanguage);
			}

			return false;
		}

		public static bool ContainsLocaID(string locaId)
		{
			return Instance.ContainsKeyInternal(locaId);
		}

		private static void Initialize()
		{
			Instance.InitializeData();
			Instance.PerformLocalization();
		}

		/// <summary>
		/// In automatic mode the system language is used by its SystemLanguage enum name, such as
		/// English, so database language keys must use those names to match. With no asset,
		/// currentLanguage stays null and every lookup returns its id.
		/// </summary>
		private void InitializeData()
		{
			if (ParseLocalizationAsset(this))
			{
				if (localizationAsset.Options.Automatic == true)
				{
					string sys = Application.systemLanguage.ToString();
					if(localizationAsset.Options.IgnoredLanguages != null && localizationAsset.Options.IgnoredLanguages.Contains(sys))
					{
						currentLanguage = localizationAsset.Options.DefaultLanguage;
					}
					else
					{
						currentLanguage = sys;
					}
				}
				else
				{
					currentLanguage = localizationAsset.Options.DefaultLanguage;
				}
			}
		}

		/// <summary>
		/// Languages is reset to empty first, so a missing asset leaves an empty list rather than
		/// the previous one.
		/// </summary>
		public static bool ParseLocalizationAsset(Localizer localizer)
		{
			localizer.languages = new string[0];

			if (!localizer.localizationAsset)
			{
				Debug.LogWarning("Localizer.ParseLocalizationAsset: loca asset not set!", localizer);
				return false;
			}

			localizer.localizationAsset.Initialize();

			localizer.languages = localizer.localizationAsset.GetAllLanguages();

			return true;
		}

		/// <summary>
		/// Runs only in play mode when a MenuManager exists; every object under it that implements
		/// OnLocalize receives the call.
		/// </summary>
		private void PerformLocalization()
		{
			if (Application.isPlaying && MenuManager.Instance)
			{
				MenuManager.Instance.gameObject.BroadcastMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
