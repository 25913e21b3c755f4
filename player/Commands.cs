/*
 * Carries out the player's typed command lines. Run splits a line into words and either prints
 * Show's listing, sends input to an object, or hands waits, key presses and quit to Engine. Find
 * resolves a name, or NAME#k, against Active's depth-first walk of the active hierarchy. Click
 * calls the object's pointer handlers directly and then runs one frame. Tap and Drag move Engine's
 * pointer over screen points instead, running one frame per step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The player's typed commands: show, click, tap, drag, wait, key, quit.
    /// </summary>
    public static class Commands
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Active objects, depth first, in the order `show` lists them.</summary>
        public static IEnumerable<GameObject> Active()
        {
            // The roots are reversed before they are pushed, so the first active root is popped
            // first; an inactive root skips its whole subtree.
            var stack = new Stack<Transform>(Engine.Roots.Where(g => g.activeSelf).Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                // Children are pushed last to first so child 0 is popped next, which gives
                // pre-order. An inactive child hides all of its descendants.
                for (int i = t.childCount - 1; i >= 0; i--)
                    if (t.GetChild(i).gameObject.activeSelf) stack.Push(t.GetChild(i));
            }
        }

        /// <summary>NAME is the first active object of that name, NAME#k the k-th.</summary>
        public static GameObject Find(string name)
        {
            // "Door#2" gives hash 4, k 2 and name "Door". If the suffix is not a number, TryParse
            // leaves k at 0, the full name is kept, and Skip(-1) skips nothing.
            int k = 1, hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            var go = Active().Where(g => g.name == name).Skip(k - 1).FirstOrDefault();
            if (go == null) throw new ArgumentException("no active object " + name);
            return go;
        }

        public static string Show()
        {
            // The scene line comes first, then every text line, then every collider line.
            var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
            var all = Active().ToList();
            foreach (var go in all)
            {
                var text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text != "") lines.Add(go.name + ": " + text.text);
                var mesh = go.GetComponent<TextMesh>();
                if (mesh != null && mesh.text != "") lines.Add(go.name + ": " + mesh.text);
            }
            foreach (var go in all)
            {
                var c = go.GetComponent<BoxCollider>();
                if (c != null && c.enabled)
                    lines.Add(string.Format(Inv, "[{0}] ({1:0.##}, {2:0.##})", go.name, go.transform.position.x, go.transform.position.y));
            }
            return string.Join(Environment.NewLine, lines);
        }

        public static void Click(string name)
        {
            var go = Find(name);
            var data = new PointerEventData();
            // Down, up, click is the order of a real press. Only handlers on this object that are
            // active and enabled are called, and nothing is raycast, so it makes no difference
            // what covers the object.
            foreach (var h in go.GetComponents<IPointerDownHandler>().Where(Live)) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IPointerUpHandler>().Where(Live)) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>().Where(Live)) h.OnPointerClick(data);
            Engine.Frame();
        }

        static bool Live(object handler) => handler is Behaviour b && b.isActiveAndEnabled;

        static Vector3 ToScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        public static void Tap(string name)
        {
            // Unlike Click, this goes through the pointer at a screen point, so whatever lies
            // under that point receives it.
            var at = ToScreen(Find(name).transform.position);
            Engine.SetPointer(at, true);
            Engine.Frame();
            Engine.SetPointer(at, false);
            Engine.Frame();
        }

        /// <summary>Pressed on NAME, moved to world (x, y) over 10 frames, held there for 20, released.</summary>
        public static void Drag(string name, float x, float y)
        {
            var from = ToScreen(Find(name).transform.position);
            var to = ToScreen(new Vector3(x, y, 0));
            Engine.SetPointer(from, true);
            Engine.Frame();
            for (int i = 1; i <= 30; i++)
            {
                // Math.Min(i, 10) / 10f gives 0.1 at i = 1 and 1 at i = 10. It stays 1 for i = 11
                // to 30, which holds the pointer at the target.
                Engine.SetPointer(Vector3.Lerp(from, to, Math.Min(i, 10) / 10f), true);
                Engine.Frame();
            }
            Engine.SetPointer(to, false);
            Engine.Frame();
        }

        /// <summary>Runs one command line; returns false on quit.</summary>
        public static bool Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "show": Console.WriteLine(Show()); break;
                // Click joins the remaining words, so names with spaces work. Tap and drag take
                // only one word. A missing argument or a bad number throws, and nothing here
                // catches it.
                case "click": Click(string.Join(" ", words.Skip(1))); break;
                case "tap": Tap(words[1]); break;
                case "drag": Drag(words[1], float.Parse(words[2], Inv), float.Parse(words[3], Inv)); break;
                case "wait": Engine.Run(float.Parse(words[1], Inv)); break;
                // Parsing ignores case, so "key space" gives KeyCode.Space.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1], true)); Engine.Frame(); break;
                case "quit": Engine.Quit(); return false;
                default: Console.WriteLine("commands: show, click NAME, tap NAME, drag NAME X Y, wait S, key K, quit"); break;
            }
            return true;
        }
    }
}
