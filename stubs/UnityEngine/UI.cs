// Stand-in for the Unity engine's UI, event system and analytics (see Object.cs).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>Every enabled, active Image whose rect holds the point is hit.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Image image in Object.FindObjectsOfType(typeof(Image), false))
                if (image.enabled && image.transform is RectTransform rect && rect.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = image.gameObject });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Here the event is only written to the console through Debug.Log; Unity's call sends it
        /// to the Analytics service and returns a result.
        /// </summary>
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics: " + customEventName);
    }
}
