// Stand-ins for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems). Nothing is drawn: the host reads the state and clicks by name.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>Calls each listener; an exception is logged and the next listener runs.</summary>
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> a in listeners.ToArray())
            {
                try { a(arg); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>There is no UI ray-casting here: buttons are clicked by the host.</summary>
        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        /// <summary>
        /// This is a plain field: unlike Unity's Slider, setting it neither clamps to maxValue nor
        /// raises an event.
        /// </summary>
        public float value;
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        /// <summary>
        /// Setting isOn here does not invoke onValueChanged, unlike Unity's Toggle, which does.
        /// </summary>
        public bool isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
