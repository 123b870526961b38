/*
 * Formats an int as a credits string for a culture name. When no name is passed, it uses the
 * Localizer's "CultureInfo" entry.
 */
namespace Explorers.Extensions {
    using elbeRo.Localization;

    public static class IntExtension {
        public static string ToCredits(this int credits, string cultureString = null) {
            cultureString = cultureString ?? Localizer.Get("CultureInfo", null);
            return elbeRo.Extensions.IntExtension.IntToStringCulture(credits, cultureString);
        }
    }
}
