using UnityEngine;

/// <summary>
/// Splash window that opens and closes through the DOEOpeningClosing tweens on its GameObject.
/// </summary>
public class SplashBase : MonoBehaviour
{
    public DOEOpeningClosing tweenManager;

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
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
