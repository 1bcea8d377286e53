using UnityEngine;
using System;

public class RefillHints : MonoBehaviour {

    public GameObject hintRefillUI;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Pressing H or a new day refills hints below the default up to it and saves them.
        if (Input.GetKey(KeyCode.H) || States.newDay) {
            if (States.hints < States.hintAmountDefault) {
                States.hints = States.hintAmountDefault;
                PlayerPrefs.SetInt("Hints", States.hints);
            }
        }

    }

    /// <summary>
    /// PopupUI follows whether the refill panel is visible.
    /// </summary>
    public void showHintRefillUI(bool Boolean) {
        States.PopupUI = Boolean;
        hintRefillUI.SetActive(Boolean);
    }


}
