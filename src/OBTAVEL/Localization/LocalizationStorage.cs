using System.Collections.Generic;
using UnityEngine;
using static Languages;

namespace OBTAVEL.Localization
{
	/// <summary>
	/// Where LocalizationManager takes the strings and sounds of a language from.
	/// </summary>
	public abstract class LocalizationStorage
	{
		public abstract bool HasLanguage(Language language);

		public abstract Dictionary<string, string> LoadStrings(Language language);

		public abstract AudioClip LoadSound(Language language, string name);
	}
}
