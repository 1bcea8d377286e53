using UnityEngine;

/// <summary>
/// Test component with no behaviour.
/// </summary>
public class TestMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}

}
