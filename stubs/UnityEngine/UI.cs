// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh: the state the screen shows, and click events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.calls = calls.ConvertAll(d => EngineHost.Map(d.Target, map) is Object m && !ReferenceEquals(m, d.Target)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, d.Method) : d);
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }
}

namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        Material mat;
        public Color color { get; set; } = Color.white;
        public Material material
        {
            get { return mat ?? (mat = new Material { name = "Default UI Material" }); }
            set { mat = value; }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite overrideSprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    // The typed text is shown by the child "Text".
    public class InputField : Selectable
    {
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                this.value = value ?? "";
                // The text is written to a child named Text that is looked up on each set, unlike
                // Unity, which writes through the field's assigned textComponent.
                transform.Find("Text").GetComponent<Text>().text = this.value;
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    public class ScrollRect : Behaviour { }
}
