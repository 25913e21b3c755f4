using OBTAVEL;

/// <summary>
/// The current language of the game. Setting one loads its strings through LocalizationManager.
/// </summary>
public static class Languages
{
	public enum Language
	{
		Default_English,
		English,
		RU,
		Spanish,
		spa_spain,
		Portuguese,
		Brazilian,
		tr
	}

	/// <summary> Languages that have a strings file, set by LocalizationManager.Initialize. </summary>
	public static Language[] available_languages = new Language[0];

	static Language current = Language.Default_English;

	public static int languageID
	{
		get { return (int)current; }
	}

	public static Language GetLanguage()
	{
		return current;
	}

	public static void SetLanguage(Language language)
	{
		current = language;
		LocalizationManager.Load(language);
	}
}
