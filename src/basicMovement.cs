/*
 * Moves a barrel across a tile grid kept by a Level. A push direction set through bounce()
 * becomes, on the next Update, a roll toward the tile just before the first blocker, followed by a
 * short bounce back from the impact point, and the Level's tile map is updated at each step. At
 * the end of a roll the push may pass to a barrel it hit, either as a new roll or as a tip-over
 * through rotateBounce. rollInWaterHole instead rolls it to a given spot while rescaling it and
 * clearing deadly tiles under it. Every phase is driven by flags and timers advanced in Update, so
 * callers only set state and the frame loop makes the motion.
 */
using UnityEngine;

public class basicMovement : MonoBehaviour
{

    //block properties
    Vector2 blockPos = new Vector2(0, 0);

    /// <summary>
    /// These are the roll endpoints: moveEndPos is the impact point half a tile short of the
    /// blocker, and moveEndPos2 is the rest tile a whole tile short; the bounce runs from the first
    /// to the second.
    /// </summary>
    Vector3 moveStartPos = new Vector3(0f, 0f, 0f);
    Vector3 moveEndPos = new Vector3(0f, 0f, 0f);
    Vector3 moveEndPos2 = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// A nonzero push direction makes the next Update plan exactly one roll, after which both
    /// values are zeroed again.
    /// </summary>
    int horizontalDirection = 0;
    int verticalDirection = 0;

    /// <summary>
    /// A push that arrives while rolling or bouncing is parked here, and it is only taken over
    /// inside the bounce phase.
    /// </summary>
    int horizontalDirectionStore = 0;
    int verticalDirectionStore = 0;

    public AnimationCurve moveCurve;

    public Level levelController;

    bool rollToPos = false;

    /// <summary>
    /// ballMoveTime is a speed factor that grows during a roll and returns to 1 at its end;
    /// currentBallMoveTime is the progress fed into moveCurve.
    /// </summary>
    private float ballMoveTime = 1f;
    private float currentBallMoveTime = 0f;

    bool isInWater = false;

    public AnimationCurve bounceCurve;
    bool isBounce = false;
    private float currentBallLerpTime = 0f;


    public AnimationCurve scaleCurve;
    /// <summary>
    /// setScale is never assigned, so it stays zero; while startScale equals endScale the scale
    /// animation is off.
    /// </summary>
    Vector3 setScale = new Vector3(0f, 0f, 0f);
    Vector3 startScale = new Vector3(0f, 0f, 0f);
    Vector3 endScale = new Vector3(0f, 0f, 0f);
    private float currentBallScaleLerpTime = 0f;


    int horizontalRotation = 0;
    int verticalRotation = 0;
    float speedRotation = 4.5f;
    bool isRollingOver = false;

    public bool impactFirst = false;

    public bool bouncePlayed = false;
    public AudioClip bounceSounds_MiddleBarrel;
    public AudioClip bounceSounds_LongBarrel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (horizontalDirection != 0 || verticalDirection != 0)
        {
            int posx = (int)Mathf.Round(transform.position.x);
            int posy = (int)Mathf.Round(transform.position.y);
            // blockPos is the tile the level returns for this start and direction, and it is
            // treated as the blocker.
            blockPos = levelController.nextBlockFromPos(posx, posy, horizontalDirection, verticalDirection);

            moveStartPos = transform.position;
            // Example: a barrel at (2,3) pushed with (1,0) toward a blocker at (6,3) gets
            // moveEndPos (5.5,3) and moveEndPos2 (5,3).
            moveEndPos = new Vector3(blockPos.x - (float)horizontalDirection / 2, blockPos.y - (float)verticalDirection / 2, transform.position.z);
            moveEndPos2 = new Vector3(blockPos.x - horizontalDirection, blockPos.y - verticalDirection, transform.position.z);

            GameObject foundObject = levelController.getFirstObjectInDirection(posx, posy, horizontalDirection, verticalDirection);

            // If the first object in the way is a Crack that is already cracked, the barrel frees
            // its rest tile instead of claiming it.
            bool crackIsBroken = false;

            if (foundObject != null)
            {
                if (foundObject.tag == "Crack")
                {
                    crackIsBroken = foundObject.GetComponent<Crack>().isCracked;
                }
            }

            // The rest tile is claimed before the roll starts, so the map already shows the barrel
            // where it will stop.
            if (levelController.isBlockAtPos((int)blockPos.x, (int)blockPos.y) && !crackIsBroken)
            {
                levelController.setObjectAtPos((int)Mathf.Round(moveEndPos2.x), (int)Mathf.Round(moveEndPos2.y), Level.Tile.Barrel, this.gameObject);
            }
            else if (crackIsBroken)
            {
                levelController.setEmptyAtPos((int)Mathf.Round(moveEndPos2.x), (int)Mathf.Round(moveEndPos2.y));
            }


            horizontalDirection = 0;
            verticalDirection = 0;

            rollToPos = true;
            bouncePlayed = false;
        }

