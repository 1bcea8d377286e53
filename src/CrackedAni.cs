using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Animation-event receiver on the crack child.
/// </summary>
public class CrackedAni : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Called at the end of the crack animation. It turns the parent tile into a hole.
    /// </summary>
    public void isCracking()
    {
        transform.parent.GetComponent<Crack>().isCracking = false;
        transform.parent.GetComponent<Crack>().isCracked = true;
    }
}
