/*
 * Adds a LinkerWarning field to the base sliding panel; the empty menu path hides it from the
 * component menu.
 */
namespace OBTAVEL.Linker
{
    using UnityEngine;

    [AddComponentMenu("")]
    public class SlidingPanel : OBTAVEL.Localization.SlidingPanel
    {
        public LinkerWarning lm;
    }
}
