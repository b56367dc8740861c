// Stand-in for the Unity engine: uGUI controls. Their events are UnityEvents; Tap() is what a person's tap
// on the control does (the host calls it): a Button fires onClick, a Toggle flips isOn and fires onValueChanged,
// an InputField takes the focus. A copy made by Instantiate starts with no listeners, as runtime listeners in Unity.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        public virtual void Tap() { }

        internal bool tappable { get { return interactable && isActiveAndEnabled; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public override void Tap() { if (tappable) onClick.Invoke(); }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (Button)base.CloneFor(go);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    // In a group, turning a toggle on turns the others off, and the one toggle on cannot be turned off.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool value;
        ToggleGroup groupValue;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                bool grouped = groupValue != null && isActiveAndEnabled;
                if (!value && grouped && !groupValue.anyOtherOn(this)) return;
                this.value = value;
                if (value && grouped) groupValue.turnOthersOff(this);
                onValueChanged.Invoke(value);
            }
        }

        public ToggleGroup group
        {
            get { return groupValue; }
            set
            {
                if (groupValue != null) groupValue.toggles.Remove(this);
                groupValue = value;
                if (value == null) return;
                value.toggles.Add(this);
                if (this.value && isActiveAndEnabled) value.turnOthersOff(this);
            }
        }

        public override void Tap() { if (tappable) isOn = !isOn; }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (Toggle)base.CloneFor(go);
            copy.onValueChanged = new ToggleEvent();
            if (groupValue != null) groupValue.toggles.Add(copy);
            return copy;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();

        internal bool anyOtherOn(Toggle toggle)
        {
            return toggles.Exists(t => t != toggle && t && t.isActiveAndEnabled && t.isOn);
        }

        internal void turnOthersOff(Toggle toggle)
        {
            toggles.RemoveAll(t => !t);
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle && t.isActiveAndEnabled) t.isOn = false;
        }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (ToggleGroup)base.CloneFor(go);
            copy.toggles = new List<Toggle>();
            return copy;
        }
    }

    // A slider's value runs from 0 to 1; a tap (at its centre, where the host taps) moves it to the middle.
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float valueField;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return valueField; }
            set
            {
                if (valueField == value) return;
                valueField = value;
                onValueChanged.Invoke(value);
            }
        }

        public override void Tap() { if (tappable) value = 0.5f; }
    }

    // A tap or Select() gives the field the focus (one field at a time); its text shows in its textComponent.
    public class InputField : Selectable
    {
        static InputField focused;
        string textValue = "";

        public Text textComponent { get; set; }

        public string text
        {
            get { return textValue; }
            set
            {
                textValue = value ?? "";
                if (textComponent != null) textComponent.text = textValue;
            }
        }

        public bool isFocused { get { return focused == this && isActiveAndEnabled; } }

        public void Select() { TouchScreenKeyboard.cancel(); focused = this; }

        public override void Tap() { if (tappable) Select(); }

        public class SubmitEvent : UnityEvent<string> { }

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        // Host-facing: the text typed into the focused field, the edit ended (the keyboard's Done): onEndEdit fires.
        // False when no field has the focus.
        public static bool Type(string text)
        {
            if (focused == null || !focused.isFocused) return false;
            InputField field = focused;
            focused = null;
            field.text = text;
            field.onEndEdit.Invoke(text);
            return true;
        }

        internal static void reset() { focused = null; }
    }
}
