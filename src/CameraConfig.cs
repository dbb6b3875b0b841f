/// <summary>
/// The reference screen's metrics, which screen-sized elements are fitted to.
/// </summary>
public static class CameraConfig
{
    /// <summary>Screen width in pixels.</summary>
    public static float ScreenWidth = 1920f;

    /// <summary>Screen height in pixels.</summary>
    public static float ScreenHeight = 1080f;

    /// <summary>Screen pixels per scene pixel.</summary>
    public static float CameraZoomFactor = 1f;

    /// <summary>Scene pixels per physics unit (meter).</summary>
    public static float PixelsPerMeter = 100f;
}
