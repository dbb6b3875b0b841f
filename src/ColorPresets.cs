using UnityEngine;

/// <summary>
/// Tints used to show and hide sprites and texts by their alpha.
/// </summary>
public static class ColorPresets
{
    public static Color NORMAL = new Color(1f, 1f, 1f, 1f);

    public static Color TRANSPARENT = new Color(1f, 1f, 1f, 0f);

    public static Color TRANSPARENT_0_5 = new Color(1f, 1f, 1f, 0.5f);
}
