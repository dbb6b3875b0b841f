using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Splash window shown by activating its GameObject. A tk2dUIItem on the window itself is its
    /// menu item (the tap that leaves the window); by default that click closes the window.
    /// </summary>
    public class BaseWindow : MonoBehaviour
    {
        public RC.SplashController.SplashNames splashName;

        private tk2dUIItem menuUIItem;

        protected virtual void Awake()
        {
            menuUIItem = GetComponent<tk2dUIItem>();
        }

        /// <summary>
        /// Listens to the menu item and counts the window as opened in the SplashController.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (menuUIItem != null)
            {
                menuUIItem.OnClick += menuUIItemClick;
            }
            if (SplashController.Instance != null)
            {
                SplashController.Instance.SplashOpened(this);
            }
        }

        protected virtual void OnDisable()
        {
            if (menuUIItem != null)
            {
                menuUIItem.OnClick -= menuUIItemClick;
            }
            if (SplashController.Instance != null)
            {
                SplashController.Instance.SplashClosed(this);
            }
        }

        /// <summary>
        /// Activates the window, which runs its OnEnable.
        /// </summary>
        public void OpenSplash()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the window; it no longer counts as opened even when its OnDisable skips the base.
        /// </summary>
        public virtual void CloseSplash()
        {
            gameObject.SetActive(false);
            if (SplashController.Instance != null)
            {
                SplashController.Instance.SplashClosed(this);
            }
        }

        protected virtual void menuUIItemClick()
        {
            CloseSplash();
        }

        /// <summary>
        /// Button handler that closes the window.
        /// </summary>
        public void closeWindowAction(object sender)
        {
            CloseSplash();
        }
    }
}
