using UnityEngine;

/// <summary>
/// Converts screen pixels to world units. The screen height maps to 10 world units (an
/// orthographic camera of size 5); widths use the same factor.
/// </summary>
public static class CoordinateConverter
{
    public static float PixelsToWorldWidth(float pixels)
    {
        return 10 / ((float)Screen.height) * pixels;
    }
}
