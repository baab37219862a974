// Stand-in for UnityEngine's Event and EventType: the event an OnGUI pass handles (Layout, or KeyDown when the host presses a key).
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Layout = 8 }

    public class Event
    {
        static Event currentEvent = new Event { type = EventType.Layout };

        /// <summary>The event being handled; outside a pass a Layout event.</summary>
        public static Event current { get => currentEvent; set => currentEvent = value ?? new Event { type = EventType.Layout }; }

        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public int button { get; set; }
        /// <summary>The host has no pointer: it sits off screen unless set.</summary>
        public Vector2 mousePosition { get; set; } = new Vector2(-1, -1);
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
    }
}
