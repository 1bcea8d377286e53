/*
 * Shows hint text: the reset message whenever States.restartHelperTriggered is set, and on the
 * first level the swipe message. The swipe message stays until the player moves after the level
 * begins, which sets didHelperTask so it is not shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HelperText : MonoBehaviour {

    public RectTransform HelpText;
    private Movement movecontroller;

	// Use this for initialization
	void Start () {
        movecontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>();
    }

    // Update is called once per frame
    void Update () {
        if (States.restartHelperTriggered)
        {
            HelpText.gameObject.SetActive(true);
            HelpText.GetComponent<Text>().text = "Press reset when stuck";
        }
        // This runs after the reset check, so on the first level the swipe message overwrites the
        // reset text in the same frame.
        if (SceneManager.GetActiveScene().buildIndex == States.levelsBeforeStart && !States.didHelperTask)
        {
            HelpText.gameObject.SetActive(true);
            HelpText.GetComponent<Text>().text = "Swipe to move";
            if (movecontroller.getMoving() == true && Level.levelBegin == true)
            {
                HelpText.gameObject.SetActive(false);
                States.didHelperTask = true;
            }
        }
    }
}
