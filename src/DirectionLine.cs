/*
 * Draws an aiming line of child segments from the ball in a grid direction. direction rotates the
 * line to that direction, then steps outward from the ball's rounded grid cell. Each segment is
 * shown until Level reports something deadly at its cell; that segment and all those beyond it are
 * hidden. Start caches Level from the object named MotherBrain and hides the line.
 */
using UnityEngine;

public class DirectionLine : MonoBehaviour
{
    public int length = 0;
    private Level levelController;
    // Use this for initialization
    void Start () {
        levelController = GameObject.Find("MotherBrain").GetComponent<Level>();
        disableLine();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool isEnabled()
    {
        return transform.gameObject.activeSelf;
    }

    public void enableLine()
    {
        transform.gameObject.SetActive(true);
    }

    public void disableLine()
    {
        transform.gameObject.SetActive(false);
    }

    public void direction(int horizontalDirection, int verticalDirection)
    {
        // For example, (0, 1) gives 90 degrees about Z and (-1, 0) gives 180.
        float angle = Mathf.Atan2(verticalDirection, horizontalDirection) * Mathf.Rad2Deg; 
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);

        int ballPosX = (int)Mathf.Round(transform.parent.position.x);
        int ballPosY = (int)Mathf.Round(transform.parent.position.y);
        bool impact = false;
        for(int i = 0; i < transform.childCount; i++)
        {
            if (!impact)
            {
                // Child i checks the cell i + 1 steps away: with the ball at (2, 3) and direction
                // (1, 0), child 0 checks (3, 3) and child 1 checks (4, 3).
                if (!levelController.isSomethingDeadlyAtPos(ballPosX + (( i + 1 ) * horizontalDirection), ballPosY + ((i + 1) * verticalDirection)))
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    impact = true;
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void transparency(float alpha)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Tints every segment white with the given alpha, replacing any color set before.
            transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        }
    }
}
