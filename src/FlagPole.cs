/*
 * Makes the flag in the hole fly away once play starts. On the first frame the player moves, while
 * not falling, with the level not completed and not exiting, it moves its shadow child out to the
 * parent. After timeDelay it eases the flag 17 units upward along flagCurve, hides the shadow once
 * the motion begins, and deactivates the flag when the curve reaches 1. Start also picks the flag
 * sprite from the level's place in its world.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlagPole : MonoBehaviour {
    private Movement movementController;
    private BallFall ballFallController;

    public bool isFlying = false;
    private float currentFlagLerpTime;
    private Vector3 blockPosMoved = new Vector3(0, 0, 0);
    private Vector3 blockPos = new Vector3(0, 0, 0);
    public AnimationCurve flagCurve;
    private float speed = 1.2f;
    public float timeDelay = 2f;
    private float time;
    private GameObject shadow;
    public Sprite[] sprites;

    // Use this for initialization
    void Start () {
        movementController = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>();
        ballFallController = GameObject.FindGameObjectWithTag("Player").GetComponent<BallFall>();

        blockPos = transform.localPosition;
        blockPosMoved = new Vector3(blockPos.x, blockPos.y + 17, blockPos.z);

        // Levels repeat in groups of 17, so the offset wraps: a scene 20 past levelsBeforeStart
        // gives 20 % 17 = 3 and uses sprites[3].
        int levelNumber = (SceneManager.GetActiveScene().buildIndex - States.levelsBeforeStart) % 17;

        // Past the end of sprites, the flag keeps the sprite it already has.
        if (levelNumber < sprites.Length)
        {
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = sprites[levelNumber];
        }
    }

	// Update is called once per frame
	void Update ()
    {
       // isFlying is set only once, and a finished flag deactivates itself, so the flight never
       // restarts.
       if (!isFlying && movementController.getMoving() && !ballFallController.getIsFalling() && !States.isLevelCompleted && !States.exit)
       {
           isFlying = true;
           shadow = transform.GetChild(0).gameObject;
           // Moving the shadow to the parent leaves it in place while the flag rises, so it can be
           // hidden on its own.
           shadow.transform.parent = transform.parent;
            
       }

       if (isFlying)
       {
            time += Time.deltaTime;
            if (time > timeDelay)
            {
                currentFlagLerpTime += Time.deltaTime * speed;
                float lerpTime = flagCurve.Evaluate(currentFlagLerpTime);
                transform.localPosition = Vector3.Lerp(blockPos, blockPosMoved, lerpTime);
           
                if (lerpTime >= 1f)
                {
                    isFlying = false;
                    transform.gameObject.SetActive(false);
                }

                if (lerpTime > 0.01f && shadow.activeSelf)
                {
                    shadow.SetActive(false);
                }
            }
        }
    }
}
