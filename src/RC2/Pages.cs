using UnityEngine;

namespace RC2
{
    /// <summary>
    /// The menu's pages, set in the inspector; PageController shows one at a time.
    /// </summary>
    public class Pages : MonoBehaviour
    {
        private static Pages instance;

        public GameObject MainMenu;
        public GameObject XmasEvent;

        public static Pages Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            instance = this;
        }

        public Id IdOf(GameObject page)
        {
            return page == XmasEvent ? Id.XmasEvent : Id.MainMenu;
        }

        public enum Id
        {
            MainMenu,
            XmasEvent
        }
    }
}
