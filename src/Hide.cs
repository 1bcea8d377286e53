/*
 * Disables this object's MeshRenderer at start, so the object is invisible while it stays active.
 */
using UnityEngine;



public class Hide : MonoBehaviour {



	void Start () {

		transform.gameObject.GetComponent<MeshRenderer>().enabled = false;



	}



	void Update () {



	}

}
