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

    public static void delayFunc(float time, delayCallBack callback)
    {
        if (instance == null)
        {
            // Created on first use.
            GameObject mGameObject = new GameObject("mono");
            instance = mGameObject.AddComponent<DelayTool>();
        }
        instance.delay(time, callback);
    }

    public void delay(float time, delayCallBack callback)
    {
        delayUnit _temp;
        _temp = new delayUnit();
        _temp.callback = callback;
        _temp.time = time;
        _callList.Add(_temp);
    }


    private void Update()
    {
        int callcount = _callList.Count;
        // Iterates backwards so RemoveAt does not shift entries still to be visited. Delays added
        // by a callback land beyond callcount and start counting next frame.
        for (int i = callcount - 1; i >= 0; i--)
        {
            delayUnit _temp = _callList[i];
            // Scaled frame time, so delays stop while Time.timeScale is 0. A delay of zero or less
            // fires on the next Update.
            _temp.time -= Time.deltaTime;
            if (_temp.time <= 0)
            {
                _temp.callback();
                _callList.RemoveAt(i);
            }
            else {
                // delayUnit is a struct, so the reduced time has to be written back.
                _callList[i] = _temp;
            }
        }


    }





}
