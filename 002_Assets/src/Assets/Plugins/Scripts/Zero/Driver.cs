/*
 * Bootstraps the game: Awake caps the frame rate at 30 and keeps this object alive across scene
 * loads, then Start hands off to GameStart.
 */
using System.Reflection;
using Assets.Plugins.Scripts.Zero.Common;
using UnityEngine;

namespace Assets.Plugins.Scripts.Zero
{
    public class Driver : MonoBehaviour
    {
        private void Awake()
        {
            Application.targetFrameRate = 30;
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            OnGameStartHandler();
        }
        /// <summary>
        /// 加载 Assembly-CSharp 并直接进入游戏
        /// </summary>
        void OnGameStartHandler()
        {
            // This is set before GameStart is added, because GameStart looks up a type through
            // Global.Assembly.
            Global.Assembly = Assembly.Load("Assembly-CSharp");
            gameObject.AddComponent<GameStart>();
        }
    }
}
