// A stand-in for the Unity engine's UI components, which can't run here: they hold their
// values and draw nothing; a button is clicked by calling onClick.Invoke().
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }

        public Color color { get; set; }
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; }

        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private List<Action> _listeners = new List<Action>();

            public void AddListener(Action listener)
            {
                _listeners.Add(listener);
            }

            public void RemoveAllListeners()
            {
                _listeners.Clear();
            }

            /// <summary>
            /// What a click does: calls each listener.
            /// </summary>
            public void Invoke()
            {
                foreach (Action listener in _listeners.ToArray())
                {
                    listener();
                }
            }
        }
    }

    /// <summary>
    /// Lays nothing out; its children are the children of its transform.
    /// </summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
    }
}
