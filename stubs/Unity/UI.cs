// Stand-in for Unity's UI system (UnityEngine.UI components, UIBehaviour), written for this project.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public override void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        /// <summary>
        /// Nothing in this stub invokes onClick, whereas Unity's Button invokes it on a click or a
        /// submit.
        /// </summary>
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    /// <summary>Setting isOn fires onValueChanged when it changes; a group keeps one on. Non-Unity: in a placeholder, a
    /// toggle belongs to the ToggleGroup its parent holds, as the prefab wires it.</summary>
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        internal static readonly List<Toggle> s_All = new List<Toggle>();
        internal bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public Toggle() { s_All.Add(this); }
        internal override void OnCloned() { base.OnCloned(); s_All.Add(this); }

        public ToggleGroup group
        {
            get { return gameObject.m_Placeholder && transform.parent != null ? transform.parent.gameObject.GetComponents<ToggleGroup>().FirstOrDefault() : null; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                var g = group;
                if (!value && g && !g.allowSwitchOff && !g.Members().Any(t => t != this && t.m_IsOn)) return;
                m_IsOn = value;
                if (value && g) g.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        internal IEnumerable<Toggle> Members()
        {
            Toggle.s_All.RemoveAll(t => t.m_Destroyed);
            return Toggle.s_All.Where(t => t.group == this).ToList();
        }
        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in Members())
                if (t != on && t.m_IsOn) { t.m_IsOn = false; t.onValueChanged.Invoke(false); }
        }
        public IEnumerable<Toggle> ActiveToggles() { return Members().Where(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        /// <summary>
        /// Nothing here invokes onEndEdit, whereas Unity's InputField invokes it when editing ends.
        /// </summary>
        public SubmitEvent onEndEdit = new SubmitEvent();
        Text m_TextComponent;
        /// <summary>As a prefab links it: the child named Text, which shows the text.</summary>
        Text textComponent
        {
            get { for (int i = 0; m_TextComponent == null && i < transform.childCount; i++) if (transform.GetChild(i).name == "Text") m_TextComponent = transform.GetChild(i).GetComponent<Text>(); return m_TextComponent; }
        }

        /// <summary>Setting it fires onValueChanged when it changes (as in Unity).</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value
        {
            get { return m_Value; }
            set { value = Mathf.Clamp01(value); if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Here value is a plain property with no clamping and no change event, unlike Unity's
        /// Slider, which clamps to its range and fires onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();
        /// <summary>
        /// Here value is not clamped to the option count, whereas Unity's Dropdown clamps value to
        /// its options.
        /// </summary>
        public int value { get { return m_Value; } set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity { get; set; }
    }

    /// <summary>Layout does nothing in the stand-in.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Only Unconstrained exists here, whereas Unity's FitMode also has MinSize and
        /// PreferredSize.
        /// </summary>
        public enum FitMode { Unconstrained }
        public FitMode horizontalFit { get; set; }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }

    public class VerticalLayoutGroup : UIBehaviour { }
    public class HorizontalLayoutGroup : UIBehaviour { }
    public class GridLayoutGroup : UIBehaviour { }
}
