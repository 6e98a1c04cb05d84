// Stand-in for Unity's UI components (UnityEngine.UI), part of the Unity engine, which can't run
// here: plain components that hold what the screen would show.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
        private float currentValue;

        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Moving the slider calls its listeners, as the scene binds them.</summary>
        public float value {
            get { return currentValue; }
            set {
                if (value != currentValue) {
                    currentValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class SliderEvent
        {
            private readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> listener)
            {
                listeners.Add(listener);
            }

            internal void Invoke(float value)
            {
                foreach (Action<float> listener in listeners) {
                    listener(value);
                }
            }
        }
    }
}
