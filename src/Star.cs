/*
 * Acts as a level's collectible diamond: it deletes itself if that level's diamond was already
 * collected, and on Player contact sets States.gotDiamond, plays its sound from under MotherBrain
 * and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Star : MonoBehaviour {

    public GameObject SoundModule;

    void Start() {

        if (States.levelAllDiamonds[SceneManager.GetActiveScene().buildIndex - States.levelsBeforeStart] == true) {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider objectHit) {

        if (objectHit.transform.tag == "Player") {
            States.gotDiamond = true;
            SoundModule.transform.parent = GameObject.Find("MotherBrain").transform;
            SoundModule.GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }

    }
}
