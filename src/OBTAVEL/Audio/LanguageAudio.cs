/*
 * Passes sound lookups by name through to LocalizationManager.GetSound; the multilanguage flag is
 * ignored.
 */
namespace OBTAVEL.Audio
{
    using UnityEngine;

    /// <summary>
    /// For change audio accent between languages.
    /// </summary>
    [System.Obsolete("This logic move to LocalizationManager.")]
    public static class LanguageAudio
    {
        public static AudioClip GetSoundByName(string name, bool multilanguage = true)
        {
            return OBTAVEL.LocalizationManager.GetSound(name);
        }
    }
}
