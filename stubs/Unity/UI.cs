// Stand-in for Unity's UI system (UnityEngine.UI components, UIBehaviour), written for this project.
using System;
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
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public float fillAmount { get; set; } = 1f;
        public override void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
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
        public Graphic targetGraphic { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    /// <summary>Setting isOn fires onValueChanged when it changes; a group keeps one on. Non-Unity: in a placeholder, a
    /// toggle with no group set belongs to the ToggleGroup its parent holds, as the prefab wires it.</summary>
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        internal static readonly List<Toggle> s_All = new List<Toggle>();
        bool m_IsOn;
        ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;

        public Toggle() { s_All.Add(this); }
        internal override void OnCloned() { base.OnCloned(); s_All.Add(this); }

        public ToggleGroup group
        {
            get { return m_Group ?? (gameObject.IsPlaceholder && transform.parent != null ? transform.parent.gameObject.GetComponents<ToggleGroup>().FirstOrDefault() : null); }
            set { m_Group = value; if (m_IsOn && value != null) value.NotifyToggleOn(this); }
        }

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            var g = group;
            if (!value && g && !g.allowSwitchOff && !g.Members().Any(t => t != this && t.m_IsOn)) return;
            m_IsOn = value;
            if (value && g) g.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(value);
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
        internal void NotifyToggleOn(Toggle on, bool notify = true)
        {
            foreach (var t in Members())
                if (t != on && t.isOn)
                {
                    if (notify) { bool keep = allowSwitchOff; allowSwitchOff = true; t.isOn = false; allowSwitchOff = keep; }
                    else t.SetIsOnWithoutNotify(false);
                }
        }
        public IEnumerable<Toggle> ActiveToggles() { return Members().Where(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public int characterLimit { get; set; }
        Text m_TextComponent;
        /// <summary>As a prefab links it: the child named Text, which shows the text.</summary>
        public Text textComponent
        {
            get { for (int i = 0; m_TextComponent == null && i < transform.childCount; i++) if (transform.GetChild(i).name == "Text") m_TextComponent = transform.GetChild(i).GetComponent<Text>(); return m_TextComponent; }
            set { m_TextComponent = value; }
        }
        public Graphic placeholder { get; set; }
        public bool isFocused { get { return false; } }

        /// <summary>Setting it fires onValueChanged when it changes (as in Unity).</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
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
        public float size { get; set; } = 0.2f;
        public float value
        {
            get { return m_Value; }
            set { value = Mathf.Clamp01(value); if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get { return m_Value; }
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) value = Mathf.Round(value);
                if (m_Value == value) return;
                m_Value = value; onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get { return m_Value; } set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); } }
        internal override void OnCloned() { base.OnCloned(); options = new List<OptionData>(options); }
    }

    public class ScrollRect : UIBehaviour
    {
        RectTransform m_Content;
        /// <summary>In a placeholder tree an unset content is the child "Viewport/Content".</summary>
        public RectTransform content
        {
            get
            {
                if (m_Content == null && gameObject.IsPlaceholder) m_Content = transform.Find("Viewport/Content") as RectTransform;
                return m_Content;
            }
            set { m_Content = value; }
        }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public Vector2 normalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; } = 1f;
        public void StopMovement() { velocity = Vector2.zero; }
    }

    /// <summary>Layout does nothing in the stand-in.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }

    public class Outline : Shadow { }

    public abstract class LayoutGroup : UIBehaviour
    {
        public TextAnchor childAlignment { get; set; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}
