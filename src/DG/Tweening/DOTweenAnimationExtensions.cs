/*
 * Adds a Type extension that is true when a type equals the given base type or derives from it, a
 * case IsSubclassOf alone reports as false.
 */
using System;
using UnityEngine;

namespace DG.Tweening
{   
    public static class DOTweenAnimationExtensions
    {
        // ===================================================================================
        // EXTENSIONS METHODS -------------------------------------------------------------

        public static bool IsSameOrSubclassOf(this Type t, Type tBase)
        {
            return t.IsSubclassOf(tBase) || t == tBase;
        }
    }
}
