using UnityEngine;

namespace RC2
{
    /// <summary>
    /// Moves the menu between its pages; the menu starts on the main menu.
    /// </summary>
    public static class PageController
    {
        private static GameObject currentPageObject;

        public static Pages.Id CurrentPage { get; private set; }

        /// <summary>
        /// Hides the shown page and shows the given one (a page GameObject of Pages).
        /// </summary>
        public static void MoveToPageFunc(object page)
        {
            GameObject target = (GameObject)page;
            if (currentPageObject != null && currentPageObject != target)
            {
                currentPageObject.SetActive(false);
            }
            target.SetActive(true);
            currentPageObject = target;
            CurrentPage = Pages.Instance.IdOf(target);
        }
    }
}