        // While sinking, any deadly tile under the barrel's rounded position is cleared every
        // frame.
        if (isInWater)
        {
            int posx = (int)Mathf.Round(transform.position.x);
            int posy = (int)Mathf.Round(transform.position.y);

            if (levelController.isSomethingDeadlyAtPos(posx, posy))
            {
                levelController.setEmptyAtPos(posx, posy);
            }
        }

        if (rollToPos)
        {
            float totalDistance = Vector3.Distance(moveStartPos, moveEndPos);
            float distanceMoved = Vector3.Distance(transform.position, moveStartPos);

            int posxnow = (int)Mathf.Round(transform.position.x);
            int posynow = (int)Mathf.Round(transform.position.y);

            // Progress grows by 4 / totalDistance per second, times ballMoveTime. At factor 1, a
            // 2-unit roll reaches progress 1 in half a second, and the acceleration below shortens
            // that.
            currentBallMoveTime += (Time.deltaTime / (totalDistance/4)) * ballMoveTime;

            float x = moveCurve.Evaluate(currentBallMoveTime);
            transform.position = Vector3.Lerp(moveStartPos, moveEndPos, x);


            // The factor grows by 4.4 per second and stops growing once it passes 5.
            if (ballMoveTime <= 5.0f)
            {
                ballMoveTime += 4.4f * Time.deltaTime;
            }
            // Normalizing and then truncating to int gives a unit step such as (1,0) for an
            // axis-aligned roll.
            Vector2 direction = new Vector2(moveEndPos.x - moveStartPos.x, moveEndPos.y - moveStartPos.y);
            direction.Normalize();
            Level.Tile tileInDirection = levelController.getFirstTypeInDirection(posxnow, posynow, (int)direction.x, (int)direction.y);

            if (tileInDirection != Level.Tile.Hole)
            {
                // Longer rolls start the sound earlier and with a wider pitch range; rolls under 4
                // play it just before the end. Only one sound per roll thanks to bouncePlayed.
                if (totalDistance > 1 && totalDistance < 4 && !bouncePlayed && totalDistance - distanceMoved < 0.2f)
                {
                    // Example: a 3-unit roll plays its sound once less than 0.2 units remain, at a
                    // pitch between 0.5 and 0.6.
                    gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.6f);
                    gameObject.GetComponent<AudioSource>().PlayOneShot(bounceSounds_LongBarrel);
                    bouncePlayed = true;
                }
                else if (totalDistance >= 4 && totalDistance < 7 && !bouncePlayed && totalDistance - distanceMoved < 2f)
                {
                    gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.7f);
                    gameObject.GetComponent<AudioSource>().PlayOneShot(bounceSounds_LongBarrel);
                    bouncePlayed = true;
                }
                else if (totalDistance > 6 && !bouncePlayed && totalDistance - distanceMoved < 2f)
                {
                    gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.8f);
                    gameObject.GetComponent<AudioSource>().PlayOneShot(bounceSounds_LongBarrel);
                    bouncePlayed = true;
                }
            }

            // The roll ends when the curve value reaches 1, and speed and progress are reset for
            // the next push.
            if (x >= 1)
            {
                ballMoveTime = 1;
                currentBallMoveTime = 0;
                rollToPos = false;
                // The barrel bounces back to the tile it was registered at, whichever way it rolled.
                if (levelController.isBlockAtPos((int)Mathf.Round(moveEndPos2.x), (int)Mathf.Round(moveEndPos2.y)))
                {
                    // Starting the bounce resets its timers. startScale takes the zero setScale,
                    // which stops the scale animation unless rollInWaterHole changed endScale.
                    isBounce = true;
                    startScale = setScale;
                    currentBallScaleLerpTime = 0f;
                    currentBallLerpTime = 0f;

                    //check if there is barrel to collide
                    if (levelController.getObjectTypeAtPos((int)Mathf.Round(blockPos.x), (int)Mathf.Round(blockPos.y)) == Level.Tile.Barrel)
                    {
                        GameObject otherBarrel = levelController.getObjectAtPos((int)Mathf.Round(blockPos.x), (int)Mathf.Round(blockPos.y));
                        // differenceX and differenceY point from the hit barrel back toward this one,
                        // so their negation is the push direction.
                        int differenceX = (int)(Mathf.Round(moveEndPos2.x) - Mathf.Round(blockPos.x));
                        // Example: resting at (5,3) against a barrel at (6,3) gives (-1,0), so the
                        // other barrel is pushed with (1,0).
                        int differenceY = (int)(Mathf.Round(moveEndPos2.y) - Mathf.Round(blockPos.y));

                        // With an x angle of 0, a z angle of 90 or 270 accepts only vertical
                        // pushes (differenceX 0), and a z angle of 0 or 180 only horizontal ones;
                        // any other z angle passes nothing on.
                        if (Mathf.Round(otherBarrel.transform.localEulerAngles.x) == 0)
                        {
                            if (Mathf.Round(otherBarrel.transform.localEulerAngles.z) == 90 || Mathf.Round(otherBarrel.transform.localEulerAngles.z) == 270)
                            {
                                if (differenceX == 0)
                                {
                                    otherBarrel.transform.GetComponent<basicMovement>().bounce(-differenceX, -differenceY);
                                }
                            }
                            if (Mathf.Round(otherBarrel.transform.localEulerAngles.z) == 0 || Mathf.Round(otherBarrel.transform.localEulerAngles.z) == 180)
                            {
                                if (differenceY == 0)
                                {
                                    otherBarrel.transform.GetComponent<basicMovement>().bounce(-differenceX, -differenceY);
                                }
                            }
                        }
                        else if (Mathf.Round(otherBarrel.transform.localEulerAngles.x) == 90)
                        {
                            // An x angle of 90 turns the hit into a tip-over instead of a roll.
                            otherBarrel.transform.GetComponent<basicMovement>().rotateBounce(-differenceX, -differenceY);
                        }
                    }
                }
            }
        }

        if (startScale != endScale)
        {
            float totalDistance = Vector3.Distance(moveStartPos, moveEndPos);

            // The scale speed is inverse to the roll distance: for a 2-unit roll, progress grows
            // by 5 per second.
            currentBallScaleLerpTime += Time.deltaTime / (totalDistance / 10);

            float x2 = scaleCurve.Evaluate(currentBallScaleLerpTime);
            transform.localScale = Vector3.Lerp(startScale, endScale, x2);
        }

        if (isBounce)
        {
            // Bounce progress is plain elapsed seconds fed into bounceCurve, moving the barrel
            // from the impact point back to the rest tile.
            currentBallLerpTime += Time.deltaTime;
            float x = bounceCurve.Evaluate(currentBallLerpTime);

            transform.position = Vector3.Lerp(moveEndPos, moveEndPos2, x);

            // A parked push cuts the bounce short: the barrel frees its tile and takes over the
            // stored direction, which the next Update turns into a new roll.
            if (horizontalDirectionStore != 0 || verticalDirectionStore != 0)
            {
                x = 1;
                int posx = (int)Mathf.Round(transform.position.x);
                int posy = (int)Mathf.Round(transform.position.y);
                levelController.setEmptyAtPos(posx, posy);

                horizontalDirection = horizontalDirectionStore;
                verticalDirection = verticalDirectionStore;
                horizontalDirectionStore = 0;
                verticalDirectionStore = 0;
            }

            if (x >= 1)
            {
                isBounce = false;
            }
        }

        // This turns the barrel by 4.5 degrees each frame about (verticalRotation,
        // -horizontalRotation, 0), around a pivot 0.63 further along z. Both components are zero
        // except between rotateBounce and stopMoving.
        transform.RotateAround(new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.630f), new Vector3(verticalRotation, -horizontalRotation, 0), speedRotation);

        if (isRollingOver)
        {
            // The tip-over ends either when the x angle drops below 2 or passes 90, snapping the
            // barrel flat, or when x reaches 90 with y between 90 and 270, snapping it to z 90.
            if (transform.eulerAngles.x < 2 || transform.eulerAngles.x > 90)
            {
                stopMoving();
                this.transform.eulerAngles = new Vector3(0, 0, 0);
                isRollingOver = false;
            }
            if (Mathf.Round(transform.eulerAngles.x) == 90)
            {
                if (transform.eulerAngles.y > 90)
                {
                    if (transform.eulerAngles.y < 270)
                    {
                        stopMoving();
                        this.transform.eulerAngles = new Vector3(0, 0, 90);
                        isRollingOver = false;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Clears the push and the rotation, then registers the barrel at its rounded position.
    /// </summary>
    public void stopMoving()
    {
        horizontalDirection = 0;
        verticalDirection = 0;
        horizontalRotation = 0;
        verticalRotation = 0;
        int posx = (int)Mathf.Round(transform.position.x);
        int posy = (int)Mathf.Round(transform.position.y);
        levelController.setObjectAtPos(posx, posy, Level.Tile.Barrel, this.gameObject);
    }

    /// <summary>
    /// Frees the tile the barrel was registered at: the last rest tile, or the current tile if
    /// moveEndPos2 still equals moveStartPos. It then reuses the roll phase to reach pos at depth
    /// 0.75, scaling toward (1.1, 0.47, 0.96); both end points are equal, so a later bounce covers
    /// no distance.
    /// </summary>
    public void rollInWaterHole(Vector3 pos)
    {
        if (moveEndPos2 != moveStartPos)
        {
            levelController.setEmptyAtPos((int)Mathf.Round(moveEndPos2.x), (int)Mathf.Round(moveEndPos2.y));
        }
        else
        {
            levelController.setEmptyAtPos((int)Mathf.Round(transform.position.x), (int)Mathf.Round(transform.position.y));

        }

        rollToPos = true;
        isInWater = true;



        moveStartPos = transform.position;
        moveEndPos = new Vector3(pos.x, pos.y, 0.75f);
        moveEndPos2 = moveEndPos;

        startScale = transform.localScale;
        endScale = new Vector3(1.1f, 0.47f, 0.96f);

    }

    public void setPos(Vector3 pos)
    {
        this.transform.position = pos;
    }

    /// <summary>
    /// An idle barrel takes the push and frees its tile at once. A busy one parks the push, and a
    /// second push while busy overwrites the first.
    /// </summary>
    public void bounce(int impactPosx, int impactPosy)
    {
        if (!rollToPos && !isBounce)
        {
            horizontalDirection = impactPosx;
            verticalDirection = impactPosy;
            int posx = (int)Mathf.Round(transform.position.x);
            int posy = (int)Mathf.Round(transform.position.y);
            levelController.setEmptyAtPos(posx, posy);
        }
        else
        {
            horizontalDirectionStore = impactPosx;
            verticalDirectionStore = impactPosy;
        }

    }

    /// <summary>
    /// Claims the neighbouring tile in the push direction immediately, before the rotation plays
    /// out; stopMoving later re-registers the barrel at its final rounded position.
    /// </summary>
    public void rotateBounce(int impactPosx, int impactPosy)
    {
        horizontalRotation = impactPosx;
        verticalRotation = impactPosy;
        isRollingOver = true;
        int posx = (int)Mathf.Round(transform.position.x);
        int posy = (int)Mathf.Round(transform.position.y);
        levelController.setEmptyAtPos(posx, posy);
        levelController.setObjectAtPos(posx + horizontalRotation, posy + verticalRotation, Level.Tile.Barrel, this.gameObject);

    }

    /// <summary>
    /// Reports whether a roll is in progress; the value is false during the bounce.
    /// </summary>
    public bool getRollToPos()
    {
        return rollToPos;
    }
}
