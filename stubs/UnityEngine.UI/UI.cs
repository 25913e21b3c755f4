// Stand-in for UnityEngine.UI (Unity's uGUI): the UI components as data; clicks come from the player as pointer events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
        public int resizeTextMaxSize = 40;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        protected bool CanClick() { return interactable && isActiveAndEnabled; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanClick())
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public ToggleGroup group;

        /// <summary> Flips; a toggle of a group that allows no switch-off only turns on. </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanClick())
                isOn = !isOn || (group != null && !group.allowSwitchOff);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        /// <summary>
        /// Turning a toggle on does not switch the group's other toggles off here, as Unity's
        /// ToggleGroup does; a group here only blocks switching off.
        /// </summary>
        public bool allowSwitchOff;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
