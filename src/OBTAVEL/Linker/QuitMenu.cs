/*
 * Adds a LinkerWarning field to the base quit menu; the empty menu path hides it from the
 * component menu.
 */
namespace OBTAVEL.Linker
{
    using UnityEngine;

    [AddComponentMenu("")]
    public class QuitMenu : OBTAVEL.QuitMenu
    {
        public LinkerWarning lm;
    }
}
