/*
 * Loads a named scene in the background from Start and holds its activation until `laziness`
 * seconds of scaled time have passed, activating immediately when `laziness` is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LazySceneStarter : MonoBehaviour
{
    public string sceneName;
    public float laziness;

    AsyncOperation async;

    private void Start()
    {
        StartCoroutine(loadSceneAsync());
    }

    private IEnumerator loadSceneAsync()
    {
        async = SceneManager.LoadSceneAsync(sceneName);
        // Activation stays blocked during the wait, so the current scene keeps running while the
        // new one loads.
        async.allowSceneActivation = false;
        if (!laziness.Equals(0))
        {
            yield return new WaitForSeconds(laziness);
            async.allowSceneActivation = true;
        }
        else
        {
            async.allowSceneActivation = true;
        }
    }
}
