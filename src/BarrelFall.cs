/*
 * Plays the same drop-in animation for a barrel. startingBlockPos records the resting point,
 * setFallingPos gives the start point and a delay, and Update eases from one to the other along
 * wallCurve. On landing it may lower the shared States.tempBlockFallSpeed to this barrel's speed.
 * While not falling, it resets that shared value to 2 and marks the object static every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BarrelFall : MonoBehaviour
{
    private bool isFalling = false;
    private float currentWallLerpTime;
    private Vector3 blockPosMoved = new Vector3(0, 0, -3);
    private Vector3 blockPos = new Vector3(0, 0, 0);
    public AnimationCurve wallCurve;
    public float speed;
    private float time = 0;
    private float timeDelay = 0;
    private bool bouncePlayed = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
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

                    // The shared speed is lowered only when this barrel is more than 0.4 slower
                    // and fewer than 5 sounds are playing; for example, from 2 a speed of 1.5 is
                    // recorded (1.6 > 1.5) but 1.7 is not.
                    if (States.tempBlockFallSpeed - 0.4f > speed && States.amountOfSoundsPlaying < 5)
                    {
                        States.tempBlockFallSpeed = speed;
                    }
                }

                // The renderer is turned on as soon as the curve leaves its start, so the barrel
                // appears only once it is moving.
                if (lerpTime > 0.01f)
                {
                    transform.gameObject.GetComponent<Renderer>().enabled = true;
                }
                
            }
        }
        else
        {
            // This also runs before setFallingPos is called, so any idle barrel puts the shared
            // speed back to 2 each frame.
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

    public bool getIsFalling()
    {
        return isFalling;
    }
    public void setFallingPos(Vector3 fallPos, float delay)
    {
        timeDelay = delay;
        blockPosMoved = fallPos;
        isFalling = true;
       
    }
}
