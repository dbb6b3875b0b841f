using UnityEngine;

namespace RC
{
    /// <summary>
    /// Where the game camera looks; the pilot's head moves it every frame.
    /// </summary>
    public static class GlobalCam
    {
        public static Vector2 CameraPosition { get; set; }
    }
}
