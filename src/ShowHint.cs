/*
 * Shows hints when at least one is left: non-premium players must see an ad first and get the
 * connection screen when none is ready, while premium players skip the ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowHint : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void showHint() {
        if (States.hints > 0) {
            if (Advertisement.IsReady() && !States.isPremium) {
                Advertisement.Show();
                States.amountOfResetsOnLevel = 0;
                // The level's reset count is cleared before the MotherBrain object's Hints
                // component shows the hints.
                GameObject.Find("MotherBrain").GetComponent<Hints>().showHints();
            }

            else if (!Advertisement.IsReady() && !States.isPremium) {
                // - Ad Not Available
                transform.parent.gameObject.GetComponent<generalMenu>().connectionScreenActive(true);
            }
            if (States.isPremium) {
                States.amountOfResetsOnLevel = 0;
                GameObject.Find("MotherBrain").GetComponent<Hints>().showHints();
            }
        }
    }
}
