// Stand-in for the Unity-wiki drop-in script DisplayMetricsAndroid (not the original file). The original
// reads Android's DisplayMetrics; here the values come from the engine's Screen (size and dpi), with
// Android's baseline of 160 dpi (density 1) when the screen reports no dpi.
using UnityEngine;

public class DisplayMetricsAndroid
{
    private const float BaselineDpi = 160f;

    public static float Density
    {
        get { return DensityDPI / BaselineDpi; }
    }

    public static int DensityDPI
    {
        get { return Screen.dpi > 0f ? Mathf.RoundToInt(Screen.dpi) : (int)BaselineDpi; }
    }

    public static int WidthPixels
    {
        get { return Screen.width; }
    }

    public static int HeightPixels
    {
        get { return Screen.height; }
    }

    public static void Log()
    {
        Debug.Log("DisplayMetricsAndroid: Density " + Density + ", DensityDPI " + DensityDPI
            + ", WidthPixels " + WidthPixels + ", HeightPixels " + HeightPixels);
    }
}
