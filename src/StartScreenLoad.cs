using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StartScreenLoad : MonoBehaviour {


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void loadNextScene() {
        StartCoroutine(LoadLevel(1));
    }

    /// <summary>
    /// Loads the scene at the given build index asynchronously; loadNextScene always passes 1.
    /// </summary>
    IEnumerator LoadLevel(int levelNumber) {
        AsyncOperation async = SceneManager.LoadSceneAsync(levelNumber);
        yield return async;
    }
}
