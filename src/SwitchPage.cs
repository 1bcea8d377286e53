/*
 * Steps the world selection left and right, from arrow keys or buttons, and recolors the
 * level-select scene for the chosen world. nextPage and previousPage change
 * States.currentWorldSelected and call switchPage, which applies the world's floor and button
 * colors only when that world is available, then asks levelSelectController to refresh its UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchPage : MonoBehaviour {
    public List<GameObject> Pages = new List<GameObject>();
    public Color[] worldBGColor;
    public Color[] worldButtonColor;
    public Color World1BG;
    public Color World1Button;
    public Color World2BG;
    public Color World2Button;
    public Color World3BG;
    public Color World3Button;
    public LevelSelect levelSelectController;
    public GameObject Floor;
    public GameObject Floor2;
    public Material[] floor1;
    public Material[] floor1_2;


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyUp(KeyCode.LeftArrow)) {
            previousPage();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow)) {
            nextPage();
        }
    }

    /// <summary>
    /// currentWorldSelected is 1-based, so world 1 uses entry 0 of the color arrays; the second
    /// floor gets the same color darkened by 22.4%.
    /// </summary>
    public void switchPage() {
        if (States.currentWorldSelected <= States.worldsAvailable) {
            Floor.GetComponent<Renderer>().material.color = worldBGColor[States.currentWorldSelected - 1];
            Floor2.GetComponent<Renderer>().material.color = ChangeColorBrightness(worldBGColor[States.currentWorldSelected - 1], -0.224F);
            levelSelectController.active = worldButtonColor[States.currentWorldSelected - 1];
            levelSelectController.completedColor = worldButtonColor[States.currentWorldSelected - 1];
            levelSelectController.UIUpdate();
        }
    }

    public void nextPage() {
        if (States.currentWorldSelected - 1 < Pages.Count) {
            States.currentWorldSelected++;
            switchPage();
        }
    }

    public void previousPage() {
        // The selection never drops below 1.
        if (States.currentWorldSelected - 1 > 0) {
            States.currentWorldSelected--;
            switchPage();
        }
    }

    private void hideAllPages() {
        foreach (GameObject page in Pages) {
            page.SetActive(false);
        }
    }

    /// <summary>
    /// Negative factors scale each channel toward black and positive ones move it toward white by
    /// that fraction, while alpha is kept; for example, a red of 0.5 becomes 0.388 with -0.224 and
    /// 0.6 with 0.2.
    /// </summary>
    public static Color ChangeColorBrightness(Color color, float correctionFactor) {
        var red = color.r;
        var green = color.g;
        var blue = color.b;

        if (correctionFactor < 0) {
            correctionFactor = 1 + correctionFactor;
            red *= correctionFactor;
            green *= correctionFactor;
            blue *= correctionFactor;
        } else {
            red = (1 - red) * correctionFactor + red;
            green = (1 - green) * correctionFactor + green;
            blue = (1 - blue) * correctionFactor + blue;
        }

        return new Color(red, green, blue, color.a);
    }
}
