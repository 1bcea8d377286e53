using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds unlock settings by stars or diamonds; it has no behaviour of its own.
/// </summary>
public class UnlockLevel : MonoBehaviour {
    public bool isStars;
    public bool isDiamonds;
    public int UnlockStars;
    public int UnlockDiamond;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
}
