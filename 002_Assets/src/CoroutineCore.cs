/*
 * Stops every coroutine running on this component when it is destroyed.
 */
using UnityEngine;


public sealed class CoroutineCore : MonoBehaviour {
    void OnDestroy() {
        StopAllCoroutines();
    }
}
