/*
 * Plays the drop-in animation for a block. The start point comes from setFallingPos, the rest
 * point from startingBlockPos, and the motion follows wallCurve after a delay. Start first deepens
 * the block's Z scale by its height. Once it lands, the component disables itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BlockFall : MonoBehaviour
{
    private bool isFalling = false;
    private float currentWallLerpTime;
    private Vector3 blockPosMoved = new Vector3(0, 0, -3);
    private Vector3 blockPos = new Vector3(0, 0, 0);
    public AnimationCurve wallCurve;
    public float speed;
    private float time = 0;
    private float timeDelay = 0;
    public BallCollsionSound collisionSoundController;
    // Use this for initialization
    void Start ()
    {
        // Adds (15 - y) / 100 to the Z scale: a block at y = 5 gains 0.1, and one above y = 15
        // gets thinner.
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z + (15 - transform.position.y) / 100);

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isFalling)
        {
            time += Time.deltaTime;
            if (time > timeDelay)
            {
                currentWallLerpTime += Time.deltaTime * speed;
                float lerpTime = wallCurve.Evaluate(currentWallLerpTime);
                transform.position = Vector3.Lerp(blockPosMoved, blockPos, lerpTime);


                if (lerpTime >= 1f)
                {
                    isFalling = false;
                    // Disabling the component stops Update, so the idle branch below, which resets
                    // the shared fall speed and marks the block static, runs only before the drop
                    // starts.
                    transform.GetComponent<BlockFall>().enabled = false;
                }

                if (lerpTime > 0.01f)
                {
                    transform.gameObject.GetComponent<Renderer>().enabled = true;
                }

            }
        } else
        {
            States.tempBlockFallSpeed = 2f;
            transform.gameObject.isStatic = true;
        }
    }

    public void setSpeed(float fallSpeed)
    {
        speed = fallSpeed;
    }

    public float getSpeed()
    {
        return speed;
    }

    public void startingBlockPos()
    {
        blockPos = transform.position;
    }

    public void setFallingPos(Vector3 fallPos, float delay)
    {
        timeDelay = delay;
        blockPosMoved = fallPos;
        isFalling = true;
    }
}
