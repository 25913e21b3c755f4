/*
 * Creates GameObjects and components from code so that the static Build methods can assemble
 * scenes and prefabs. Go and Ui make a named object, optionally parented, and Ui also gives it a
 * RectTransform. Add attaches a component and hands it to an optional setup callback. Label,
 * Button and Collider combine these into common UI and physics pieces. Prefab parks a new object
 * under Engine.AssetHolder, and Set writes a field by reflection.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds scene objects in code, as the editor's scene files would hold them.
    /// </summary>
    public static class Kit
    {
        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            // Passing false keeps the local values rather than the world pose, so the
            // localPosition set next is measured from the parent; without a parent it is the world
            // position.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static GameObject Ui(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// The callback runs inside this call, before the component is returned, so a lambda that
        /// captures a loop variable sees its current value.
        /// </summary>
        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            var t = Ui(name, parent).Add<Text>();
            t.text = text;
            return t;
        }

        public static Button Button(string name, Transform parent, UnityAction onClick = null, string label = null)
        {
            // Add<Image> returns the Image, so .gameObject steps back to the same object for the
            // Button.
            var b = Ui(name, parent).Add<Image>().gameObject.Add<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            // The child is named after the button, e.g. "SettingsClose" gives
            // "SettingsCloseLabel".
            if (label != null) Label(name + "Label", b.transform, label);
            return b;
        }

        /// <summary>A collider of the given world size, centred on the object.</summary>
        public static BoxCollider Collider(GameObject go, float w = 1, float h = 1)
        {
            var c = go.Add<BoxCollider>();
            // Depth is fixed at 1; Collider(go, 2, 3) gives a 2 x 3 x 1 box in the object's local
            // units.
            c.size = new Vector3(w, h, 1);
            return c;
        }

        /// <summary>A prefab: kept under the inactive asset holder, so only its copies wake.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(Engine.AssetHolder().transform, false);
            return go;
        }

        public static Sprite Sprite(string name) => new Sprite { name = name };

        /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
        public static void Set(object target, string field, object value)
        {
            var type = target.GetType();
            System.Reflection.FieldInfo f = null;
            // Searches from the runtime type up through its base types, because GetField does not
            // return private fields declared on a base class. If no type declares the name, f
            // stays null and SetValue throws a NullReferenceException.
            for (; f == null && type != null; type = type.BaseType)
                f = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            f.SetValue(target, value);
        }
    }
}
