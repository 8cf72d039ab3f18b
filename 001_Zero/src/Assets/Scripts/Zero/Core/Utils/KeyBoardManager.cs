/*
 * Gives one shared keyboard component, built on a new GameObject the first time instance is read.
 */
using UnityEngine;

namespace Assets.Scripts.Zero.Core.Utils
{
    public class KeyBoardManager : MonoBehaviour
    {
        private static KeyBoardManager _instance;
        public static KeyBoardManager instance
        {
            get
            {
                // Also true once the component has been destroyed, so the next read builds a new
                // one.
                if (_instance == null)
                {
                    GameObject go = new GameObject("KeyBoardManager");
                    _instance = go.AddComponent<KeyBoardManager>();
                }
                return _instance;
            }
        }

        public void Init()
        {

        }
        void Update()
        {

        }
    }
}
