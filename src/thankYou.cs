/*
 * Shows the thank-you popup once when States.gameCompleted is raised, clearing that flag and
 * mirroring the popup's visibility into States.PopupUI.
 */
using UnityEngine;

public class thankYou : MonoBehaviour {
    public GameObject thankYouUI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (States.gameCompleted == true)
        {
            if (thankYouUI.activeSelf == false)
            {
                this.showThankYouUI(true);
                States.gameCompleted = false;
            }
            
        }
	}

    public void showThankYouUI(bool Boolean)
    {
        States.PopupUI = Boolean;
        this.thankYouUI.SetActive(Boolean);
    }
}
