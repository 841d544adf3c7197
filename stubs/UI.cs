// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the members the
// scripts use. Nothing is drawn; the example's show command prints what these hold.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        // Held between 0 and 1, as in Unity.
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // The button last clicked; the example sets it.
        public GameObject currentSelectedGameObject;
    }
}
