// Stand-in for Unity's UI (UnityEngine.UI): plain holders of what the code sets; clicks reach Button and Toggle.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        // Nothing is laid out: a line counts 20 units high.
        public float preferredHeight => 20f * (text ?? "").Split('\n').Length;
        protected internal override string ScreenInfo() => "text=\"" + text + "\"";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        protected internal override string ScreenInfo() => sprite != null ? "sprite=" + sprite.name : null;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        [SerializeField] private bool m_IsOn;
        /// <summary>
        /// Setting the group here does not join the toggle to it, as only OnEnable does, unlike
        /// Unity, whose setter registers the toggle with the group at once.
        /// </summary>
        public ToggleGroup group { get; set; }
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // In a group one stays on: switching one on switches the others off, and the one on can't switch itself off.
                if (m_IsOn == value || !value && group != null && !group.toggles.Exists(t => t != this && t.isOn)) return;
                m_IsOn = value;
                if (value && group != null) foreach (var t in group.toggles) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) isOn = !isOn; }
        private void OnEnable() => group?.toggles.Add(this);
        private void OnDisable() => group?.toggles.Remove(this);
        protected internal override string ScreenInfo() => "toggle=" + (isOn ? "on" : "off");
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class InputField : Selectable
    {
        public string text = "";
        protected internal override string ScreenInfo() => "input=\"" + text + "\"";
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();
        [SerializeField] private int m_Value;
        public int value
        {
            get => m_Value;
            // Any int is kept, with no options list to clamp it to as Unity does.
            set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public int constraintCount = 2;
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
