/*
 * Returning false for every point makes UI raycasts skip this object, so it never receives clicks.
 */
using UnityEngine;

public class IgnoreClick : MonoBehaviour,ICanvasRaycastFilter
{

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
