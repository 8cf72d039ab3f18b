using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on a "CoroutineMgr" object kept across
/// scene loads. The object is made again on the next call once destroyed (Main destroys it).
/// </summary>
public sealed class CoroutineMgr {
    static readonly CoroutineMgr _instance = new CoroutineMgr();
    public static CoroutineMgr instance { get { return _instance; } }

    CoroutineCore _core;

    public Coroutine StartCoroutine(IEnumerator routine) {
        if (_core == null) {
            GameObject go = new GameObject("CoroutineMgr");
            Object.DontDestroyOnLoad(go);
            _core = go.AddComponent<CoroutineCore>();
        }
        return _core.StartCoroutine(routine);
    }
}
