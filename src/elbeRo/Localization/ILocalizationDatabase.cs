namespace elbeRo.Localization
{
	/// <summary>
	/// A source of localized texts, looked up by id and language.
	/// </summary>
	public interface ILocalizationDatabase
	{
		string GetString(string id, string language);

		bool IsNullOrEmpty(string id, string language);

		string FindFirstId(System.Predicate<string> predicate);
	}
}
