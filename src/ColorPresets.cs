using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ColorPresets
{
    public static UnityEngine.Color TRANSPARENT;
    public static UnityEngine.Color NORMAL;
    public static UnityEngine.Color TRANSPARENT_0_5;
}

