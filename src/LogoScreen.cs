/*
 * Waits timeToNextScreen seconds after start, then shows the given UI object and hides this
 * object, so one screen hands over to the next on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class LogoScreen : MonoBehaviour {

    public float timeToNextScreen;
    public RectTransform UIObject;

    void Start () {

        StartCoroutine(showScreenTimed(timeToNextScreen, UIObject));

    }

    void Update () {



    }

    public IEnumerator showScreenTimed(float time, RectTransform UIObject)
    {
        yield return new WaitForSeconds(time);
        UIObject.gameObject.SetActive(true);
        transform.gameObject.SetActive(false);
    }

}
