/*
 * Reloads the application from scratch. Restart shows the loading overlay and creates a persistent
 * object; its Start coroutine loads the "Application" scene in single mode and then destroys that
 * object. DontDestroyOnLoad keeps the object alive while the load replaces the current scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.context.impl;

namespace alsanor.spiritbubbles.application
{

    public class RestartApplication : MonoBehaviour
    {
        public static void Restart()
        {
            GameObject restartApplicationGO = new GameObject("RestartApplication");
            DontDestroyOnLoad(restartApplicationGO);
            LoadingRoot.Show();

            restartApplicationGO.AddComponent<RestartApplication>();
        }

        IEnumerator Start()
        {
            yield return SceneManager.LoadSceneAsync("Application");
            Destroy(gameObject);
        }
    }

}
