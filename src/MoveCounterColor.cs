using UnityEngine;
using System.Collections.Generic;

public class MoveCounterColor : MonoBehaviour {
    public List<Color> worldColor;

	// Use this for initialization
	void Start () {

        // The world number is 1-based, so world n uses worldColor[n - 1]; a missing color leaves
        // the shadow unchanged.
        if (worldColor.Count >= States.currentWorldSelected) {
            transform.gameObject.GetComponent<UnityEngine.UI.Shadow>().effectColor = worldColor[States.currentWorldSelected - 1];

        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
