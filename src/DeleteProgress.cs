using UnityEngine;

public class DeleteProgress : MonoBehaviour {
    public RectTransform confirmationScreen;
    public Transform hideUI;
    public Transform canvasUI;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// PopupUI follows whether the confirmation screen is visible.
    /// </summary>
    public void showConfirmationScreen(bool Boolean) {
        States.PopupUI = Boolean;
        confirmationScreen.gameObject.SetActive(Boolean);
    }
}
