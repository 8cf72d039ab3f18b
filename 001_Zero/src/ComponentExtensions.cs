/*
 * Extension helpers that cast a component's transform to RectTransform and remap a value linearly
 * between ranges.
 */
using UnityEngine;
public static class ComponentExtensions
{
    public static RectTransform rectTransform(this Component cp)
    {
        // An "as" cast, so it gives null for an ordinary Transform.
        return cp.transform as RectTransform;
    }
    /// <summary>
    /// For example, Remap(5, 0, 10, 0, 100) gives 50. Equal from1 and to1 divide by zero.
    /// </summary>
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
