/*
 * Serializable, obsolete holder of a localization id. Its LocalizedString property resolves the id
 * through Localizer.Get in the current language and throws when no Localizer asset loads.
 */
using System;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;

namespace elbeRo.Localization
{
	[Obsolete("Use LocalizedString instead")]
	[Serializable]
	public class LocalizationSelector
	{
		[SerializeField]
		[VerifyLocalizationAvailable]
		private string locaID = string.Empty;

		[SerializeField]
		private string filter = string.Empty;

		public LocalizationSelector(string filter = null)
		{
			this.filter = filter;
		}

		public string LocaID
		{
			get { return locaID; }
		}

		public string LocalizedString
		{
			get { return Localizer.Get(LocaID); }
		}
    }
}
