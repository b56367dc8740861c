// Stand-in for the Unity engine: uGUI controls. Their events are UnityEvents; Tap() is what a person's tap
// on the control does (the host calls it): a Button fires onClick, a Toggle flips isOn and fires onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        public virtual void Tap() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public override void Tap() { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool value;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return value; }
            set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); }
        }

        public override void Tap() { if (interactable) isOn = !isOn; }
    }

    public class Slider : Selectable { }
}
