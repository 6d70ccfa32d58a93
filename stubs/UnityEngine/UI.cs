// Plain stand-in for the Unity engine's UI (namespace UnityEngine.UI): nothing is drawn; a Button
// is pressed by invoking its onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
