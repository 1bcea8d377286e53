using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class restart : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Marks the round as lost, not won, and asks Level to begin the level again.
    /// </summary>
    public void reset()
    {
        States.won = false;
        States.lost = true;
        Level.levelBegin = true;
    }
}
