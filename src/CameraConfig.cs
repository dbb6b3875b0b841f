using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CameraConfig
{
    public static float ScreenWidth;
    public static float CameraZoomFactor;
    public static float ScreenHeight;
    public static float PixelsPerMeter;
}

