/*
 * Describes an event by its target and effect plus a time window. IsActive compares the device's
 * local clock against that window on each read, so no timer is needed.
 */
using System;

namespace RC
{
    /// <summary>
    /// A game event that runs for a while: what it acts on and how.
    /// </summary>
    public class GameEvent
    {
        public enum EventTarget
        {
            Loots
        }

        public enum EventType
        {
            DoubleCount
        }

        private readonly DateTime start;
        private readonly DateTime end;

        public GameEvent(EventTarget target, EventType type, DateTime start, DateTime end)
        {
            CurrentEventTarget = target;
            CurrentEventType = type;
            this.start = start;
            this.end = end;
        }

        public EventTarget CurrentEventTarget { get; private set; }
        public EventType CurrentEventType { get; private set; }

        public bool IsActive
        {
            // Start is inclusive and end exclusive: with the end at midnight, the event stops
            // exactly at midnight.
            get { return DateTime.Now >= start && DateTime.Now < end; }
        }
    }
}
