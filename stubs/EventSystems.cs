// Plain stand-in of the Unity engine: EventTrigger (pointer calls wired in the scene; the host fires them).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected,
        Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public UnityEvent callback = new UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>Host: invokes the callbacks of the entries of that type.</summary>
        public void Fire(EventTriggerType type)
        {
            foreach (Entry e in triggers.ToArray()) if (e.eventID == type) e.callback.Invoke();
        }
    }
}
