/*
 * Adds a LinkerWarning field to the base settings panel; the empty menu path hides it from the
 * component menu.
 */
namespace OBTAVEL.Linker
{
    using UnityEngine;

    [AddComponentMenu("")]
    public class SettingsPanel : OBTAVEL.SettingsPanel
    {
        public LinkerWarning lm;
    }
}
