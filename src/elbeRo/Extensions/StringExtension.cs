using System.Text.RegularExpressions;
using elbeRo.Localization;

namespace elbeRo.Extensions
{
	#region Class: StringExtension

	public static class StringExtension
	{
		/// <summary>
		/// Puts a space before each capital that follows a lower-case letter or digit: "BluePrints"
		/// gives "Blue Prints".
		/// </summary>
		public static string CamelCaseToSpaces(this string text)
		{
			return Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])", " ");
		}

		/// <summary>
		/// The localized text of this id, as <see cref="Localizer.Get"/>.
		/// </summary>
		public static string GetLocalized(this string locaId)
		{
			return Localizer.Get(locaId);
		}

		/// <summary>
		/// Removes a trailing "//" comment and the surrounding white space from an id:
		/// "menu.play // play button" gives "menu.play". Null stays null.
		/// </summary>
		public static string StripComments(this string text)
		{
			if (text == null)
			{
				return null;
			}
			int comment = text.IndexOf("//", System.StringComparison.Ordinal);
			return (comment >= 0 ? text.Substring(0, comment) : text).Trim();
		}

		/// <summary>
		/// Replaces every placeholder "{token}" in the text with the value.
		/// </summary>
		public static string Substitute(this string text, string token, string value)
		{
			return text.Replace("{" + token + "}", value);
		}
	}

	#endregion
}
