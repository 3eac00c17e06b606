// Stand-in for Unity's UI plug-in (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup, Slider, InputField (a tap gives it the keyboard focus).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public virtual bool IsInteractable() => interactable;
        public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, ITappable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Only OnTap invokes onClick here. Unity's Button also fires it from pointer clicks and
        /// submit events, which this class does not handle.
        /// </summary>
        public void OnTap() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, ITappable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        ToggleGroup grp;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group
        {
            get => grp;
            set { grp?.toggles.Remove(this); grp = value; if (grp != null) { grp.toggles.Add(this); if (on) grp.NotifyOn(this); } }
        }
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                if (!value && grp != null && !grp.allowSwitchOff && !grp.AnyOtherOn(this)) return;
                on = value;
                if (on) grp?.NotifyOn(this);
                onValueChanged.Invoke(on);
            }
        }
        /// <summary>
        /// Toggling comes only through OnTap here, because this class handles no pointer click.
        /// Unity's Toggle does handle pointer clicks.
        /// </summary>
        public void OnTap() { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal void NotifyOn(Toggle t) { foreach (var o in toggles.ToArray()) if (o != t && o.isOn) { allowOff = true; o.isOn = false; allowOff = false; } }
        bool allowOff;
        internal bool AnyOtherOn(Toggle t) => allowOff || toggles.Exists(o => o != t && o.isOn);
        public bool AnyTogglesOn() => toggles.Exists(o => o.isOn);
        public void SetAllTogglesOff() { allowOff = true; foreach (var o in toggles.ToArray()) o.isOn = false; allowOff = false; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float min, max = 1, val;
        public SliderEvent onValueChanged = new SliderEvent();
        public bool wholeNumbers { get; set; }
        public float minValue { get => min; set { min = value; Set(val); } }
        public float maxValue { get => max; set { max = value; Set(val); } }
        public virtual float value { get => val; set => Set(value); }
        public float normalizedValue { get => Mathf.Approximately(min, max) ? 0 : Mathf.InverseLerp(min, max, val); set => value = Mathf.Lerp(min, max, value); }
        void Set(float v)
        {
            v = Mathf.Clamp(v, Math.Min(min, max), Math.Max(min, max));
            if (wholeNumbers) v = Mathf.Round(v);
            if (val == v) return;
            val = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable, IShownText, ITypeable, IPointerClickHandler
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string txt = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public string text
        {
            get => txt;
            set
            {
                value ??= "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (txt == value) return;
                txt = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
        public string ShownText => text;
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) EngineHost.Focus(this); }
        string ITypeable.TypedText { get => text; set => text = value; }
        void ITypeable.EndTyping() => onEndEdit.Invoke(text);
    }
}
