/*
 * Counts moves: moved is armed while Movement reports standing still, and the first moving frame
 * after that adds one and writes the total to the Text on moveCounterUI, so each stop-then-go
 * counts once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountMoves : MonoBehaviour {

    public Movement movecontroler;
    public bool moved = false;
    private int moveCount = 0;
    public RectTransform moveCounterUI;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (movecontroler.getMoving())
        {
            if (moved)
            {
                moveCount = moveCount + 1;
                moveCounterUI.GetComponent<Text>().text = "" + moveCount;
                moved = false;
            }
        } else
        {
            moved = true;
        }
    }
}
