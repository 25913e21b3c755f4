/*
 * Static helpers for Resources: one loads a single asset by path as T, returning null if it is
 * missing or of another type; the other appends all T assets under a path to the caller's list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DordeTia
{
    public class CK_LoadData : MonoBehaviour
    {
        public static T f_LoadData<T>(string path) where T : Object
        {
            var data = Resources.Load(path);
            return data as T;
        }

        /// <summary>
        /// Adds to the list without clearing it first, so calling it twice duplicates the entries.
        /// </summary>
        public static void f_LoadData<T>(List<T> ml_List, string path) where T : Object
        {
            var l_Item = Resources.LoadAll<T>(path);
            for (int i = 0; i < l_Item.Length; i++)
            {
                ml_List.Add(l_Item[i]);
            }
        }
    }
}
