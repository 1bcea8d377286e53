/*
 * Animates the ball dropping into place at level start. startingBallPos records the resting point
 * and setFallingPos gives the start point and a delay; after that delay Update eases between the
 * two along ballCurve. While it falls, InsideCameraView is off and Movement is flagged as moving.
 * On landing both are restored, touch input is reset and Level.levelBegin is set, and a bounce
 * sound plays once just before the end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BallFall : MonoBehaviour {
    private bool isFalling = false;
    private float currentBallLerpTime = 0;
    private Vector3 ballPosMoved = new Vector3(0, 0, -3);
    private Vector3 ballPos = new Vector3(0, 0, 0);
    public AnimationCurve ballCurve;
    public float speed = 0;
    private float time = 0;
    private float timeDelay = 0;
    private bool bouncePlayed = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isFalling)
        {
            time += Time.deltaTime;
            if (time > timeDelay)
            {
                // The renderer is turned on only once the delay has passed, so the ball stays
                // hidden until it actually starts to move.
                transform.gameObject.GetComponent<Renderer>().enabled = true;
                transform.gameObject.GetComponent<InsideCameraView>().enabled = false;
                currentBallLerpTime += Time.deltaTime * speed;
                float lerpTime = ballCurve.Evaluate(currentBallLerpTime);
                transform.position = Vector3.Lerp(ballPosMoved, ballPos, lerpTime);
                // The bounce plays as the curve passes 0.9, a little before landing; bouncePlayed
                // limits it to one play.
                if (lerpTime > 0.9f && !bouncePlayed)
                {
                    transform.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.7f);
                    transform.GetComponent<AudioSource>().PlayOneShot(transform.gameObject.GetComponent<Movement>().bounceSounds_Long);    
                    bouncePlayed = true;
                }
                // The fall ends only when the curve's value reaches 1, so ballCurve must end at 1
                // or more or the ball never hands control back.
                if (lerpTime >= 1f)
                {
                    isFalling = false;
                    transform.gameObject.GetComponent<InsideCameraView>().enabled = true;
                    transform.gameObject.GetComponent<Movement>().setMoving(false);
                    transform.gameObject.GetComponent<Movement>().resetFirstTouchInputPos();
                    Level.levelBegin = true;
                }
            }
        }
    }

    public bool getIsFalling()
    {
        return isFalling;
    }

    public void setSpeed(float ballSpeed)
    {
        speed = ballSpeed;
    }

    public float getSpeed()
    {
        return speed;
    }

    /// <summary>
    /// Must run while the ball is at its resting spot, before the fall starts moving it, because
    /// this position is the end point of the lerp.
    /// </summary>
    public void startingBallPos()
    {
        ballPos = transform.position;
    }


    /// <summary>
    /// The parameter ballPos is the start point of the drop and goes to ballPosMoved; it shadows
    /// the field of the same name, which holds the landing point.
    /// </summary>
    public void setFallingPos(Vector3 ballPos, float delay)
    {
            transform.gameObject.GetComponent<InsideCameraView>().enabled = false;
            transform.gameObject.GetComponent<Movement>().setMoving(true);
            timeDelay = delay;
            ballPosMoved = ballPos;
            isFalling = true;
    }
}
