using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseMode : MonoBehaviour {

    public RectTransform chooseMode;

    // Use this for initialization
    void Start() {
        //check to see if existing levels have been completed and not yet freemoded
        if (States.levelCompleted.Count > 0 && Level.levelBegin == false ) {
            // The mode chooser is shown only for levels already completed.
            if (States.levelCompleted[SceneManager.GetActiveScene().buildIndex - States.levelsBeforeStart]) {
                chooseMode.gameObject.SetActive(true);
                Level.levelBegin = false;
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Stores the chosen mode, hides the chooser and starts the level.
    /// </summary>
    public void isFreeMode(bool freemode) {
        Level.freemode = freemode;
        chooseMode.gameObject.SetActive(false);
        Level.levelStart = true;
        Level.levelBegin = true;
    }
}
