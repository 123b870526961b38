using System;
using UnityEngine;

namespace elbeRo.Localization
{
	[Serializable]
	public class LocalizationOptions
	{
        [SerializeField]
        private string defaultLanguage = default;

        [SerializeField]
        private string[] ignoredLanguages = default;

        /// <summary>
        /// Automatic is on unless it is turned off in the asset.
        /// </summary>
        [SerializeField]
        private bool automatic = true;

        public bool Automatic
        {
            get { return automatic; }
        }

        public string DefaultLanguage
        {
            get { return defaultLanguage; }
        }

        /// <summary>
        /// This is null when nothing was serialized. InitializeData, GetLocalizedString and
        /// ContainsLocalizedString check for null.
        /// </summary>
        public string[] IgnoredLanguages
        {
            get { return ignoredLanguages; }
        }
    }
}
