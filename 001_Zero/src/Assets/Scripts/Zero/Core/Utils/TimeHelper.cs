using UnityEngine;

namespace Assets.Scripts.Zero.Core.Utils
{
    /// <summary>
    /// The frame time, taken once a frame by Main.Update before the managers run.
    /// </summary>
    public static class TimeHelper
    {
        public static float curDeltaTime { get; private set; }

        public static void Update()
        {
            curDeltaTime = Time.deltaTime;
        }
    }
}
