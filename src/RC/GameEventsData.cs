using System.Collections.Generic;

namespace RC
{
    /// <summary>
    /// The known game events; the first one running now is the active one.
    /// </summary>
    public static class GameEventsData
    {
        public static List<GameEvent> GameEvents = new List<GameEvent>();

        public static bool SomeGameEventIsActive
        {
            get { return ActiveGameEvent != null; }
        }

        public static GameEvent ActiveGameEvent
        {
            get { return GameEvents.Find(gameEvent => gameEvent.IsActive); }
        }
    }
}
