// Stands in for Unity's UI and event system: a text and a slider hold what they are given;
// the host presses UI buttons by name, so the pointer is never over a UI object.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Unclamped here. Unity clamps it to the slider's range.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current;

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
