using UnityEngine;

//Deletes Level Until It Gets Recalled From Stage Selection

public class ClearLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Removes this object while U is held.
        if (Input.GetKey(KeyCode.U)) {
            Destroy(gameObject);
        }
	}
}
