/*
 * Drives a full-screen fade overlay for scene changes and loads the next scene asynchronously
 * while widening a progress bar. Awake copies the serialized overlay parts into static fields so
 * the static entry points can reach them without an instance reference, and the last SceneSwitcher
 * to wake owns those fields. SwitchToScene tweens the overlay up to full colour and starts the
 * load coroutine on a caller-supplied MonoBehaviour only when that tween completes.
 * StartFadeInAnimation tweens the overlay away and, on completion, deactivates it and clears
 * CrossFadeActive. The object follows the main camera every frame so the overlay stays on screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Класс, отвечающий за все, что связано с переключением сцен, а именно анимация и загрузка уровней  
/// </summary>
public class SceneSwitcher : MonoBehaviour {

    /// <summary>
    /// Starts true and is cleared only by turnOffCollider, so it stays true through a whole scene
    /// switch until a later fade-in finishes.
    /// </summary>
    public static bool CrossFadeActive = true;
    [SerializeField] private tk2dSlicedSprite fadeSceneSlicedSprite;
    [SerializeField] private tk2dSlicedSprite fadeVinetteSceneSlicedSprite;
    [SerializeField] private tk2dSprite spaceship;
    [SerializeField] private tk2dSlicedSprite progressBar;
    [SerializeField] private BoxCollider fadeBoxCollider;
    
    /// <summary>
    /// Static copies of the serialized references, set in Awake; they stay null until an instance
    /// has woken, and most static methods null-check them so they can run without an overlay.
    /// </summary>
    private static tk2dSlicedSprite fadeSceneSlicedSpriteCache;
    private static tk2dSlicedSprite fadeVinetteSceneSlicedSpriteCache;
    private static tk2dSlicedSprite progressBarCache;
    private static tk2dSprite spaceshipCache;
    private static BoxCollider fadeBoxColliderCache;

    [SerializeField] private Transform mainCameraPosition;

    /// <summary>
    /// Fade-in duration in seconds; the fade-out uses half of it (0.175) and TurnOnCrossFadeElement
    /// a quarter (0.0875).
    /// </summary>
    private const float timeOfAnumation = 0.35f;
    private Transform thisTransform;

    /// <summary>
    /// SwitchToScene passes the member name through ToString, so each name must match a scene name
    /// in the build; the numeric values are not read here.
    /// </summary>
    public enum Scene
    {
        MainLoader = 0,
        Game = 1,
        MenuNew = 2
    }

    #region Monobehavior methods

    private void Awake()
    {
        // DOTween is initialised before any static method can start a tween on the cached sprites.
        DOTween.Init();
        fadeSceneSlicedSpriteCache = fadeSceneSlicedSprite;
        fadeVinetteSceneSlicedSpriteCache = fadeVinetteSceneSlicedSprite;
        progressBarCache = progressBar;
        fadeBoxColliderCache = fadeBoxCollider;
        spaceshipCache = spaceship;
        thisTransform = transform;
        // Snapping to the camera here keeps the overlay in place for the first frame, before
        // Update runs.
        if (mainCameraPosition != null)
        {
            thisTransform.position = mainCameraPosition.position;
        }
    }

    private void OnEnable()
    {
        // The bar starts empty on each enable and loadLevel widens it.
        progressBarCache.dimensions = new Vector2(0, progressBarCache.dimensions.y);
        // Overlay size in sprite units is screen size over zoom, rounded up, plus a 10-unit
        // margin: width 1920 at zoom 2 gives ceil(960) + 10 = 970.
        Vector2 fadeElementDimension = new Vector2(Mathf.Ceil(CameraConfig.ScreenWidth / CameraConfig.CameraZoomFactor) + 10, Mathf.Ceil(CameraConfig.ScreenHeight / CameraConfig.CameraZoomFactor) + 10);
        fadeSceneSlicedSprite.dimensions = fadeElementDimension;
        fadeVinetteSceneSlicedSprite.dimensions = fadeElementDimension;
        // The collider spans the screen in world units, pixels divided by zoom and pixels per
        // metre: width 1920, zoom 2 and 100 per metre give 9.6, with a thin depth of 0.05.
        fadeBoxCollider.size = new Vector3(CameraConfig.ScreenWidth / (CameraConfig.CameraZoomFactor * CameraConfig.PixelsPerMeter),
                                           CameraConfig.ScreenHeight / (CameraConfig.CameraZoomFactor * CameraConfig.PixelsPerMeter),
                                           0.05f
            );
    }
    
    private void Update()
    {
        if (mainCameraPosition != null)
        {
            thisTransform.position = mainCameraPosition.position;
        }
    }

    #endregion

    #region Publick methods
    
    /// <summary>
    /// Включает элемент кроссфейда
    /// </summary>
    public static void TurnOnCrossFadeElement()
    {
        // Shows the overlay quickly without loading anything: the ship and fade sprite reach full
        // colour in 0.0875 s, CrossFadeActive is left unchanged, and these caches are not
        // null-checked, so an instance must have woken first.
        turnOnCollider();
        fadeVinetteSceneSlicedSpriteCache.color = ColorPresets.TRANSPARENT;

        spaceshipCache.DOColor(ColorPresets.NORMAL, 0.0875f).SetEase(Ease.OutCubic);
        fadeSceneSlicedSpriteCache.DOColor(ColorPresets.NORMAL, 0.0875f).SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// Выключает элемент кроссфейда
    /// </summary>
    public static void TurnOffCrossFadeElement()
    {
        // turnOffCollider deactivates the overlay objects and clears CrossFadeActive; the colours
        // are then set transparent so a later activation starts invisible.
        turnOffCollider();
        fadeVinetteSceneSlicedSpriteCache.color = ColorPresets.TRANSPARENT;
        spaceshipCache.color = ColorPresets.TRANSPARENT;
        fadeSceneSlicedSpriteCache.color = ColorPresets.TRANSPARENT; 
    }

    /// <summary>
    /// анимация кроссфейда
    /// </summary>
    public static void StartFadeInAnimation()
    {
        fadeInAnum();
    }

    /// <summary>
    /// анимация кроссфейда
    /// </summary>
    public static void SwitchToScene(Scene scene, MonoBehaviour instance)
    {
        // The instance hosts the load coroutine because a static method cannot start one, and it
        // must stay active until the load ends, since a coroutine stops with its owner.
        fadeOutAnum(scene.ToString(), instance);
    }
 
    #endregion
    
    #region Private methods

    /// <summary>
    /// Запускает корутину загрузки уровня
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="instance"></param>
    private static void startLoadLevel(string sceneName, MonoBehaviour instance)
    {
        instance.StartCoroutine(loadLevel(sceneName));
    }

    /// <summary>
    /// анимация плавного перехода из черного в прозрачный, сделанная с помощью юнити дотвина
    /// </summary>
    private static void fadeInAnum()
    {
        CrossFadeActive = true;

        turnOnCollider();

        // The vignette settles at half transparency rather than fully clear.
        if (fadeVinetteSceneSlicedSpriteCache != null)
            fadeVinetteSceneSlicedSpriteCache.DOColor(ColorPresets.TRANSPARENT_0_5, timeOfAnumation).SetEase(Ease.OutCubic);

        if (spaceshipCache != null)
            spaceshipCache.DOColor(ColorPresets.TRANSPARENT, timeOfAnumation).SetEase(Ease.OutCubic);

        // Only this tween carries the completion callback, so the overlay is deactivated and the
        // flag cleared 0.35 s later, when the main fade ends.
        if (fadeSceneSlicedSpriteCache != null)
            fadeSceneSlicedSpriteCache.DOColor(ColorPresets.TRANSPARENT, timeOfAnumation).SetEase(Ease.OutCubic).OnComplete(turnOffCollider);
    }
    
    /// <summary>
    /// анимация плавного перехода из прозрачного в черный, сделанная с помощью юнити дотвина
    /// </summary>
    private static void fadeOutAnum(string sceneName, MonoBehaviour instance)
    {
        CrossFadeActive = true;

        turnOnCollider();

        // Twice as fast as the fade-in: the vignette clears while the ship and fade sprite reach
        // full colour in 0.175 s.
        if (fadeVinetteSceneSlicedSpriteCache != null)
            fadeVinetteSceneSlicedSpriteCache.DOColor(ColorPresets.TRANSPARENT, 0.175f).SetEase(Ease.OutCubic);

        if (spaceshipCache != null)
            spaceshipCache.DOColor(ColorPresets.NORMAL, 0.175f).SetEase(Ease.OutCubic);

        // The scene load is chained to this tween's completion, so loading starts only once the
        // screen is covered.
        if (fadeSceneSlicedSpriteCache != null)
            fadeSceneSlicedSpriteCache.DOColor(ColorPresets.NORMAL, 0.175f).SetEase(Ease.OutCubic)
                .OnComplete(() => startLoadLevel(sceneName, instance));
    }

    /// <summary>
    /// Выключает колайдер со сцены кроссфейда
    /// </summary>
    private static void turnOffCollider()
    {
        // Despite the name, this hides every overlay part as well as disabling the collider, then
        // marks the crossfade as finished.
        if (spaceshipCache != null)
            spaceshipCache.gameObject.SetActive(false);
        if (progressBarCache != null)
            progressBarCache.gameObject.SetActive(false);
        if (fadeSceneSlicedSpriteCache != null)
            fadeSceneSlicedSpriteCache.gameObject.SetActive(false);
        if (fadeVinetteSceneSlicedSpriteCache != null)
            fadeVinetteSceneSlicedSpriteCache.gameObject.SetActive(false);
        if (fadeBoxColliderCache != null)
            fadeBoxColliderCache.enabled = false;

        CrossFadeActive = false;
    }

    /// <summary>
    /// Включает колайдер со сцены кроссфейда
    /// </summary>
    private static void turnOnCollider()
    {
        // Mirror of turnOffCollider, except that it does not touch CrossFadeActive; callers that
        // need the flag set it themselves.
        if (spaceshipCache != null)
            spaceshipCache.gameObject.SetActive(true);
        if (progressBarCache != null)
            progressBarCache.gameObject.SetActive(true);
        if (fadeSceneSlicedSpriteCache != null)
            fadeSceneSlicedSpriteCache.gameObject.SetActive(true);
        if (fadeVinetteSceneSlicedSpriteCache != null)
            fadeVinetteSceneSlicedSpriteCache.gameObject.SetActive(true);
        if (fadeBoxColliderCache != null)
            fadeBoxColliderCache.enabled = true;
    }

    /// <summary>
    /// Корутина загрузки уровня, во время загрузки обновляет значениие загрузочной полосы
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private static IEnumerator loadLevel(string sceneName)
    {
        progressBarCache.gameObject.SetActive(true);
        // In its default single mode, LoadSceneAsync replaces the current scene once loading ends.
        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneName);

        // Each frame the bar width is the overlay width times ao.progress: a 1920 screen at zoom 2
        // and progress 0.5 gives 480.
        while(!ao.isDone)
        {
            progressBarCache.dimensions = new Vector2((CameraConfig.ScreenWidth / CameraConfig.CameraZoomFactor) * ao.progress, progressBarCache.dimensions.y);            
            yield return null;
        }
        // Once the load is done, the bar is set to the full rounded-up width, the overlay width
        // without its 10-unit margin.
        progressBarCache.dimensions = new Vector2(Mathf.Ceil(CameraConfig.ScreenWidth / CameraConfig.CameraZoomFactor), progressBarCache.dimensions.y);
    }

    #endregion
}
