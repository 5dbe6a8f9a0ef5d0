// Stand-in for the Unity engine, not the engine itself: the UI controls and events. A click that
// the host delivers does nothing unless the control is active, and a button interactable.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<System.Action> calls = new List<System.Action>();

        public void AddListener(System.Action call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (System.Action call in calls)
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();

        public void Click()
        {
            if (interactable && gameObject.activeInHierarchy)
            {
                onClick.Invoke();
            }
        }
    }

    // Its click flips isOn, then raises onValueChanged.
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public readonly UnityEvent onValueChanged = new UnityEvent();

        public void Click()
        {
            if (gameObject.activeInHierarchy)
            {
                isOn = !isOn;
                onValueChanged.Invoke();
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
