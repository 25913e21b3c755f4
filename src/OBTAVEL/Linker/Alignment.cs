/*
 * Adds a LinkerWarning field to the base alignment; the empty menu path hides it from the
 * component menu.
 */
namespace OBTAVEL.Linker
{
    using UnityEngine;

    [AddComponentMenu("")]
    public class Alignment : OBTAVEL.Alignment
    {
        public LinkerWarning lm;
    }
}
