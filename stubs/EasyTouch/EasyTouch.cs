// Stand-in for the EasyTouch touch library (EasyTouch, Gesture, ETCJoystick): touch events from the engine stand-in's Input touches.
// Each frame the (first live) EasyTouch component reads Input.GetTouch(i): a finger seen for the first time (or Began) raises
// On_TouchStart, Moved/Stationary raise On_TouchDown, Ended/Canceled raise On_TouchUp. A finger whose touch starts over a
// collider on the layer given to SetIgnoreLayer (Physics.Raycast from Camera.main through the touch point) raises nothing
// until it ends. Gesture.pickedObject is what the same ray hits on the other layers (null without a main camera or hit).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gesture
{
    public int fingerIndex, touchCount;
    public Vector2 startPosition, position, deltaPosition;
    public float actionTime, deltaTime;
    public GameObject pickedObject;
}

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp;

    static EasyTouch instance;
    static int ignoreLayer = -1;
    class Finger { public Vector2 start, last; public float time; public bool skip; }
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
            bool isNew = t.phase == TouchPhase.Began || !fingers.TryGetValue(t.fingerId, out Finger f);
            if (isNew)
                fingers[t.fingerId] = f = new Finger { start = p, last = p, time = Time.time, skip = ignoreLayer >= 0 && Pick(p, 1 << ignoreLayer) != null };
            else
                f = fingers[t.fingerId];
            bool up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            if (up) fingers.Remove(t.fingerId);
            if (f.skip) continue;
            Gesture g = new Gesture
            {
                fingerIndex = t.fingerId, touchCount = Input.touchCount, startPosition = f.start, position = p,
                deltaPosition = new Vector2(p.x - f.last.x, p.y - f.last.y), actionTime = Time.time - f.time,
                deltaTime = Time.deltaTime, pickedObject = Pick(p, ignoreLayer >= 0 ? ~(1 << ignoreLayer) : ~0),
            };
            f.last = p;
            if (isNew) On_TouchStart?.Invoke(g);
            else if (!up) On_TouchDown?.Invoke(g);
            if (up) On_TouchUp?.Invoke(g);
        }
    }

    static GameObject Pick(Vector2 p, int mask)
    {
        Camera cam = Camera.main;
        RaycastHit hit;
        return cam != null && Physics.Raycast(cam.ScreenPointToRay(p), out hit, float.PositiveInfinity, mask) ? hit.collider.gameObject : null;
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
