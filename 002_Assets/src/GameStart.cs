/*
 * Loads the UGameStart scene asynchronously. It then adds the Assets.Scripts.Zero.Main type from
 * Global.Assembly to the main camera and destroys its own object.
 */
using System.Collections;
using System.Reflection;
using Assets.Plugins.Scripts.Zero.Common;
using Plugins.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(GameStartLoad());
    }

    IEnumerator GameStartLoad()
    {
        SimpleLogger.instance.Info("开始启动游戏");
        var loadOperation = SceneManager.LoadSceneAsync("UGameStart");
        yield return loadOperation;

        // The loaded scene must contain a main camera, or this line throws.
        GameObject mainCamGO = Camera.main.gameObject;
        mainCamGO.AddComponent(Global.Assembly.GetType("Assets.Scripts.Zero.Main"));

        GameObject.Destroy(gameObject);
    }
}
