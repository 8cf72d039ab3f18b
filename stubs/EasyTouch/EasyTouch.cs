// Stand-in for the EasyTouch touch library (EasyTouch, Gesture, ETCJoystick): touch events from the engine stand-in's Input touches.
// Each frame the (first live) EasyTouch component reads Input.GetTouch(i): a finger seen for the first time (or Began) raises
// On_TouchStart, Moved/Stationary raise On_TouchDown, Ended/Canceled raise On_TouchUp. A finger whose touch starts over a
// collider on the layer given to SetIgnoreLayer (Physics.Raycast from Camera.main through the touch point) raises nothing
// until it ends.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gesture
{
    public Vector2 startPosition, position, deltaPosition;
}

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp;

    static EasyTouch instance;
    static int ignoreLayer = -1;
    class Finger { public Vector2 start, last; public bool skip; }
    readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

    public static void SetIgnoreLayer(int layer) { ignoreLayer = layer; }

    void Update()
    {
        if (instance == null) instance = this;
        if (instance != this) return;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            Vector2 p = t.position;
            bool isNew = t.phase == TouchPhase.Began || !fingers.ContainsKey(t.fingerId);
            if (isNew) fingers[t.fingerId] = new Finger { start = p, last = p, skip = ignoreLayer >= 0 && Hits(p, 1 << ignoreLayer) };
            Finger f = fingers[t.fingerId];
            bool up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            if (up) fingers.Remove(t.fingerId);
            if (f.skip) continue;
            Gesture g = new Gesture { startPosition = f.start, position = p, deltaPosition = new Vector2(p.x - f.last.x, p.y - f.last.y) };
            f.last = p;
            if (isNew) On_TouchStart?.Invoke(g);
            else if (!up) On_TouchDown?.Invoke(g);
            if (up) On_TouchUp?.Invoke(g);
        }
    }

    static bool Hits(Vector2 p, int mask)
    {
        Camera cam = Camera.main;
        return cam != null && Physics.Raycast(cam.ScreenPointToRay(p), out _, float.PositiveInfinity, mask);
    }
}

// Joystick state only: visible shows/hides the Image of the joystick and of its thumb.
public class ETCJoystick : MonoBehaviour
{
    public RectTransform thumb;
    public bool activated = true;
    bool shown = true;

    public bool visible
    {
        get { return shown; }
        set { shown = value; Show(gameObject, value); if (thumb != null) Show(thumb.gameObject, value); }
    }

    static void Show(GameObject go, bool on)
    {
        Image img = go.GetComponent<Image>();
        if (img != null) img.enabled = on;
    }
}
