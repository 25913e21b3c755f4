/*
 * Fills the Text component on the same object with the localized string keyed by the chosen alias.
 * While the component is enabled, it refreshes that text each time a language finishes loading.
 */
namespace OBTAVEL.Localization
{
    using UnityEngine;
    using UnityEngine.UI;
    using static Languages;

    /// <summary>
    /// For text localization. (Exclusively for text!)
    /// </summary>
    [RequireComponent(typeof(Text))]
    [AddComponentMenu("UI/OBTAVEL/Localized Text Enum Key")]
    public class LanguageText : MonoBehaviour
    {
        public AliasNames alias;

        /// <summary>
        /// Add Refresh to language delegate.
        /// </summary>
        private void OnEnable()
        {
            // Refreshing before subscribing shows the current language at once instead of waiting
            // for the next load event.
            Refresh();
            LocalizationManager.OnLanguageLoaded += Refresh;
        }

        /// <summary>
        /// Remove Refresh from language delegate.
        /// </summary>
        private void OnDisable()
        {
            LocalizationManager.OnLanguageLoaded -= Refresh;
        }

        /// <summary>
        /// Refresh text.
        /// </summary>
        public void Refresh(Language any_lang = Language.Default_English)
        {
            // The language argument is ignored; the lookup key is the enum member's name, so
            // renaming a member changes which string is fetched.
            GetComponent<Text>().text = LocalizationManager.GetString(alias.ToString());
        }

        public enum AliasNames
        {
            play_btn
        }
    }
}
