/*
 * Runs callbacks after a delay on Unity's frame loop. The static entry point creates one hidden
 * "mono" component the first time it is needed, and each queued entry counts down by the frame's
 * delta time in Update. An entry fires once when its remaining time reaches zero or below, then it
 * is removed.
 */
using UnityEngine;
using System.Collections.Generic;





public class DelayTool : MonoBehaviour {

    public delegate void delayCallBack();
    public struct delayUnit
    {
        public delayCallBack callback;
        public float time;
    }

    public static DelayTool instance;

    private List<delayUnit> _callList = new List<delayUnit>();

    /// <summary>
    /// A zero or negative delay still waits for the next Update before the callback runs.
    /// </summary>
    public static void delayFunc(float time, delayCallBack callback)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("mono");
            instance = go.AddComponent<DelayTool>();
        }
        instance.delay(time, callback);
    }

    public void delay(float time, delayCallBack callback)
    {
        delayUnit unit;
        unit = new delayUnit();
        unit.callback = callback;
        unit.time = time;
        _callList.Add(unit);
    }


    private void Update()
    {
        int callcount = _callList.Count;
        // Walking backward lets RemoveAt drop fired entries without skipping unvisited ones, and
        // entries a callback appends during the pass sit past the start index, so they wait until
        // the next frame.
        for (int i = callcount - 1; i >= 0; i--)
        {
            delayUnit unit = _callList[i];
            unit.time -= Time.deltaTime;
            if (unit.time <= 0)
            {
                unit.callback();
                _callList.RemoveAt(i);
            }
            else {
                // delayUnit is a struct, so the decremented copy must be written back or the
                // countdown is lost.
                _callList[i] = unit;
            }
        }


    }





}
