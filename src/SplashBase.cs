using RC;
using UnityEngine;

/// <summary>
/// Splash window that opens and closes through the DOEOpeningClosing tweens on its GameObject.
/// </summary>
public class SplashBase : MonoBehaviour
{
    public DOEOpeningClosing tweenManager;

    /// <summary>
    /// A splash starts hidden until OpenSplash.
    /// </summary>
    protected virtual void Awake()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// An enabled splash counts as opened in the SplashController.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (SplashController.Instance != null)
        {
            SplashController.Instance.SplashOpened(this);
        }
    }

    protected virtual void OnDisable()
    {
        if (SplashController.Instance != null)
        {
            SplashController.Instance.SplashClosed(this);
        }
    }

    /// <summary>
    /// Activates the splash and plays its opening tweens.
    /// </summary>
    public void OpenSplash()
    {
        tweenManager.Open();
    }

    /// <summary>
    /// Plays the closing tweens; the splash is hidden when they end.
    /// </summary>
    public virtual void CloseSplash()
    {
        tweenManager.Close();
    }
}
