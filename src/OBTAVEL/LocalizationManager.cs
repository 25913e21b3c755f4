using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OBTAVEL.Localization;
using static Languages;

namespace OBTAVEL
{
	/// <summary>
	/// Strings and sounds of the current language, read from a LocalizationStorage.
	/// </summary>
	public static class LocalizationManager
	{
		public static event Action<Language> OnLanguageLoaded;

		static LocalizationStorage storage;
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		public static void Initialize(LocalizationStorage localization_storage, Language language)
		{
			storage = localization_storage;
			available_languages = Enum.GetValues(typeof(Language)).Cast<Language>().Where(storage.HasLanguage).ToArray();
			SetLanguage(language);
		}

		internal static void Load(Language language)
		{
			strings = storage.LoadStrings(language);
			if (OnLanguageLoaded != null)
				OnLanguageLoaded(language);
		}

		/// <summary> The string of the key in the current language, or the key itself when missing. </summary>
		public static string GetString(string key)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : key;
		}

		/// <summary> The clip of that name for the current language, or null when there is none. </summary>
		public static AudioClip GetSound(string name)
		{
			return storage.LoadSound(GetLanguage(), name);
		}
	}
}
