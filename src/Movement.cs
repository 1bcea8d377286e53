/*
 * Turns touch swipes or arrow keys into one of four grid directions and animates a ball rolling
 * that way until the level reports a blocking cell. Update drives everything as a series of
 * phases: idle input sets a pending direction, a launch step computes the contact point and the
 * resting cell, the roll eases toward the contact point with growing speed, and the bounce eases
 * back to the resting cell. Input that arrives during a bounce or near the end of a roll is kept
 * in the Store fields, and the bounce phase turns it into the next launch. Other objects start
 * jumps, pushes, hole and water sequences through the public methods. The shared States flags stop
 * all of it once the level is won, lost or loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Movement : MonoBehaviour
{

	/// <summary>
	/// Minimum distance in screen pixels between press and release for a swipe to count. It is also
	/// the low end of the range over which the preview line fades in.
	/// </summary>
	public float MinSwipeLength = 5f;
	/// <summary>
	/// At or beyond this drag length the preview line is fully opaque. Between MinSwipeLength and
	/// this value its opacity rises linearly.
	/// </summary>
	public float MaxSwipeLength = 10f;
	/// <summary>
	/// Compared against the dot product of the normalized swipe with each axis. A swipe counts for
	/// an axis only when the dot exceeds this value.
	/// </summary>
	public float swipeRotation = 0.906f; //0.906f == about 25 degrees, higher to be supersensitive
	/// <summary>
	/// Seconds of dragging before the direction preview line appears. A touch released earlier is
	/// handled as a quick flick instead.
	/// </summary>
	public float lineTrigger = 2f;

	/// <summary>
	/// Cell returned by levelController.nextBlockFromPos for the current move. It places both end
	/// points and is checked for a barrel on impact.
	/// </summary>
	Vector2 blockPos = new Vector2(0, 0);

	/// <summary>
	/// Pending launch request, each -1, 0 or 1. The launch step in Update consumes it and resets
	/// both to zero.
	/// </summary>
	int horizontalDirection;
	int verticalDirection;

	/// <summary>
	/// Direction buffered while the ball is still bouncing or finishing a roll. The bounce phase
	/// moves it into the pending direction.
	/// </summary>
	int horizontalDirectionStore;
	int verticalDirectionStore;

	/// <summary>
	/// Direction shown by the preview line while dragging or holding shift. On touch it is
	/// committed when the finger is released.
	/// </summary>
	int horizontalDirectionTemp;
	int verticalDirectionTemp;

	/// <summary>
	/// True from a launch until the ball settles. While it is set, the idle input branch is
	/// skipped.
	/// </summary>
	bool ismoving;
	public AnimationCurve moveCurve;

	/// <summary>
	/// Start of the current roll animation; each launch resets it to the ball's position.
	/// </summary>
	Vector3 moveStartPos = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Contact point half a cell short of the blocking cell, where the roll ends and the bounce
	/// begins.
	/// </summary>
	Vector3 moveEndPos = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Cell in front of the block, where the bounce settles and where buffered input is checked for
	/// blocks.
	/// </summary>
	Vector3 moveEndPos2 = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// True while the roll phase runs.
	/// </summary>
	bool rollToPos;
	/// <summary>
	/// Progress along moveCurve for the roll. Shorter rolls advance it faster.
	/// </summary>
	float currentBallMoveTime;
	/// <summary>
	/// Speed multiplier for the roll, reset to 1 at each stop. It also sets jump height in bump.
	/// </summary>
	float ballMoveTime = 1f;
	public AnimationCurve bounceCurve;

	/// <summary>
	/// True while the ball eases from moveEndPos to moveEndPos2 along bounceCurve.
	/// </summary>
	bool isBounce;
	float currentBallLerpTime;

	/// <summary>
	/// Squashed scale computed at launch. It becomes startScale when the ball stops, so the scale
	/// phase relaxes it back to endScale.
	/// </summary>
	Vector3 setScale = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// The scale phase runs whenever startScale and endScale differ. Start sets both equal, so
	/// nothing animates until a stop or setPos changes startScale.
	/// </summary>
	Vector3 startScale = new Vector3(0f, 0f, 0f);
	Vector3 endScale = new Vector3(0f, 0f, 0f);
	float ballSizeX = 0.7f;
	float ballSizeZ = 0.7f;
	public AnimationCurve scaleCurve;
	float currentBallScaleLerpTime;

	/// <summary>
	/// True while a jump along z runs. Set by bump.
	/// </summary>
	public bool isBumped;
	public AnimationCurve jumpCurve;
	float currentBallJumpLerpTime;
	float ballBumpZDefault;
	float ballBumpZ;

	/// <summary>
	/// Limits each roll to at most one impact sound. It is cleared at every launch.
	/// </summary>
	bool bouncePlayed;

	public AnimationCurve fallCurve;

	/// <summary>
	/// Once rollInWaterHole sets this, the roll moves along z as well and ends in a loss. Nothing
	/// in this class clears it.
	/// </summary>
	bool isInWater;
	/// <summary>
	/// Once rollInHole sets this, the roll and scale phases switch to the sinking sequence. Nothing
	/// in this class clears it.
	/// </summary>
	bool isInHole;

    /// <summary>
    /// Second stage of the hole sequence, in which the ball sinks and is hidden.
    /// </summary>
    bool falling;

	public Level levelController;

	/// <summary>
	/// Caches the authored scale so squash amounts are relative to the ball's real size. Outside
	/// freemode it shows the starting move allowance: with twoStarMoves of 6 the counter reads 5.
	/// </summary>
	void Start()
	{
		ballSizeX = transform.localScale.x;
		ballSizeZ = transform.localScale.z;

		startScale = new Vector3(ballSizeX, transform.localScale.y, ballSizeZ);
		endScale = new Vector3(ballSizeX, transform.localScale.y, ballSizeZ);

		moveCountLeft = levelController.twoStarMoves - 1;

		if (!Level.freemode)
		{
			moveCounterUI.GetComponent<Text>().text = string.Empty + moveCountLeft;
		}
	}

    private Vector2 firstPressPos;
    private Vector2 movedPos;
	private Vector2 tempDirection;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

	public bool moved;
    /// <summary>
    /// Number of launches so far. Each launch recomputes moveCountLeft from it as twoStarMoves - 1
    /// - moveCount.
    /// </summary>
    private int moveCount;
	private int moveCountLeft;

	/// <summary>
	/// Seconds of dragging in the current touch, added only on frames where the touch moved. It is
	/// reset on release.
	/// </summary>
	float holdCounter;

	public RectTransform moveCounterUI;

	public DirectionLine directionlineController;

	public AudioClip bounceSounds_Short;
	public AudioClip bounceSounds_Middle;
	public AudioClip bounceSounds_Long;

    /// <summary>
    /// Runs its phases in a fixed order each frame: input while idle, or buffering while moving,
    /// then the launch, the counter text, the jump, the roll, the scale and the bounce. Because the
    /// launch comes before the bounce, a buffered direction released by the bounce phase is
    /// launched on the next frame. Nothing runs once the level is won or lost, or while it is
    /// loading.
    /// </summary>
    void Update()
    {
        if (!States.won && !Level.levelLoadIn && !States.lost)
        {
            // Rounded grid cell of the ball. Each direction test checks the neighbouring cell in
            // that direction, so input toward an adjacent block is ignored.
            int posX = (int)Mathf.Round(transform.position.x);
            int posY = (int)Mathf.Round(transform.position.y);

            if (!ismoving)
            {
                if (States.isMobile) //mobile behaviour
                {
                        if (Input.touches.Length > 0)
                        {
                            // Only the first touch is read.
                            Touch t = Input.GetTouch(0);

                            if (t.phase == TouchPhase.Began)
                            {
                                firstPressPos = new Vector2(t.position.x, t.position.y);
                            }

							if (t.phase == TouchPhase.Moved)
                            {
                                movedPos = new Vector2(t.position.x, t.position.y);

                                tempDirection = new Vector3(movedPos.x - firstPressPos.x, movedPos.y - firstPressPos.y);

								if (holdCounter < lineTrigger)
								{
									holdCounter += Time.deltaTime;
								}

								// The preview appears only once the drag is long enough and has
								// lasted lineTrigger seconds.
								if (new Vector2(movedPos.x - firstPressPos.x, movedPos.y - firstPressPos.y).magnitude >= MinSwipeLength && holdCounter >= lineTrigger)
                                {
									float lineTransparency = 1f;
									if (new Vector2(movedPos.x - firstPressPos.x, movedPos.y - firstPressPos.y).magnitude <= MaxSwipeLength)
									{
										// Linear fade between the two lengths. With Min 5 and Max
										// 10, a drag of 7.5 gives 0.5. Any drag longer than Max
										// keeps 1.
										lineTransparency = (new Vector2(movedPos.x - firstPressPos.x, movedPos.y - firstPressPos.y).magnitude - MinSwipeLength) / (MaxSwipeLength - MinSwipeLength);
									}

									// Horizontal tests run first. A passing vertical test then
									// clears the horizontal choice, and a failing one clears only
									// the vertical choice.
									tempDirection.Normalize();
                                    if (Vector2.Dot(tempDirection, new Vector2(-1f, 0f)) > swipeRotation && levelController.isBlockAtPos(posX - 1, posY) == false)
                                    {
                                        horizontalDirectionTemp = -1;
                                        verticalDirectionTemp = 0;

                                    }
                                    else if (Vector2.Dot(tempDirection, new Vector2(1f, 0f)) > swipeRotation && levelController.isBlockAtPos(posX + 1, posY) == false)
                                    {
                                        horizontalDirectionTemp = 1;
                                        verticalDirectionTemp = 0;
                                    }
                                    else
                                    {
                                        horizontalDirectionTemp = 0;
                                    }
                                    if (Vector2.Dot(tempDirection, new Vector2(0f, 1f)) > swipeRotation && levelController.isBlockAtPos(posX, posY + 1) == false)
                                    {
                                        verticalDirectionTemp = 1;
                                        horizontalDirectionTemp = 0;

                                    }
                                    else if (Vector2.Dot(tempDirection, new Vector2(0f, -1f)) > swipeRotation && levelController.isBlockAtPos(posX, posY - 1) == false)
                                    {
                                        verticalDirectionTemp = -1;
                                        horizontalDirectionTemp = 0;

                                    }
                                    else
                                    {
                                        verticalDirectionTemp = 0;
                                    }
									// Drags below 30% opacity clear the direction, so releasing
									// one commits nothing.
									if (lineTransparency < 0.3f)
									{
										lineTransparency = 0f;
										verticalDirectionTemp = 0;
										horizontalDirectionTemp = 0;
									}
									directionlineController.transparency(lineTransparency); 
                                    if(!directionlineController.isEnabled())
                                    {
                                        directionlineController.enableLine();
                                    }
                                    directionlineController.direction(horizontalDirectionTemp, verticalDirectionTemp);

                                    // The line is hidden when no valid direction remains, either
                                    // because the neighbour is blocked or the drag is too short.
                                    if (horizontalDirectionTemp == 0 && verticalDirectionTemp == 0 && directionlineController.isEnabled())
                                    {
                                        directionlineController.disableLine();
                                    }

                                }

                            }

                            // A release after a long hold commits the previewed direction. A
                            // shorter touch is judged as a flick measured from firstPressPos.
                            if (t.phase == TouchPhase.Ended)
                            {
								if (holdCounter >= lineTrigger)
								{
									holdCounter = 0f;
									if (horizontalDirectionTemp != 0 || verticalDirectionTemp != 0)
									{
										// During a bounce the direction goes to the Store fields,
										// and the bounce phase launches it.
										if (!isBounce)
										{
											horizontalDirection = horizontalDirectionTemp;
											verticalDirection = verticalDirectionTemp;

											horizontalDirectionTemp = 0;
											verticalDirectionTemp = 0;

											ismoving = true;
										}
										else
										{
											horizontalDirectionStore = horizontalDirectionTemp;
											verticalDirectionStore = verticalDirectionTemp;

											horizontalDirectionTemp = 0;
											verticalDirectionTemp = 0;
										}

									}
								}
								else
								{
									holdCounter = 0f;
									secondPressPos = new Vector2(t.position.x, t.position.y);

									currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
									// The first axis that matches, in the order left, right, up,
									// down, wins. A blocked neighbour makes that test fail and
									// lets the next one run.
									if (currentSwipe.magnitude >= MinSwipeLength)
									{
										
										currentSwipe.Normalize();

										if (Vector2.Dot(currentSwipe, new Vector2(-1f, 0f)) > swipeRotation && levelController.isBlockAtPos(posX - 1, posY) == false)
										{
											if (!isBounce)
											{
												horizontalDirection = -1;
												ismoving = true;
											}
											else
											{
												horizontalDirectionStore = -1;
											}
										}
										else if (Vector2.Dot(currentSwipe, new Vector2(1f, 0f)) > swipeRotation && levelController.isBlockAtPos(posX + 1, posY) == false)
										{
											if (!isBounce)
											{
												horizontalDirection = 1;
												ismoving = true;
											}
											else
											{
												horizontalDirectionStore = 1;
											}
										}
										else if (Vector2.Dot(currentSwipe, new Vector2(0f, 1f)) > swipeRotation && levelController.isBlockAtPos(posX, posY + 1) == false)
										{
											if (!isBounce)
											{
												verticalDirection = 1;
												ismoving = true;
											}
											else
											{
												verticalDirectionStore = 1;
											}
										}
										else if (Vector2.Dot(currentSwipe, new Vector2(0f, -1f)) > swipeRotation && levelController.isBlockAtPos(posX, posY - 1) == false)
										{
											if (!isBounce)
											{
												verticalDirection = -1;
												ismoving = true;
											}
											else
											{
												verticalDirectionStore = -1;
											}
										}

									}
								}
                            }
                        }
						else
						{
							// The line is hidden whenever no finger is down.
							if (directionlineController.isEnabled())
							{
								directionlineController.disableLine();
							}
						}

                }
                else //desktop behaviour
                {

                    //direction preview while shift is held
                    if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.LeftShift))
                    {
                        horizontalDirectionTemp = -1;
                        verticalDirectionTemp = 0;
                        directionlineController.enableLine();
                        directionlineController.direction(horizontalDirectionTemp, verticalDirectionTemp);
                    }
                    else if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftShift))
                    {
                        horizontalDirectionTemp = 1;
                        verticalDirectionTemp = 0;
                        directionlineController.enableLine();
                        directionlineController.direction(horizontalDirectionTemp, verticalDirectionTemp);
                    }
                    else
                    {
                        horizontalDirectionTemp = 0;
                    }

                    if (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftShift))
                    {
                        horizontalDirectionTemp = 0;
                        verticalDirectionTemp = 1;
                        directionlineController.enableLine();
                        directionlineController.direction(horizontalDirectionTemp, verticalDirectionTemp);
                    }
                    else if (Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftShift))
                    {
                        horizontalDirectionTemp = 0;
                        verticalDirectionTemp = -1;
                        directionlineController.enableLine();
                        directionlineController.direction(horizontalDirectionTemp, verticalDirectionTemp);
                    }
                    else
                    {
                        verticalDirectionTemp = 0;
                    }

                    if (horizontalDirectionTemp == 0 && verticalDirectionTemp == 0)
                    {
                        directionlineController.disableLine();
                    }

                    //Left Arrow Press
                    if (Input.GetKey(KeyCode.LeftArrow) && levelController.isBlockAtPos(posX - 1, posY) == false && Input.GetKey(KeyCode.LeftShift) == false)
                    {
                        if (!isBounce)
                        {
                            horizontalDirection = -1;
                            ismoving = true;
                        }
                        else
                        {
                            horizontalDirectionStore = -1;
                        }
                    }
                    else if (Input.GetKey(KeyCode.RightArrow) && levelController.isBlockAtPos(posX + 1, posY) == false && Input.GetKey(KeyCode.LeftShift) == false)
                    {
                        if (!isBounce)
                        {
                            horizontalDirection = 1;
                            ismoving = true;
                        }
                        else
                        {
                            horizontalDirectionStore = 1;
                        }
                    }
                    else if (Input.GetKey(KeyCode.UpArrow) && levelController.isBlockAtPos(posX, posY + 1) == false && Input.GetKey(KeyCode.LeftShift) == false)
                    {
                        if (!isBounce)
                        {
                            verticalDirection = 1;
                            ismoving = true;
                        }
                        else
                        {
                            verticalDirectionStore = 1;
                        }

                    }
                    else if (Input.GetKey(KeyCode.DownArrow) && levelController.isBlockAtPos(posX, posY - 1) == false && Input.GetKey(KeyCode.LeftShift) == false)
                    {
                        if (!isBounce)
                        {
                            verticalDirection = -1;
                            ismoving = true;
                        }
                        else
                        {
                            verticalDirectionStore = -1;
                        }

                    }
                }
            }
            else if (ismoving) //other things that happen when moving
            {
                // dist is the world distance still left to the contact point.
                float dist = Vector3.Distance(transform.position, moveEndPos);
                Vector2 direction = new Vector2(moveEndPos.x - moveStartPos.x, moveEndPos.y - moveStartPos.y);
                direction.Normalize();

                if (Input.touches.Length > 0)
                {
                    Touch t = Input.GetTouch(0);

                    if (t.phase == TouchPhase.Began)
                    {
                        firstPressPos = new Vector2(t.position.x, t.position.y);
                    }

                    if (t.phase == TouchPhase.Moved)
                    {
                    }

                    if (t.phase == TouchPhase.Ended)
                    {
                        holdCounter = 0f;
                        secondPressPos = new Vector2(t.position.x, t.position.y);

                        currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                        // A flick ending in this phase is buffered only when the ball is within 8
                        // units of the contact point. Its block check uses moveEndPos2, the cell
                        // the ball will rest in.
                        if (currentSwipe.magnitude >= MinSwipeLength && dist < 8)
                        {
                            currentSwipe.Normalize();

                            if (Vector2.Dot(currentSwipe, new Vector2(-1f, 0f)) > swipeRotation && levelController.isBlockAtPos((int)moveEndPos2.x - 1, (int)moveEndPos2.y) == false)
                            {
                                horizontalDirectionStore = -1;
                                verticalDirectionStore = 0;
                            }
                            else if (Vector2.Dot(currentSwipe, new Vector2(1f, 0f)) > swipeRotation && levelController.isBlockAtPos((int)moveEndPos2.x + 1, (int)moveEndPos2.y) == false)
                            {
                                horizontalDirectionStore = 1;
                                verticalDirectionStore = 0;
                            }
                            else if (Vector2.Dot(currentSwipe, new Vector2(0f, 1f)) > swipeRotation && levelController.isBlockAtPos((int)moveEndPos2.x, (int)moveEndPos2.y + 1) == false)
                            {
                                verticalDirectionStore = 1;
                                horizontalDirectionStore = 0;
                            }
                            else if (Vector2.Dot(currentSwipe, new Vector2(0f, -1f)) > swipeRotation && levelController.isBlockAtPos((int)moveEndPos2.x, (int)moveEndPos2.y - 1) == false)
                            {
                                verticalDirectionStore = -1;
                                horizontalDirectionStore = 0;
                            }
                        }
                    }
                }

                //stop line
                if (levelController.isGoalInDirection(posX, posY, (int)direction.x, (int)direction.y))
                {
                    verticalDirectionStore = 0;
                    horizontalDirectionStore = 0;
                    //remove direction on line
                }

            }

            // Launch step. A pending direction comes from input, the bounce phase or bounce().
            // Outside freemode, with no moves left, the request sets States.lost instead of
            // moving.
            if (horizontalDirection != 0 || verticalDirection != 0)
            {
                if (moveCountLeft < 1 && !Level.freemode)
                {
                    States.lost = true;
                }
                else
                {
                    if (directionlineController.isEnabled())
                    {
                        directionlineController.disableLine();
                    }

                    moveCount++;
                    // Example: with twoStarMoves 6, the third launch gives moveCount 3 and 2 moves
                    // left.
                    moveCountLeft = levelController.twoStarMoves - 1 - moveCount;

                    blockPos = levelController.nextBlockFromPos(posX, posY, horizontalDirection, verticalDirection);

                    moveStartPos = transform.position;
                    // Example: moving right from (1,2) toward a block at (5,2) gives moveEndPos
                    // (4.5,2) and moveEndPos2 (4,2).
                    moveEndPos = new Vector3(blockPos.x - horizontalDirection / 2f, blockPos.y - verticalDirection / 2f, transform.position.z);
                    moveEndPos2 = new Vector3(blockPos.x - horizontalDirection, blockPos.y - verticalDirection, transform.position.z);

                    // The axis of travel shrinks by 0.45, for instance x from 0.7 to 0.25 on a
                    // horizontal move.
                    setScale = new Vector3(ballSizeX - Mathf.Abs(horizontalDirection) * 0.45f, transform.localScale.y, ballSizeZ - Mathf.Abs(verticalDirection) * 0.45f);

                    horizontalDirection = 0;
                    verticalDirection = 0;

                    rollToPos = true;


					bouncePlayed = false;
                }


            }

			// Freemode shows moves made; otherwise moves left. The text is only rewritten when it
			// differs.
			if (Level.freemode)
			{
				if (moveCounterUI.GetComponent<Text>().text != string.Empty + moveCount)
				{
					moveCounterUI.GetComponent<Text>().text = string.Empty + moveCount;
				}
			}
			else
			{
				if (moveCounterUI.GetComponent<Text>().text != string.Empty + moveCountLeft)
				{
					moveCounterUI.GetComponent<Text>().text = string.Empty + moveCountLeft;
				}
			}

            if (isBumped)
            {
                // Jump progress advances by deltaTime times ballMoveTime, and z is lerped from 0
                // toward the negative ballBumpZ by jumpCurve.
                currentBallJumpLerpTime += Time.deltaTime * ballMoveTime;
                float moveInterpolationValue = jumpCurve.Evaluate(currentBallJumpLerpTime);

                // While the curve is positive in the first 0.6 of the jump, ballMoveTime is held
                // at 1. This also slows any roll running at the same time.
                if (moveInterpolationValue > 0 && currentBallJumpLerpTime < 0.6f)
                {
                    ballMoveTime = 1f;
                }

                float pos = Mathf.Lerp(0f, ballBumpZ, moveInterpolationValue);

                transform.position = new Vector3(transform.position.x, transform.position.y, pos);

                // At the end of the jump z is set back to exactly 0.
                if (currentBallJumpLerpTime >= 1f)
                {
                    currentBallJumpLerpTime = 0f;
                    ballBumpZ = ballBumpZDefault;
                    isBumped = false;
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0f);

                }
            }

            if (rollToPos)
            {
                if (!isInHole)
                {
                    float rollInterpolationValueMaxDist = Vector3.Distance(moveStartPos, moveEndPos);
                    float rollInterpolationValueMinDist = Vector3.Distance(transform.position, moveStartPos);

                    // The base pace is inversely tied to roll length: with ballMoveTime 1, a
                    // 2-unit roll advances 2 per second and an 8-unit roll 0.5 per second.
                    currentBallMoveTime += Time.deltaTime / (rollInterpolationValueMaxDist / 4f) * ballMoveTime;

                    float moveInterpolationValue = moveCurve.Evaluate(currentBallMoveTime);

                    // Out of water only x and y are lerped, so a jump can change z at the same
                    // time. In water z moves too, toward the hole depth.
                    if (!isInWater)
                    {
                        Vector2 newpos = Vector2.Lerp(moveStartPos, moveEndPos, moveInterpolationValue);
                        transform.position = new Vector3(newpos.x, newpos.y, transform.position.z);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(moveStartPos, moveEndPos, moveInterpolationValue);
                    }

                    // The roll accelerates: ballMoveTime grows by 4.4 per second until it passes
                    // 5.
                    if (ballMoveTime <= 5f)
                    {
                        ballMoveTime += 4.4f * Time.deltaTime;
                    }

                    // A water roll never reaches the normal stop, so it ends here in a loss once
                    // progress reaches 20.
                    if (currentBallMoveTime >= 20 && isInWater)
                    {
                        States.lost = true;
                        currentBallMoveTime = 0f;
                        rollToPos = false;
                    }

                    // One impact sound is chosen by roll length once the ball is close to the
                    // contact point, and only when the resting cell is Empty or Crack. maxDist
                    // minus minDist is the distance still to go. For example, a 3-unit roll plays
                    // the short clip within 0.2 of contact.
                    if (levelController.getObjectTypeAtPos((int)moveEndPos2.x, (int)moveEndPos2.y) == Level.Tile.Empty || levelController.getObjectTypeAtPos((int)moveEndPos2.x, (int)moveEndPos2.y) == Level.Tile.Crack)
                    {
                        if (!bouncePlayed)
                        {
                            if (rollInterpolationValueMaxDist < 4f && rollInterpolationValueMaxDist - rollInterpolationValueMinDist < 0.2f)
                            {
                                gameObject.transform.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.6f);
                                gameObject.transform.GetComponent<AudioSource>().PlayOneShot(bounceSounds_Short);
                                bouncePlayed = true;
                            }
                            else if (rollInterpolationValueMaxDist < 7f && rollInterpolationValueMaxDist - rollInterpolationValueMinDist < 2f)
                            {
                                gameObject.transform.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.7f);
                                gameObject.transform.GetComponent<AudioSource>().PlayOneShot(bounceSounds_Middle);
                                bouncePlayed = true;
                            }
                            else if (rollInterpolationValueMaxDist > 6f && rollInterpolationValueMaxDist - rollInterpolationValueMinDist < 2f)
                            {
                                gameObject.transform.GetComponent<AudioSource>().pitch = Random.Range(0.5f, 0.8f);
                                gameObject.transform.GetComponent<AudioSource>().PlayOneShot(bounceSounds_Long);
                                bouncePlayed = true;
                            }
                        }
                    }

                    // The roll stops before moveCurve finishes on shorter rolls: at 0.85 for up to
                    // 4 units, 0.95 for up to 13, and 1 beyond. The bounce phase then carries the
                    // ball the rest of the way.
                    if ((rollInterpolationValueMaxDist <= 4f && moveInterpolationValue >= 0.85f) || (rollInterpolationValueMaxDist > 4f && rollInterpolationValueMaxDist <= 13f && moveInterpolationValue >= 0.95f) || (rollInterpolationValueMaxDist > 13f && moveInterpolationValue >= 1f))
                    {
                        if (!isInWater)
                        {
                            // With a buffered direction the ball stays moving and skips the
                            // squash, so the bounce phase can launch straight away. Otherwise it
                            // settles, and the squash from launch starts relaxing.
                            if (horizontalDirectionStore != 0 || verticalDirectionStore != 0)
                            {
                                ballMoveTime = 1f;

                                currentBallMoveTime = 0f;
                                rollToPos = false;
                                isBounce = true;
                            }
                            else
                            {
                                ballMoveTime = 1f;

                                currentBallMoveTime = 0f;
                                rollToPos = false;
                                ismoving = false;
                                isBounce = true;

                                startScale = setScale;
                                currentBallScaleLerpTime = 0;
                                currentBallLerpTime = 0f;
                            }

                            // The difference runs from the barrel cell to the resting cell, so the
                            // push of (-dx,-dy) goes along the direction of travel. Example:
                            // stopping at (4,2) against a barrel at (5,2) gives dx -1 and a push
                            // of (1,0). An upright barrel is pushed only when travel runs along
                            // its axis, and a barrel at x 90 is rotated instead.
                            if (levelController.getObjectTypeAtPos((int)Mathf.Round(blockPos.x), (int)Mathf.Round(blockPos.y)) == Level.Tile.Barrel)
                            {
                                GameObject barrel = levelController.getObjectAtPos((int)Mathf.Round(blockPos.x), (int)Mathf.Round(blockPos.y));

                                int differenceX = (int)(Mathf.Round(moveEndPos2.x) - Mathf.Round(blockPos.x));
                                int differenceY = (int)(Mathf.Round(moveEndPos2.y) - Mathf.Round(blockPos.y));

                                if (Mathf.Round(barrel.transform.localEulerAngles.x) == 0f)
                                {

                                    if (Mathf.Round(barrel.transform.localEulerAngles.z) == 90f || Mathf.Round(barrel.transform.localEulerAngles.z) == 270f)
                                    {
                                        if (differenceX == 0)
                                        {
                                            barrel.transform.GetComponent<basicMovement>().bounce(-differenceX, -differenceY);
                                        }
                                    }
                                    else if (Mathf.Round(barrel.transform.localEulerAngles.z) == 0f || Mathf.Round(barrel.transform.localEulerAngles.z) == 180f)
                                    {
                                        if (differenceY == 0)
                                        {
                                            barrel.transform.GetComponent<basicMovement>().bounce(-differenceX, -differenceY);
                                        }
                                    }

                                }

                                if (Mathf.Round(barrel.transform.localEulerAngles.x) == 90f)
                                {
                                    barrel.transform.GetComponent<basicMovement>().rotateBounce(-differenceX, -differenceY);
                                }
                            }

                        }

                    }

                }
                else
                {
                    if (falling)
                    {
                        // Sinking stage: the ball hides at 0.8 on moveCurve and the level is lost
                        // at 1.
                        currentBallMoveTime += Time.deltaTime;
                        float moveInterpolationValue = moveCurve.Evaluate(currentBallMoveTime);

                        transform.position = Vector3.Lerp(moveStartPos, moveEndPos, moveInterpolationValue);
                        if (moveInterpolationValue >= 0.8f)
                        {
                            gameObject.GetComponent<Renderer>().enabled = false;
                        }
                        if (moveInterpolationValue >= 1)
                        {
                            States.lost = true;

                            falling = false;
                        }
                    }
                    else
                    {
                        currentBallMoveTime += Time.deltaTime;
                        // First hole stage: at 0.6 on fallCurve, a new lerp starts from the
                        // current spot to half a unit lower at z 0.6.
                        float moveInterpolationValue = fallCurve.Evaluate(currentBallMoveTime);

                        transform.position = Vector3.Lerp(moveStartPos, moveEndPos, moveInterpolationValue);
                        if (moveInterpolationValue >= 0.6f)
                        {
                            currentBallMoveTime = 0f;

                            moveStartPos = transform.position;
                            moveEndPos = new Vector3(transform.position.x, transform.position.y - 0.5f, 0.6f);
                            moveEndPos2 = moveEndPos;
                            falling = true;
                        }

                    }
                }

            }

            if (startScale != endScale)
            {
                if (!isInHole)
                {
                    // Relaxing speed is deltaTime divided by a tenth of the last roll length. For
                    // a 2-unit roll that is 5 per second.
                    float rollInterpolationValue = Vector3.Distance(moveStartPos, moveEndPos);
                    currentBallScaleLerpTime += Time.deltaTime / (rollInterpolationValue / 10f);
                    float moveInterpolationValue = scaleCurve.Evaluate(currentBallScaleLerpTime);

                    transform.localScale = Vector3.Lerp(startScale, endScale, moveInterpolationValue);
                }
                else
                {
                    // In a hole the shrink toward 0.2 follows moveCurve at plain time.
                    currentBallScaleLerpTime += Time.deltaTime;
                    float moveInterpolationValue = moveCurve.Evaluate(currentBallScaleLerpTime);

                    transform.localScale = Vector3.Lerp(startScale, endScale, moveInterpolationValue);
                }
            }

            if (isBounce)
            {
                // Eases from the contact point to the resting cell.
                currentBallLerpTime += Time.deltaTime;
                float moveInterpolationValue = bounceCurve.Evaluate(currentBallLerpTime);

                //end early movement start
                if (horizontalDirectionStore != 0 || verticalDirectionStore != 0)
                {
                    // A buffered direction forces the bounce to its end point in this frame and
                    // hands the direction to the launch step.
                    moveInterpolationValue = 1f;

                    horizontalDirection = horizontalDirectionStore;
                    verticalDirection = verticalDirectionStore;

                    ismoving = true;

                    horizontalDirectionStore = 0;
                    verticalDirectionStore = 0;
                }
                //end early movement end.

                transform.position = Vector3.Lerp(moveEndPos, moveEndPos2, moveInterpolationValue);
                if (moveInterpolationValue >= 1)
                {
                    isBounce = false;
                }
            }

        }
    }

	public void stopMoving()
	{
		
	}

	/// <summary>
	/// Starts a jump only when the cell beyond the goal in the given direction is free. Height
	/// grows with roll speed: ballMoveTime 3.4 gives z -2.
	/// </summary>
	public void bump(int goalX, int goalY, int directionX, int directionY)
    {
        if (!levelController.isBlockAtPos(goalX + directionX, goalY + directionY))
        {
            isBumped = true;
            ballBumpZ = (ballMoveTime / 1.7f) *-1;
        }
    }

    /// <summary>
    /// Sets a pending direction, which the next Update launches and counts as a move.
    /// </summary>
    public void bounce(int impactPosx, int impactPosy)
    {
        horizontalDirection = impactPosx;
        verticalDirection = impactPosy;
    }

    /// <summary>
    /// Starts the bounce phase and a squash of 0.25 along each impact axis, which then relaxes back
    /// to endScale.
    /// </summary>
    public void setPos(Vector3 pos, int impactPosx, int impactPosy)
    {
        isBounce = true;

        startScale = new Vector3(ballSizeX - Mathf.Abs(impactPosx) * 0.25f, transform.localScale.y, ballSizeZ - Mathf.Abs(impactPosy) * 0.25f);
        currentBallScaleLerpTime = 0;
        currentBallLerpTime = 0f;

    }

    /// <summary>
    /// Clears the ball's level cell, then rolls toward a point a third of a unit short of the hole
    /// centre along the approach, at z 0.1, while shrinking to 0.2.
    /// </summary>
    public void rollInHole(Vector3 pos)
    {
        currentBallMoveTime = 0;
        currentBallScaleLerpTime = 0;
        isInHole = true;

        if(moveEndPos2 != moveStartPos) //allows to skip an object in level data array
        {
            levelController.setEmptyAtPos((int)Mathf.Round(moveEndPos2.x), (int)Mathf.Round(moveEndPos2.y));
        }
        else
        {
            levelController.setEmptyAtPos((int)Mathf.Round(transform.position.x), (int)Mathf.Round(transform.position.y));
        }
       
        rollToPos = true;

        Vector3 direction = new Vector3(transform.position.x - pos.x, transform.position.y - pos.y);
        direction.Normalize();

        moveStartPos = transform.position;

        moveEndPos = new Vector3(pos.x - direction.x / 3, pos.y - direction.y / 3, 0.1f);
        moveEndPos2 = moveEndPos;

        startScale = transform.localScale;
        endScale = new Vector3(0.2f, 0.2f, 0.2f);
    }

    /// <summary>
    /// Rolls into the hole at depth 0.6. The roll phase then lerps z too and ends in a loss.
    /// </summary>
    public void rollInWaterHole(Vector3 pos)
    {
        currentBallMoveTime = 0;
        isInWater = true;

        rollToPos = true;

        moveStartPos = transform.position;
        moveEndPos = new Vector3(pos.x, pos.y, 0.6f);
        moveEndPos2 = moveEndPos;
    }

    public void setMoving(bool boolean)
    {
        ismoving = boolean;
    }

    public bool getMoving()
    {
        return ismoving;
    }

    public int getMoveCount()
    {
        return moveCount;
    }

    /// <summary>
    /// Restarts the swipe origin at the current first touch, so the next swipe is measured from
    /// here.
    /// </summary>
    public void resetFirstTouchInputPos()
    {
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            firstPressPos = new Vector2(t.position.x, t.position.y);
        }
    }

    /// <summary>
    /// True during the bounce phase.
    /// </summary>
    public bool hitWall()
    {
        return isBounce;
    }

    /// <summary>
    /// Cell where the current move will come to rest.
    /// </summary>
    public Vector3 getEndPos()
    {
        return moveEndPos2;
    }

}
