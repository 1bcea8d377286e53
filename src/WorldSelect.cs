/*
 * Drives a world-selection screen where worlds sit in groups of four on rotating carousels stacked
 * at different heights. The player turns a carousel, moves the camera between carousels and enters
 * an unlocked world. Start reads the shared static state, works out how many worlds the total star
 * count unlocks, places the camera and the selection, and runs UIUpdate once. Update then runs one
 * phase per frame: the opening zoom, the zoom into a chosen world that ends by loading scene 2, or
 * input handling followed by a rotation, a camera move or the idle display. UIUpdate resizes and
 * saves the persisted per-level lists, refreshes the progress, star and diamond panels and swaps
 * world materials. updateUniverse, together with worldNumber, universeNumber, lastWorldSelected
 * and worldSelectedInUniverse, keeps the selected world in step with the WorldProperties flags and
 * States.currentWorldSelected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The lists worlds, worldFloor, worldWall, worldColor and worldUnlockAt are all indexed by
/// worldNumber minus one or by position in worlds, so they must list the worlds in the same order.
/// </summary>
public class WorldSelect : MonoBehaviour
{

    /// <summary>
    /// Its field of view carries the opening zoom and the zoom into a world, and its y position is
    /// moved between universes.
    /// </summary>
    public Camera mainCamera;

    /// <summary>
    /// One carousel root per universe; universe u is expected to hold worlds 4u+1 to 4u+4, because
    /// the wrap arithmetic and the tap rotation target in Update both assume four worlds per
    /// universe.
    /// </summary>
    public GameObject[] universes;
    /// <summary>
    /// The entry of universes for universeNumber, set by updateUniverse; its y Euler angle is what
    /// the rotation animation drives.
    /// </summary>
    private GameObject universe;

    /// <summary>
    /// Start and end Euler angles of the current carousel turn, blended by the rotationCurve
    /// weight.
    /// </summary>
    private Vector3 currentRotation = Vector3.zero;
    private Vector3 rotateTo = Vector3.zero;
    /// <summary>
    /// Camera position when a universe move began, and the target, which keeps the camera's x and z
    /// and takes the y of the chosen universe.
    /// </summary>
    private Vector3 currentLocation = Vector3.zero;
    private Vector3 moveToUniverse = Vector3.zero;

    /// <summary>
    /// One-based number of the selected world across all universes, so worlds[worldNumber - 1] is
    /// its object; for example, world 6 is the second world of universe 1.
    /// </summary>
    private int worldNumber = 1;
    /// <summary>
    /// Zero-based index into universes.
    /// </summary>
    private int universeNumber;

    /// <summary>
    /// The object whose WorldProperties flag is set; that flag is cleared before a new world is
    /// flagged, so only one world is marked at a time.
    /// </summary>
    private GameObject lastWorldSelected;

    /// <summary>
    /// Maps elapsed seconds to a weight from 0 to 1 for both the carousel turn and the universe
    /// move; it must reach exactly 1 for either animation to finish.
    /// </summary>
    public AnimationCurve rotationCurve;

    /// <summary>
    /// While either flag is set, input that would start another move is ignored, and Update plays
    /// the matching animation instead of the idle display.
    /// </summary>
    private bool rotating;
    private bool movingToUniverse;
    /// <summary>
    /// Seconds since the current turn or universe move began, shared by both because only one runs
    /// at a time; zero marks the first frame, when the movement clip is started.
    /// </summary>
    private float currentRotationTime = 0.0f;

    public AudioSource movementAudioSource;

    public AudioClip switchBetweenWorldsClip;
    public AudioClip switchOutOfWorldClip;
    public AudioClip unlockClip;

    public RectTransform worldSign;
    public RectTransform worldDescription;
    public RectTransform worldUnlock;
    public RectTransform HintRefilScreen;
    public RectTransform ConfirmationScreen;

    public RectTransform muteMusicButton;
    public RectTransform muteSoundButton;

    public Transform hideUI;

    /// <summary>
    /// True until the opening zoom ends; while it is set, it takes precedence over every other
    /// phase of Update.
    /// </summary>
    private bool intro = true;
    /// <summary>
    /// Weight from 0 to 1 for the opening zoom; the zoom ends only when it returns exactly 1, and
    /// the canvas is shown once it passes 0.6.
    /// </summary>
    public AnimationCurve zoomCurve;
    private float currentZoomTime = 0.0f;

    /// <summary>
    /// Field of view the opening zoom starts from: 100 when arriving from the title screen and 10
    /// otherwise.
    /// </summary>
    private float currentZoom;
    /// <summary>
    /// Seconds since the unlock effect began; at 0.3 the new world is revealed and at 2.1 the
    /// effect ends.
    /// </summary>
    private float currentUnlockTimer;

    /// <summary>
    /// While this is set, UIUpdate keeps the newest available world drawn with hiddenWorld, so it
    /// can be revealed after a short delay.
    /// </summary>
    private bool unlockWorld;
    /// <summary>
    /// Keeps the unlock timer running in Update; while it is set, the opening zoom also skips its
    /// own sound.
    /// </summary>
    private bool unlockedWorld;
    /// <summary>
    /// Set when the player enters an unlocked world; Update then zooms in and loads the level
    /// scene.
    /// </summary>
    private bool gotoWorld;

    /// <summary>
    /// Touch positions in screen pixels; currentSwipe is the drag from touch start to touch end and
    /// is later normalised.
    /// </summary>
    private Vector2 firstPressPos;
    private Vector2 movedPos;
    private Vector2 tempDirection;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    /// <summary>
    /// Swipe results: horizontalDirection is 1 for a leftward drag and -1 for a rightward one, and
    /// verticalDirection is 1 for up and -1 for down; each is 0 when the drag is not close enough
    /// to that axis.
    /// </summary>
    private int horizontalDirection;
    private int verticalDirection;

    /// <summary>
    /// A drag shorter than MinSwipeLength pixels counts as a tap and is handled as a raycast pick.
    /// </summary>
    public float MinSwipeLength = 5f;
    public float MaxSwipeLength = 10f;
    /// <summary>
    /// A normalised swipe counts as pointing along an axis when its dot product with that axis
    /// exceeds this value; a 45-degree swipe gives about 0.7071 on both axes, which is above the
    /// default 0.706, so it passes twice and the tie-break picks one axis.
    /// </summary>
    public float swipeRotation = 0.706f;

    /// <summary>
    /// The tap path reads worldNumber from the hit object's WorldProperties and then indexes this
    /// list with it, so entry i is expected to carry worldNumber i + 1.
    /// </summary>
    public List<GameObject> worlds;

    /// <summary>
    /// Applied by position in worlds: floor materials go to child 1 and wall materials to child 0
    /// of each world.
    /// </summary>
    public List<Material> worldFloor;
    public List<Material> worldWall;

    /// <summary>
    /// Put on both children of a world that is locked, or that is being held back during the unlock
    /// effect.
    /// </summary>
    public Material hiddenWorld;

    /// <summary>
    /// Shadow colour of the world sign text, indexed by worldNumber minus one.
    /// </summary>
    public List<Color> worldColor;
    /// <summary>
    /// Star totals at which each world unlocks, in world order; the unlock panel also shows the
    /// value as the target.
    /// </summary>
    public List<int> worldUnlockAt; 
    /// <summary>
    /// Cap on how many worlds star totals can unlock; a locked world beyond the cap shows "Coming
    /// Soon".
    /// </summary>
    public int amountOfWorldsAvailable = 3;

    public GameObject Canvas;
    public ParticleSystem particles;
    public ParticleSystem confetti;

    /// <summary>
    /// Star progress across all levels, as a whole percent shown in progress.
    /// </summary>
    private int progession;
    private float levelscompleted;

    public Text progress;
    public RectTransform progressionUI;

    /// <summary>
    /// The last selected world in each universe, so returning to a universe restores it; each
    /// starts at that universe's first world: 1, 5, 9 and so on.
    /// </summary>
    private List<int> worldSelectedInUniverse = new List<int>();

    public List<Color> diamondColorWorld = new List<Color>();

    /// <summary>
    /// Looked up only when arriving from the title screen and an object named Music exists;
    /// otherwise it stays null and the zoom into a world skips it.
    /// </summary>
    private StartSounds startSoundManager;

    /// <summary>
    /// Order matters: the star total and unlock count come before updateUniverse so the selection
    /// can jump to a newly unlocked world, and updateUniverse must run before the camera and
    /// carousel are placed because it sets universe and moveToUniverse.
    /// </summary>
    void Start()
    {
        States.cacheUpdate();
        // Publishes the world count, which UIUpdate uses to size diamondLevelUnlockInWorld.
        States.amountOfWorlds = worlds.Count;
        States.isInWorldView = true;

        if(States.fromTitleScreen)
        {
            // The StartSounds component is taken from the first child of the object named Music.
            if (GameObject.Find("Music") != null)
            {
                startSoundManager = GameObject.Find("Music").transform.GetChild(0).GetComponent<StartSounds>();
            }
        }


        // Falls back to the inspector thresholds when none are stored; the list reference is
        // assigned, not copied.
        if(States.worldsUnlockedAt.Count < 1)
        {
            States.worldsUnlockedAt = worldUnlockAt;
        }

        // Total stars over all levels, the figure that world unlocks are measured against.
        int totalLevelStars = 0;

        foreach (int level in States.levelAllStars)
        {
            totalLevelStars += level;
        }

        States.amountOfWorldsAvailable = amountOfWorldsAvailable;

        // Counts the thresholds met, never exceeding the cap; for example, thresholds 0, 30, 70
        // and 110 with 45 stars and a cap of 3 give 2.
        int newWorldsAvailable = 0;
        foreach (int unlockAt in worldUnlockAt)
        {
            if (totalLevelStars >= unlockAt && newWorldsAvailable + 1 <= amountOfWorldsAvailable)
            {
                newWorldsAvailable++;
            }
        }

        // A count above the stored one means a world unlocked since the last visit, so the
        // selection jumps to the highest unlocked world; States.worldsAvailable itself is raised
        // later, in UIUpdate.
        if (newWorldsAvailable > States.worldsAvailable)
        {

            States.currentWorldSelected = newWorldsAvailable;
            
            // World 1 gets no effect; for later worlds the idle particles stop, 30 confetti
            // particles burst, and the unlock flags hold back the new world's materials until
            // Update reveals it.
            if(newWorldsAvailable > 1)
            {
                particles.Clear();
                particles.Stop();
                confetti.GetComponent<ParticleSystem>().Emit(30);

                unlockWorld = true;
                unlockedWorld = true;
            }
            
        }

        universeNumber = States.currentUniverseSelected;

        // Sets each universe's remembered world to its first, 1 + 4i, then overrides the current
        // universe with the stored selection.
        for (int i = 0; i < universes.Length; i++)
        {
            worldSelectedInUniverse.Add(1 + 4 * i);
        }

        worldSelectedInUniverse[universeNumber] = States.currentWorldSelected;

        // Switches to the selected universe; the move target it computes is applied at once below,
        // so the camera starts in place with no animation.
        updateUniverse();

        mainCamera.transform.position = moveToUniverse;

        // Each world sits 90 degrees further round, so world 3 gives 180; in universe 1, world 5
        // gives 360, the same facing as 0.
        universe.transform.eulerAngles = new Vector3(0, 90 * (States.currentWorldSelected-1), 0);
        worldNumber = States.currentWorldSelected;

        // Sets the selection flag directly, which updateUniverse has also just done.
        worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
        lastWorldSelected = worlds[worldNumber - 1];

        levelscompleted = 0;

        foreach (bool level in States.levelCompleted)
        {
            if (level == true)
            {
                levelscompleted++;
            }
        }

        // Runs after the selection is set because it reads worldNumber and currentWorldSelected;
        // it is also where a new world count gets saved.
        UIUpdate();

        if (States.fromTitleScreen)
        {
            currentZoom = 100;
        }
        else
        {
            currentZoom = 10;
        }

        // The new-day check runs once per app session.
        if(States.firstSession)
        {
            States.firstSession = false; 
            States.storedDateNumber = PlayerPrefs.GetInt("storedDateNumber");

            // Year, month and day as one number, which is then compared with the stored one to
            // detect a new day. For example, 2024, 3 and 5 give 20240305.
            int dateNumber = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;

            // PlayerPrefs.GetInt returns 0 for a missing key, so the first launch counts as a new
            // day; a later date always gives a bigger number, because the year outweighs the month
            // and the month outweighs the day.
            if (dateNumber > States.storedDateNumber)
            {
                States.newDay = true;
                PlayerPrefs.SetInt("storedDateNumber", dateNumber);
            }

        }

        if(!States.firstTimeLoadedLevel)
        {
            PlayerPrefsX.SetBool("firstTimeLoadedLevel",true);
        }

        // The confirmation dialog starts hidden.
        ConfirmationScreen.gameObject.SetActive(false);

    }

    /// <summary>
    /// Each frame runs at most one phase: the opening zoom, the zoom into a chosen world, or normal
    /// browsing. In browsing, input is read first and can start a turn, a universe move or a world
    /// entry; then the active animation advances one step, or the idle display is refreshed if none
    /// runs. Nothing here runs while States.PopupUI is set.
    /// </summary>
    void Update()
    {

        if (!States.PopupUI)
        {
            // Each panel toggles on its own, so a panel that was already hidden becomes shown.
            if (Input.GetKeyDown(KeyCode.H))
            {
                worldSign.gameObject.SetActive(!worldSign.gameObject.activeSelf);
                worldDescription.gameObject.SetActive(!worldDescription.gameObject.activeSelf);
                worldUnlock.gameObject.SetActive(!worldUnlock.gameObject.activeSelf);
                muteMusicButton.gameObject.SetActive(!muteMusicButton.gameObject.activeSelf);
                muteSoundButton.gameObject.SetActive(!muteSoundButton.gameObject.activeSelf);
                progressionUI.gameObject.SetActive(!progressionUI.gameObject.activeSelf);
            }

            if (Input.GetKeyDown(KeyCode.G))
            {
                worldDescription.gameObject.SetActive(!worldDescription.gameObject.activeSelf);
            }

            // Unlock effect timeline: a sound on the first frame (unless arriving from the title
            // screen), the reveal after 0.3 seconds and the end after 2.1; UIUpdate runs on every
            // frame between those two points.
            if (unlockedWorld)
            {
                // The timer is exactly 0 only before its first increment, so the clip is started
                // at most once per effect.
                if (!movementAudioSource.isPlaying && currentUnlockTimer == 0)
                {
                   if(!States.fromTitleScreen)
                    movementAudioSource.PlayOneShot(unlockClip);
                }

                currentUnlockTimer += Time.deltaTime;

                if (currentUnlockTimer > 0.3f)
                {
                    unlockWorld = false;

                    UIUpdate();
                }

                if (currentUnlockTimer > 2.1f)
                {
                    currentUnlockTimer = 0;
                    unlockedWorld = false;

                }
            }

            if (intro)
            {

                Canvas.SetActive(false);

                // The exit sound starts only on the first zoom frame, and only when no other sound
                // is playing and no unlock effect is running.
                if (!movementAudioSource.isPlaying && currentZoomTime == 0 && !States.fromTitleScreen && !unlockedWorld)
                {
                    movementAudioSource.PlayOneShot(switchOutOfWorldClip);
                    movementAudioSource.volume = 1f;
                    movementAudioSource.pitch = 0.33f;
                }

                float end = States.worldSelectZoom;

                currentZoomTime += Time.deltaTime;

                // The field of view moves from currentZoom toward States.worldSelectZoom by the
                // curve weight.
                float percentage = zoomCurve.Evaluate(currentZoomTime);
                mainCamera.fieldOfView = Mathf.Lerp(currentZoom, end, percentage);

                if (percentage > 0.6)
                {
                    Canvas.SetActive(true);
                }
                

                // The phase ends only on an exact 1, so zoomCurve must end at 1; currentZoomTime
                // is reset to 0 when it does.
                if (percentage == 1.0)
                {
                    intro = false;
                    currentZoomTime = 0.0f;
                }
            }
            else if (gotoWorld)
            {
                Canvas.SetActive(false);
                particles.Play();

                // Plays only on the first frame of this phase, because rotating is set just below,
                // and only once States.returnedToGameStartSound exceeds 1; below 2, the
                // title-screen sound manager is called instead, on every frame.
                if (!movementAudioSource.isPlaying && !rotating && States.returnedToGameStartSound > 1)
                {
                    movementAudioSource.PlayOneShot(switchBetweenWorldsClip);
                    movementAudioSource.volume = 1f;
                    movementAudioSource.pitch = 0.33f;
                }

                

                if(startSoundManager != null && States.returnedToGameStartSound < 2)
                {
                    startSoundManager.play(States.returnedToGameStartSound);
                }

                float zoomSpeed = 50;

                worldSign.gameObject.SetActive(false);
                worldDescription.gameObject.SetActive(false);
                worldUnlock.gameObject.SetActive(false);

                // Setting rotating stops the clip above from restarting on later frames of this
                // phase.
                rotating = true;

                States.isInWorldView = false;

                
                // Zooms in at 50 degrees of field of view per second while spinning the chosen
                // world at 10 degrees per second; from 60 degrees this takes one second. Once the
                // field of view is 10 or less, the title-screen flag is cleared, so the next visit
                // zooms from 10, and scene index 2 is loaded.
                if (mainCamera.fieldOfView > 10)
                {
                    worlds[worldNumber - 1].gameObject.transform.eulerAngles = new Vector3(
                            worlds[worldNumber - 1].gameObject.transform.eulerAngles.x, worlds[worldNumber - 1].gameObject.transform.eulerAngles.y + 10 * Time.deltaTime,
                            worlds[worldNumber - 1].gameObject.transform.eulerAngles.z
                        );
                    mainCamera.fieldOfView -= Time.deltaTime * zoomSpeed;
                }
                else
                {
                    States.fromTitleScreen = false;
                  SceneManager.LoadScene(2);
                }
            }
            else
            {


                // On mobile only the first touch is read, and only while no turn or universe move
                // is running.
                if (States.isMobile)
                {
                    if (Input.touches.Length > 0)
                    {

                        if (!rotating && !movingToUniverse)
                        {
                            Touch touch = Input.GetTouch(0);


                            if (touch.phase == TouchPhase.Began)
                            {

                                firstPressPos = new Vector2(touch.position.x, touch.position.y);

                            }


                            // Nothing is decided until the touch ends; the drag from start to end
                            // then chooses between a swipe and a tap.
                            if (touch.phase == TouchPhase.Ended)
                            {
                                secondPressPos = new Vector2(touch.position.x, touch.position.y);
                                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                                Ray ray = mainCamera.ScreenPointToRay(touch.position);

                                {
                                    // Long enough drags are swipes. An axis gets a direction when
                                    // the normalised drag's dot product with it exceeds
                                    // swipeRotation; for example, (-0.8, 0.6) scores 0.8 with
                                    // left, so horizontalDirection is 1, and 0.6 with up, which is
                                    // below 0.706, so verticalDirection is 0.
                                    if (currentSwipe.magnitude >= MinSwipeLength)
                                    {

                                        currentSwipe.Normalize();

                                        if (Vector2.Dot(currentSwipe, new Vector2(-1f, 0f)) > swipeRotation)
                                        {
                                            horizontalDirection = 1;

                                        }
                                        else if (Vector2.Dot(currentSwipe, new Vector2(1f, 0f)) > swipeRotation)
                                        {
                                            horizontalDirection = -1;

                                        }
                                        else
                                        {
                                            horizontalDirection = 0;

                                        }

                                        if (Vector2.Dot(currentSwipe, new Vector2(0f, 1f)) > swipeRotation)
                                        {
                                            verticalDirection = 1;

                                        }
                                        else if (Vector2.Dot(currentSwipe, new Vector2(0f, -1f)) > swipeRotation)
                                        {
                                            verticalDirection = -1;

                                        }
                                        else
                                        {
                                            verticalDirection = 0;

                                        }

                                        // When a diagonal passes on both axes, the axis with the
                                        // larger dot product wins and the other is zeroed; the
                                        // next three blocks do the same for the other diagonals.
                                        if (horizontalDirection == 1 && verticalDirection == 1)
                                        {
                                            if (Vector2.Dot(currentSwipe, new Vector2(-1f, 0f)) > Vector2.Dot(currentSwipe, new Vector2(0f, 1f)))
                                            {
                                                horizontalDirection = 1;
                                                verticalDirection = 0;
                                            }
                                            else
                                            {
                                                horizontalDirection = 0;
                                                verticalDirection = 1;
                                            }

                                        }

                                        if (horizontalDirection == 1 && verticalDirection == -1)
                                        {
                                            if (Vector2.Dot(currentSwipe, new Vector2(-1f, 0f)) > Vector2.Dot(currentSwipe, new Vector2(0f, -1f)))
                                            {
                                                horizontalDirection = 1;
                                                verticalDirection = 0;
                                            }
                                            else
                                            {
                                                horizontalDirection = 0;
                                                verticalDirection = -1;
                                            }

                                        }

                                        if (horizontalDirection == -1 && verticalDirection == -1)
                                        {
                                            if (Vector2.Dot(currentSwipe, new Vector2(1f, 0f)) > Vector2.Dot(currentSwipe, new Vector2(0f, -1f)))
                                            {
                                                horizontalDirection = -1;
                                                verticalDirection = 0;
                                            }
                                            else
                                            {
                                                horizontalDirection = 0;
                                                verticalDirection = -1;
                                            }

                                        }

                                        if (horizontalDirection == -1 && verticalDirection == 1)
                                        {
                                            if (Vector2.Dot(currentSwipe, new Vector2(1f, 0f)) > Vector2.Dot(currentSwipe, new Vector2(0f, 1f)))
                                            {
                                                horizontalDirection = -1;
                                                verticalDirection = 0;
                                            }
                                            else
                                            {
                                                horizontalDirection = 0;
                                                verticalDirection = 1;
                                            }

                                        }
                                        // A leftward swipe turns the carousel by +90 degrees and
                                        // moves to the next world, wrapping within the universe;
                                        // in universe 1, which holds worlds 5 to 8, world 8 wraps
                                        // to 5.
                                        if (horizontalDirection == 1)
                                        {
                                            rotating = true;
                                            currentRotation = universe.transform.eulerAngles;
                                            rotateTo = new Vector3(0, universe.transform.eulerAngles.y + 90, 0);

                                            worldNumber++;

                                            if (worldNumber > 4 * (universeNumber + 1))
                                            {
                                                worldNumber = 1 + universeNumber * 4;
                                            }

                                            if (lastWorldSelected != null)
                                            {
                                                lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                                            }

                                            worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
                                            lastWorldSelected = worlds[worldNumber - 1];

                                            States.currentWorldSelected = worldNumber;

                                            horizontalDirection = 0;
                                            

                                        }
                                        else if (horizontalDirection == -1)
                                        {
                                            // A rightward swipe turns the carousel by -90 degrees
                                            // and moves to the previous world; in universe 0,
                                            // world 1 wraps to 4.
                                            rotating = true;
                                            currentRotation = universe.transform.eulerAngles;
                                            rotateTo = new Vector3(0, universe.transform.eulerAngles.y - 90, 0);

                                            worldNumber--;
                                            
                                            if (worldNumber < 1 + universeNumber * 4)
                                            {
                                                worldNumber = 4 + universeNumber * 4;
                                            }


                                            if (lastWorldSelected != null)
                                            {
                                                lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                                            }

                                            worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
                                            lastWorldSelected = worlds[worldNumber - 1];

                                            States.currentWorldSelected = worldNumber;

                                            horizontalDirection = 0;

                                        }


                                    }
                                    else
                                    {

                                        // A short drag is a tap: a ray from the touch point, up to
                                        // 1000 units long, picks an object tagged World.
                                        RaycastHit hit;
                                        if (Physics.Raycast(ray, out hit, 1000) && hit.transform.gameObject.tag == "World")
                                        {
                                            // Tapping a world that is not selected selects it and
                                            // turns the carousel to face it; tapping the selected
                                            // world enters it if it is unlocked.
                                            if (hit.transform.gameObject.GetComponent<WorldProperties>().isSeleceted == false)
                                            {

                                                worldNumber = hit.transform.gameObject.GetComponent<WorldProperties>().worldNumber;

                                                if (lastWorldSelected != null)
                                                {
                                                    lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                                                }

                                                hit.transform.gameObject.GetComponent<WorldProperties>().isSeleceted = true;
                                                lastWorldSelected = hit.transform.gameObject;


                                                currentRotation = universe.transform.eulerAngles;
                                                // The target is 90 times the world's slot within its
                                                // universe; world 7 in universe 1 is slot 2, giving
                                                // 180. eulerAngles reports 0 to 360, so the two
                                                // checks below swap in an equivalent target that
                                                // keeps the turn short.
                                                rotateTo = new Vector3(0, 90 * (worldNumber - (4 * universeNumber) - 1), 0);

                                                // Going from 270 to slot 0 would sweep back through
                                                // 180, so the target becomes 360, a 90-degree turn
                                                // instead.
                                                if (rotateTo.y == 0 && currentRotation.y > 180)
                                                {
                                                    rotateTo = new Vector3(0, 360, 0);
                                                }

                                                // Going from near 0 to 270 would sweep three
                                                // quarters of the way round, so the target becomes
                                                // -90, a 90-degree turn the other way.
                                                if (currentRotation.y > -90 && currentRotation.y < 90 && rotateTo.y > 180)
                                                {
                                                    rotateTo = new Vector3(0, -90, 0);
                                                }

                                                States.currentWorldSelected = worldNumber;


                                                rotating = true;
                                            }
                                            else
                                            {

                                                // Only worlds 1 to States.worldsAvailable can be
                                                // entered; on a locked world, tapping does nothing
                                                // further.
                                                if (worldNumber <= States.worldsAvailable && worldNumber > 0)
                                                {
                                                    States.currentWorldSelected = worldNumber;

                                                    gotoWorld = true;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }

                    }
                }
                else
                {
                    {

                        // On desktop the arrow keys mirror the swipes: left goes to the previous
                        // world at -90 degrees and right to the next at +90, with the same wrap
                        // inside the universe.
                        if (Input.GetKeyDown(KeyCode.LeftArrow) && !rotating && !movingToUniverse)
                        {
                            rotating = true;
                            currentRotation = universe.transform.eulerAngles;
                            rotateTo = new Vector3(0, universe.transform.eulerAngles.y - 90, 0);

                            worldNumber--;

                            if (worldNumber < 1 + universeNumber * 4)
                            {
                                worldNumber = 4 + universeNumber * 4;
                            }


                            if (lastWorldSelected != null)
                            {
                                lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                            }

                            worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
                            lastWorldSelected = worlds[worldNumber - 1];

                            States.currentWorldSelected = worldNumber;

                        }

                        if (Input.GetKeyDown(KeyCode.RightArrow) && !rotating && !movingToUniverse)
                        {
                            rotating = true;
                            currentRotation = universe.transform.eulerAngles;
                            rotateTo = new Vector3(0, universe.transform.eulerAngles.y + 90, 0);

                            worldNumber++;

                            if (worldNumber > 4 * (universeNumber + 1))
                            {
                                worldNumber = 1 + universeNumber * 4;
                            }

                            if (lastWorldSelected != null)
                            {
                                lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                            }

                            worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
                            lastWorldSelected = worlds[worldNumber - 1];

                            States.currentWorldSelected = worldNumber;

                        }

                        // Down moves to the next universe and up to the previous one, within the
                        // bounds of universes; updateUniverse sets the target height and
                        // movingToUniverse animates the camera there.
                        if (Input.GetKeyDown(KeyCode.DownArrow) && !rotating && !movingToUniverse && universes.Length - 1 > universeNumber)
                        {

                            universeNumber++;

                            updateUniverse();


                            movingToUniverse = true;

                        }

                        if (Input.GetKeyDown(KeyCode.UpArrow) && !rotating && !movingToUniverse && universeNumber > 0)
                        {
                            universeNumber--;

                            updateUniverse();

                            movingToUniverse = true;
                        }




                        // Space enters the selected world when its number is within
                        // States.worldsAvailable.
                        if (Input.GetKeyDown(KeyCode.Space) && !rotating && !movingToUniverse && worldNumber <= States.worldsAvailable)
                        {
                            States.currentWorldSelected = worldNumber;

                            gotoWorld = true;

                        }

                        // A mouse click uses the same pick, turn and enter logic as a mobile tap.
                        if (Input.GetMouseButtonDown(0) && !rotating && !movingToUniverse)
                        {
                            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);

                            RaycastHit hit;
                            if (Physics.Raycast(ray, out hit, 1000) && hit.transform.gameObject.tag == "World")
                            {
                                if (hit.transform.gameObject.GetComponent<WorldProperties>().isSeleceted == false)
                                {

                                    worldNumber = hit.transform.gameObject.GetComponent<WorldProperties>().worldNumber;

                                    if (lastWorldSelected != null)
                                    {
                                        lastWorldSelected.GetComponent<WorldProperties>().isSeleceted = false;
                                    }

                                    hit.transform.gameObject.GetComponent<WorldProperties>().isSeleceted = true;
                                    lastWorldSelected = hit.transform.gameObject;


                                    currentRotation = universe.transform.eulerAngles;
                                    // Uses the same slot angle and short-turn adjustments as the
                                    // tap path.
                                    rotateTo = new Vector3(0, 90 * (worldNumber-(4* universeNumber) - 1), 0);

                                    if (rotateTo.y == 0 && currentRotation.y > 180)
                                    {
                                        rotateTo = new Vector3(0, 360, 0);
                                    }

                                    if (currentRotation.y > -90 && currentRotation.y < 90 && rotateTo.y > 180)
                                    {
                                        rotateTo = new Vector3(0, -90, 0);
                                    }

                                    States.currentWorldSelected = worldNumber;


                                    rotating = true;
                                }
                                else
                                { 
                                    if (worldNumber <= States.worldsAvailable && worldNumber > 0)
                                    {
                                        States.currentWorldSelected = worldNumber;

                                        gotoWorld = true;
                                    }
                                }
                            }
                        }
                    }
                }


                // Advances the turn: the movement clip starts on the first frame at half volume
                // with a random pitch from 0.7 to 0.8, the world panels stay hidden, and the Euler
                // angles are blended by the curve weight.
                if (rotating)
                {
                    particles.Clear();
                    particles.Stop();

                    if (!movementAudioSource.isPlaying && currentRotationTime == 0)
                    {

                        movementAudioSource.PlayOneShot(switchBetweenWorldsClip);
                        movementAudioSource.volume = 0.5f;
                        movementAudioSource.pitch = Random.Range(0.7f, 0.8f);
                    }
                    worldSign.gameObject.SetActive(false);
                    worldDescription.gameObject.SetActive(false);
                    worldUnlock.gameObject.SetActive(false);

                    currentRotationTime += Time.deltaTime;


                    float percentage = rotationCurve.Evaluate(currentRotationTime);
                    universe.transform.eulerAngles = Vector3.Lerp(currentRotation, rotateTo, percentage);

                    // Ending on an exact 1 leaves the carousel on the target angle, and resetting
                    // the time lets the next animation play its sound again.
                    if (percentage == 1.0)
                    {
                        rotating = false;
                        currentRotationTime = 0.0f;
                    }


                }
                else if (movingToUniverse)
                {
                    // Same timing, sound and hidden panels as a turn, but the camera position is
                    // blended from currentLocation to moveToUniverse.
                    particles.Clear();
                    particles.Stop();

                    if (!movementAudioSource.isPlaying && currentRotationTime == 0)
                    {

                        movementAudioSource.PlayOneShot(switchBetweenWorldsClip);
                        movementAudioSource.volume = 0.5f;
                        movementAudioSource.pitch = Random.Range(0.7f, 0.8f);
                    }


                    worldSign.gameObject.SetActive(false);
                    worldDescription.gameObject.SetActive(false);
                    worldUnlock.gameObject.SetActive(false);

                    currentRotationTime += Time.deltaTime;

                    float percentage = rotationCurve.Evaluate(currentRotationTime);
                    mainCamera.transform.position = Vector3.Lerp(currentLocation, moveToUniverse, percentage);

                    if (percentage == 1.0)
                    {
                        movingToUniverse = false;
                        currentRotationTime = 0.0f;
                    }

                }
                else
                {


                    // Idle on an unlocked world: the particles run, the world spins at 10 degrees
                    // per second, and the sign and description are shown and refreshed once, when
                    // the sign is found hidden.
                    if (worldNumber <= States.worldsAvailable && worldNumber > 0)
                    {
                        particles.Play();
                        worlds[worldNumber - 1].gameObject.transform.eulerAngles = new Vector3(
                            worlds[worldNumber - 1].gameObject.transform.eulerAngles.x, worlds[worldNumber - 1].gameObject.transform.eulerAngles.y + 10 * Time.deltaTime,
                            worlds[worldNumber - 1].gameObject.transform.eulerAngles.z
                        );


                        if (worldSign.gameObject.activeSelf == false)
                        {
                            worldSign.gameObject.SetActive(true);
                            worldDescription.gameObject.SetActive(true);
                            UIUpdate();
                        }
                    }
                    else
                    {
                        // Idle on a locked world: the unlock panel replaces the sign and
                        // description, and is likewise refreshed only when it was hidden.
                        if (worldUnlock.gameObject.activeSelf == false)
                        {
                            worldUnlock.gameObject.SetActive(true);
                            worldSign.gameObject.SetActive(false);
                            worldDescription.gameObject.SetActive(false);
                            UIUpdate();
                        }



                    }

                }

                // U sets 75 available levels and 4 available worlds, saves both and refreshes the
                // panels.
                if (Input.GetKeyDown(KeyCode.U))
                {
                    States.levelsAvailable = 75;
                    PlayerPrefs.SetInt("Progress", States.levelsAvailable);

                    States.worldsAvailable = 4;
                    PlayerPrefs.SetInt("WorldProgress", States.worldsAvailable);
                    States.cacheUpdate();

                    UIUpdate();
                }


                // P flips the premium flag and saves it.
                if (Input.GetKeyDown(KeyCode.P))
                {
                    States.isPremium = !States.isPremium;
                    PlayerPrefsX.SetBool("Premium", States.isPremium);
                    States.cacheUpdate();
                }


            }
        }


    }

    /// <summary>
    /// Called from Start, from Update when the idle panels appear, during the unlock effect and
    /// after key U. It first makes each persisted per-level list exactly States.levelCount long,
    /// then derives progress, world unlocks and the panels from those lists, so the resizing must
    /// stay ahead of the reads.
    /// </summary>
    public void UIUpdate()
    {


        // Summed as a float so that the progress division below is not integer division.
        float totalLevelStars = 0;

        foreach (int level in States.levelAllStars)
        {
            totalLevelStars += level;
        }
      

        // levelCount is raised to the build's scene count minus States.levelsBeforeStart and never
        // lowered here; for example, 40 scenes with 6 before the levels give 34.
        if (States.levelCount < SceneManager.sceneCountInBuildSettings - States.levelsBeforeStart)
        {
            States.levelCount = SceneManager.sceneCountInBuildSettings - States.levelsBeforeStart;
        }

        // Each list below is padded or trimmed to levelCount and saved through PlayerPrefsX after
        // every single add or remove; padding uses false or 0, except levelAllNumbers, which is
        // padded with the index itself.
        if (States.levelCompleted.Count < States.levelCount)
        {
            for (int i = States.levelCompleted.Count; i < States.levelCount; i++)
            {
                States.levelCompleted.Add(false);


                PlayerPrefsX.SetBoolArray("LevelCompleted", States.levelCompleted.ToArray());
            }
        }
        else if (States.levelCompleted.Count > States.levelCount)
        {

            for (int i = States.levelCompleted.Count - 1; i >= States.levelCount; i--)
            {
                States.levelCompleted.RemoveAt(i);


                PlayerPrefsX.SetBoolArray("LevelCompleted", States.levelCompleted.ToArray());
            }
        }

        if (States.levelAllDiamonds.Count < States.levelCount)
        {
            for (int i = States.levelAllDiamonds.Count; i < States.levelCount; i++)
            {
                States.levelAllDiamonds.Add(false);


                PlayerPrefsX.SetBoolArray("levelAllDiamonds", States.levelAllDiamonds.ToArray());
            }
        }
        else if (States.levelAllDiamonds.Count > States.levelCount)
        {

            for (int i = States.levelAllDiamonds.Count - 1; i >= States.levelCount; i--)
            {
                States.levelAllDiamonds.RemoveAt(i);


                PlayerPrefsX.SetBoolArray("levelAllDiamonds", States.levelAllDiamonds.ToArray());
            }
        }

        if(States.levelAllNumbers.Count < States.levelCount)
        {
            for (int i = States.levelAllNumbers.Count; i < States.levelCount; i++)
            {
              
                States.levelAllNumbers.Add(i);


                PlayerPrefsX.SetIntArray("levelAllNumbers", States.levelAllNumbers.ToArray());
            }
        }
        else if (States.levelAllNumbers.Count > States.levelCount)
        {

            for (int i = States.levelAllNumbers.Count - 1; i >= States.levelCount; i--)
            {
                States.levelAllNumbers.RemoveAt(i);


                PlayerPrefsX.SetIntArray("levelAllNumbers", States.levelAllNumbers.ToArray());
            }
        }

        if (States.levelAllStars.Count < States.levelCount)
        {
            for (int i = States.levelAllStars.Count; i < States.levelCount; i++)
            {
                States.levelAllStars.Add(0);


                PlayerPrefsX.SetIntArray("levelAllStars", States.levelAllStars.ToArray());
            }
        }
        else if (States.levelAllStars.Count > States.levelCount)
        {

            for (int i = States.levelAllStars.Count - 1; i >= States.levelCount; i--)
            {
                States.levelAllStars.RemoveAt(i);


                PlayerPrefsX.SetIntArray("levelAllStars", States.levelAllStars.ToArray());
            }
        }

        if (States.levelAllMoves.Count < States.levelCount)
        {
            for (int i = States.levelAllMoves.Count; i < States.levelCount; i++)
            {
                States.levelAllMoves.Add(0);


                PlayerPrefsX.SetIntArray("levelAllMoves", States.levelAllMoves.ToArray());
            }
        }
        else if (States.levelAllMoves.Count > States.levelCount)
        {

            for (int i = States.levelAllMoves.Count - 1; i >= States.levelCount; i--)
            {
                States.levelAllMoves.RemoveAt(i);


                PlayerPrefsX.SetIntArray("levelAllMoves", States.levelAllMoves.ToArray());
            }
        }

        if (States.levelAllHintsShown.Count < States.levelCount)
        {
            for (int i = States.levelAllHintsShown.Count; i < States.levelCount; i++)
            {
                States.levelAllHintsShown.Add(0);


                PlayerPrefsX.SetIntArray("levelAllHintsShown", States.levelAllHintsShown.ToArray());
            }
        }
        else if (States.levelAllHintsShown.Count > States.levelCount)
        {

            for (int i = States.levelAllHintsShown.Count - 1; i >= States.levelCount; i--)
            {
                States.levelAllHintsShown.RemoveAt(i);


                PlayerPrefsX.SetIntArray("levelAllHintsShown", States.levelAllHintsShown.ToArray());
            }
        }

        // This per-world list follows the world count instead of the level count.
        if (States.diamondLevelUnlockInWorld.Count < States.amountOfWorlds)
        {
            for (int i = States.diamondLevelUnlockInWorld.Count; i < States.amountOfWorlds; i++)
            {
                States.diamondLevelUnlockInWorld.Add(0);


                PlayerPrefsX.SetIntArray("diamondLevelUnlockInWorld", States.diamondLevelUnlockInWorld.ToArray());
            }
        }
        else if (States.diamondLevelUnlockInWorld.Count > States.amountOfWorlds)
        {

            for (int i = States.diamondLevelUnlockInWorld.Count - 1; i >= States.amountOfWorlds; i--)
            {
                States.diamondLevelUnlockInWorld.RemoveAt(i);


                PlayerPrefsX.SetIntArray("diamondLevelUnlockInWorld", States.diamondLevelUnlockInWorld.ToArray());
            }
        }

        // Progress is stars over three per level: 45 stars across 34 levels give 45 / 102, which
        // rounds to 44%. An empty list gives 0 rather than dividing by zero.
        if (States.levelCompleted.Count > 0)
        {
            progession = (int)Mathf.Round(((totalLevelStars)/(States.levelCompleted.Count*3)) * 100);
        }
        else
        {
            progession = 0;
        }

        progress.text = progession + "%";

        // Same capped count as in Start; when it rises, the new world count is saved and
        // levelsAvailable is raised to at least 17 per earlier world, so a third world gives 34.
        int newWorldsAvailable = 0;
        foreach (int unlockAt in worldUnlockAt)
        {
            if (totalLevelStars >= unlockAt && newWorldsAvailable + 1 <= amountOfWorldsAvailable)
            {
                newWorldsAvailable++;
            }
        }

        if (newWorldsAvailable > States.worldsAvailable)
        {
            States.worldsAvailable = newWorldsAvailable;
            PlayerPrefs.SetInt("WorldProgress", States.worldsAvailable);
            if(States.levelsAvailable < 17*(newWorldsAvailable-1))
            {
                States.levelsAvailable = 17 * (newWorldsAvailable - 1);
                PlayerPrefs.SetInt("Progress", States.levelsAvailable);
            }
            
        }

        // For an unlocked world, the sign, the star and diamond totals and the completion badge
        // are filled in.
        if (worldNumber <= States.worldsAvailable && worldNumber > 0)
        {
            worldUnlock.gameObject.SetActive(false);
            worldSign.GetChild(0).gameObject.GetComponent<Text>().text = "WORLD " + worldNumber;
            worldSign.GetChild(0).gameObject.GetComponent<Shadow>().effectColor = worldColor[worldNumber - 1];

            int currentLevel = 0;
            int amountOfStars = 0;

            // A world's stars are those at one-based positions 17*(worldNumber-1)+1 through
            // 17*worldNumber; world 2 covers positions 18 to 34, which are list indices 17 to 33.
            foreach (int level in States.levelAllStars)
            {
                currentLevel++;

                if (currentLevel > 17 * (worldNumber - 1) && currentLevel <= 17 * worldNumber)
                {
                    amountOfStars = amountOfStars + level;
                }
            }

            currentLevel = 0;
            int amountOfDiamonds = 0;

            foreach (bool level in States.levelAllDiamonds)
            {
                currentLevel++;

                if (currentLevel > 17 * (worldNumber - 1) && currentLevel <= 17 * worldNumber)
                {
                    if (level)
                    {
                        amountOfDiamonds = amountOfDiamonds + 1;
                    }
                }
            }

            // Needs a levelCount of at least 17 times the world minus 1 (16 for world 1, 33 for
            // world 2), which also covers every index worldCompleted reads; this check and
            // worldCompleted use States.currentWorldSelected. Exactly one of the four badges under
            // child 4 is shown: 3 for all 51 stars, 2 for a completed world with all 4 diamonds, 1
            // for a completed world and 0 otherwise.
            if (States.levelCount >= 14 * States.currentWorldSelected + 3*(States.currentWorldSelected-1) + 2)
            {
                if (amountOfStars == 51)
                {
                    worldDescription.GetChild(4).GetChild(0).gameObject.SetActive(false);
                    worldDescription.GetChild(4).GetChild(1).gameObject.SetActive(false);
                    worldDescription.GetChild(4).GetChild(2).gameObject.SetActive(false);
                    worldDescription.GetChild(4).GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    if (worldCompleted(States.currentWorldSelected) && amountOfDiamonds == 4)
                    {
                        worldDescription.GetChild(4).GetChild(0).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(1).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(2).gameObject.SetActive(true);
                        worldDescription.GetChild(4).GetChild(3).gameObject.SetActive(false);
                    }
                    else if (worldCompleted(States.currentWorldSelected))
                    {
                        worldDescription.GetChild(4).GetChild(0).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(1).gameObject.SetActive(true);
                        worldDescription.GetChild(4).GetChild(2).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(3).gameObject.SetActive(false);
                    } else
                    {
                        worldDescription.GetChild(4).GetChild(0).gameObject.SetActive(true);
                        worldDescription.GetChild(4).GetChild(1).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(2).gameObject.SetActive(false);
                        worldDescription.GetChild(4).GetChild(3).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                worldDescription.GetChild(4).GetChild(0).gameObject.SetActive(true);
                worldDescription.GetChild(4).GetChild(1).gameObject.SetActive(false);
                worldDescription.GetChild(4).GetChild(2).gameObject.SetActive(false);
                worldDescription.GetChild(4).GetChild(3).gameObject.SetActive(false);
            }

            // Shown as stars out of 51, which is 17 levels times 3.
            worldDescription.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = "" + amountOfStars;
            worldDescription.GetChild(1).GetChild(1).gameObject.GetComponent<Text>().text = "/ " + 17 * 3;

            // The "/ 51" label sits at local x 11 beside a one-digit count and at x 19 beside a
            // two-digit one.
            if(amountOfStars < 10)
            {
                if (worldDescription.GetChild(1).GetChild(1).position.x != 11f)
                {
                    worldDescription.GetChild(1).GetChild(1).localPosition = new Vector3(11f, 0, 0);
                }

            }else if (amountOfStars > 9)
            {
                if (worldDescription.GetChild(1).GetChild(1).position.x != 19f)
                {
                    worldDescription.GetChild(1).GetChild(1).localPosition = new Vector3(19f, 0, 0);
                }
            }



            // Shown as diamonds out of 4.
            worldDescription.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = "" + amountOfDiamonds;
            worldDescription.GetChild(3).GetChild(1).gameObject.GetComponent<Text>().text = "/ " + 4;

        }
        else
        {
            // For a locked world, the sign and description are hidden and the unlock panel is
            // filled.
            worldSign.gameObject.SetActive(false);
            worldDescription.gameObject.SetActive(false);

            // Worlds within the cap show current stars against the world's threshold, left aligned
            // with an icon. The panel shifts left 8 units per character, markup tags included:
            // "<b>45</b>/70" has 12 characters, so it lands at x 74.
            if (worldNumber <= amountOfWorldsAvailable)
            {
                worldUnlock.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                worldUnlock.GetChild(0).gameObject.SetActive(true);
                string worldUnlockAtString = "<b>" + totalLevelStars + "</b>/" + worldUnlockAt[worldNumber - 1];
                worldUnlock.GetComponent<Text>().text = worldUnlockAtString;

                worldUnlock.localPosition = new Vector3(170 - worldUnlockAtString.Length * 8.0f, worldUnlock.localPosition.y, worldUnlock.localPosition.z);


            }
            else
            {
                // Worlds past the cap show "Coming Soon", centred and without the icon.
                worldUnlock.GetComponent<Text>().text = "Coming Soon";
                worldUnlock.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                worldUnlock.GetChild(0).gameObject.SetActive(false);
                worldUnlock.localPosition = new Vector3(0, worldUnlock.localPosition.y, worldUnlock.localPosition.z);

            }

            
        }



        // Remembers this universe's selection; the guard skips this while the list is still empty.
        if (worldSelectedInUniverse.Count > 0)
        {
            worldSelectedInUniverse[universeNumber] = States.currentWorldSelected;
        }


        int counter = 0;

        // Materials are chosen by position in worlds, so worldWall and worldFloor need an entry
        // for each world. Unlocked worlds get their own materials, except that during the unlock
        // effect the world numbered States.worldsAvailable stays hidden like a locked one.
        foreach (GameObject world in worlds)
        {
            if ((world.GetComponent<WorldProperties>().worldNumber <= States.worldsAvailable && world.GetComponent<WorldProperties>().worldNumber > 0) && (
                    ( unlockWorld && world.GetComponent<WorldProperties>().worldNumber != States.worldsAvailable) ||
                    !unlockWorld
                ))
            {
                
                    world.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = worldWall[counter];
                    world.transform.GetChild(1).gameObject.GetComponent<Renderer>().material = worldFloor[counter];
               
            }
            else
            {
                world.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = hiddenWorld;
                world.transform.GetChild(1).gameObject.GetComponent<Renderer>().material = hiddenWorld;
                
            }

            counter = counter + 1;
           
        }

    }
    /// <summary>
    /// Switches to universes[universeNumber], so callers change universeNumber first. It clears the
    /// old selection flag, makes the universe's remembered world the new worldNumber and
    /// States.currentWorldSelected, and captures the camera's start and target for the vertical
    /// move; Update runs that move, while Start applies it at once.
    /// </summary>
    public void updateUniverse()
    {

        universe = universes[universeNumber];

        States.currentUniverseSelected = universeNumber;

        // Uses the outgoing worldNumber, so it must still be a valid one-based index; it starts at
        // 1.
        worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = false;

        worldNumber = worldSelectedInUniverse[universeNumber];

        States.currentWorldSelected = worldNumber;

        worlds[worldNumber - 1].GetComponent<WorldProperties>().isSeleceted = true;
        lastWorldSelected = worlds[worldNumber - 1];

        currentLocation = mainCamera.transform.position;
        // Only y changes, so the move goes straight up or down to the universe's height.
        moveToUniverse = new Vector3(mainCamera.transform.position.x, universe.transform.position.y, mainCamera.transform.position.z);
    }



    /// <summary>
    /// Checks the first 14 levelCompleted entries of the world's 17-entry block, starting at index
    /// 17*(worldNumber-1), and returns false at the first incomplete level; for world 2 it checks
    /// indices 17 to 30. The list must be long enough or the indexer throws, which UIUpdate's
    /// levelCount check ensures before it calls this.
    /// </summary>
    public bool worldCompleted(int worldNumber)
    {

        int firstLevelOfWorld = 14 * (worldNumber - 1) + 3 * (worldNumber - 1);

        for (int i = firstLevelOfWorld; i < firstLevelOfWorld + 14; i++)
        {
            if (States.levelCompleted[i] != true)
            {
                return false;
            }
        }

        return true;
    }
}
