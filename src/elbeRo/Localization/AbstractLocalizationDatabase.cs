/*
 * Base ScriptableObject for localization databases. It keeps serialized LocalizationOptions,
 * exposed read-only through Options, and declares the initialization, lookup and id-search members
 * that Localizer calls, leaving storage and behavior to subclasses.
 */
using UnityEngine;

namespace elbeRo.Localization
{
	public abstract class AbstractLocalizationDatabase : ScriptableObject, ILocalizationDatabase
	{
#pragma warning disable 649
		[SerializeField]
		private LocalizationOptions settings;

		public LocalizationOptions Options
		{
			get
			{
				return settings;
			}
		}

		public abstract bool IsInitialized { get; }

		public abstract void Initialize();

		public abstract string[] GetAllLanguages();

		public abstract string GetString(string id, string language);
        
        public abstract string GetPluralString(string id, string language);

		public abstract bool IsNullOrEmpty(string id, string language);

		public abstract string FindFirstId(System.Predicate<string> predicate);

		public abstract void FindAllIds(System.Collections.Generic.IList<string> result, System.Predicate<string> predicate);
	}
}
