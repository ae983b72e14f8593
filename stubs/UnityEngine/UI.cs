// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button, Slider, InputField); values are kept, events
// are raised by the host.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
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
        float mFillAmount = 1f;
        public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float maxValue = 1f;
        float mValue;
        // As in Unity, setting a new value (kept within 0..maxValue) raises onValueChanged.
        public float value
        {
            get { return mValue; }
            set
            {
                float v = Mathf.Clamp(value, 0f, maxValue);
                if (v == mValue) return;
                mValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string mText = "";
        // As in Unity, setting a new text raises onValueChanged.
        public string text
        {
            get { return mText; }
            set
            {
                string v = value ?? "";
                if (v == mText) return;
                mText = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
