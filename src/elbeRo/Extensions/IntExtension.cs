using System.Globalization;

namespace elbeRo.Extensions
{
	#region Class: IntExtension

	public static class IntExtension
	{
		/// <summary>
		/// The number with group separators in the given culture, for example 12500 gives "12,500"
		/// for "en-US" and "12.500" for "de-DE".
		/// </summary>
		public static string IntToStringCulture(int value, string cultureString)
		{
			return value.ToString("N0", CultureInfo.GetCultureInfo(cultureString));
		}
	}

	#endregion
}
