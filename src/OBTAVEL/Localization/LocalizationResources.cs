/*
 * Loads a language's strings from one text resource of key=value lines, and its sounds from a
 * per-language folder, falling back to the shared sounds folder when that language has no clip of
 * the name.
 */
using System.Collections.Generic;
using UnityEngine;
using static Languages;

namespace OBTAVEL.Localization
{
	/// <summary>
	/// Strings from Resources/Localization/&lt;Language&gt; ("key=value" lines); sounds from
	/// Resources/Sounds/&lt;Language&gt;/&lt;name&gt;, else Resources/Sounds/&lt;name&gt;.
	/// </summary>
	public class LocalizationResources : LocalizationStorage
	{
		const string strings_folder = "Localization/";
		const string sounds_folder = "Sounds/";

		public override bool HasLanguage(Language language)
		{
			return Resources.Load<TextAsset>(strings_folder + language) != null;
		}

		public override Dictionary<string, string> LoadStrings(Language language)
		{
			var strings = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>(strings_folder + language);
			if (asset != null)
			{
				// Splitting on newline leaves the carriage return of Windows line ends, which the
				// Trim calls below remove.
				foreach (string line in asset.text.Split('\n'))
				{
					// Lines with no '=' or starting with '=' are skipped; only the first '='
					// splits, so "a=b=c" gives key "a" and value "b=c", and a repeated key keeps
					// its last value.
					int separator = line.IndexOf('=');
					if (separator > 0)
						strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
				}
			}
			return strings;
		}

		public override AudioClip LoadSound(Language language, string name)
		{
			AudioClip clip = Resources.Load<AudioClip>(sounds_folder + language + "/" + name);
			if (clip == null)
				clip = Resources.Load<AudioClip>(sounds_folder + name);
			return clip;
		}
	}
}
