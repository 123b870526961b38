using System.Globalization;

namespace elbeRo.Extensions
{
	#region Class: IntExtension

	public static class IntExtension
	{
		/// <summary>
		/// The number with group separators in the given culture, for example 12500 gives "12,500"
		/// for "en-US" and "12.500" for "de-DE". An unknown culture name formats invariantly.
		/// </summary>
		public static string IntToStringCulture(int value, string cultureString)
		{
			CultureInfo culture;
			try
			{
				culture = CultureInfo.GetCultureInfo(cultureString ?? string.Empty);
			}
			catch (CultureNotFoundException)
			{
				culture = CultureInfo.InvariantCulture;
			}
			return value.ToString("N0", culture);
		}
	}

	#endregion
}
