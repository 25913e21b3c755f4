/*
 * Builds a screen-space canvas in code. Each Add* call creates a named child under the given
 * parent and returns it; rows of a vertical stack down by line_height and the items of a row
 * share its width evenly.
 */
namespace OBTAVEL
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class CanvasConstructor
    {
        private const float line_height = 75;

        public GameObject baseObject;
        public RectTransform baseTran;

        public CanvasConstructor(string name)
        {
            baseObject = new GameObject(name, typeof(RectTransform));
            baseTran = baseObject.GetComponent<RectTransform>();
            baseObject.AddComponent<Canvas>();
        }

        /// <summary>
        /// A scroll view filling parent (view) with a top-anchored content of the given height, returned.
        /// </summary>
        public RectTransform AddRectView(RectTransform parent, float height, out RectTransform view)
        {
            view = AddRect(parent, "View");
            Stretch(view, Vector2.zero, Vector2.one);
            RectTransform content = AddRect(view, "Content");
            Stretch(content, Vector2.up, Vector2.one);
            content.pivot = new Vector2(0.5f, 1f);
            content.sizeDelta = new Vector2(0, height);
            view.gameObject.AddComponent<ScrollRect>().content = content;
            return content;
        }

        public Text AddText(RectTransform parent, Vector2 anchorMin, Vector2 anchorMax, float height)
        {
            Text text = AddRect(parent, "Text").gameObject.AddComponent<Text>();
            Stretch(text.rectTransform, anchorMin, anchorMax);
            text.rectTransform.sizeDelta = new Vector2(0, height);
            return text;
        }

        public RectTransform AddVertical(RectTransform parent)
        {
            return AddRect(parent, "Vertical");
        }

        public RectTransform AddHorizontal(RectTransform parent)
        {
            RectTransform line = AddRect(parent, "Horizontal");
            Stretch(line, Vector2.up, Vector2.one);
            line.pivot = new Vector2(0.5f, 1f);
            line.sizeDelta = new Vector2(0, line_height);
            line.anchoredPosition = new Vector2(0, -line_height * (parent.childCount - 1));
            return line;
        }

        /// <summary>
        /// A toggle named by its label, set to isOn before onChange is attached (onChange may be null).
        /// </summary>
        public Toggle AddToggle(RectTransform parent, string label, bool isOn, Action<ChangeToggle, bool> onChange)
        {
            RectTransform item = AddItem(parent, label);
            Toggle toggle = item.gameObject.AddComponent<Toggle>();
            toggle.isOn = isOn;
            ChangeToggle change = item.gameObject.AddComponent<ChangeToggle>();
            change.onChange = onChange;
            toggle.onValueChanged.AddListener(change.Change);
            return toggle;
        }

        public Button AddButton(RectTransform parent, string label, UnityAction onClick)
        {
            Button button = AddItem(parent, label).gameObject.AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// A row item with its label text; the row's items are spread again over its width.
        /// </summary>
        private RectTransform AddItem(RectTransform parent, string label)
        {
            RectTransform item = AddRect(parent, label);
            item.gameObject.AddComponent<Image>();
            Text text = AddText(item, Vector2.zero, Vector2.one, 0);
            text.alignment = TextAnchor.MiddleCenter;
            text.text = label;
            int count = parent.childCount;
            for (int i = 0; i < count; i++)
                Stretch((RectTransform)parent.GetChild(i), new Vector2((float)i / count, 0), new Vector2((float)(i + 1) / count, 1));
            return item;
        }

        private static RectTransform AddRect(RectTransform parent, string name)
        {
            RectTransform rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
            rect.SetParent(parent, false);
            return rect;
        }

        private static void Stretch(RectTransform rect, Vector2 anchorMin, Vector2 anchorMax)
        {
            rect.anchorMin = anchorMin;
            rect.anchorMax = anchorMax;
            rect.sizeDelta = Vector2.zero;
        }
    }
}
