/*
 * Handles the ball reaching the hole. OnTriggerEnter nudges an arriving player, unless it is
 * already bumped, toward the hole's grid cell. OnTriggerStay records a stopped player and sets
 * didPutt, and the next Update does the scoring: it takes the move count, destroys the ball, and
 * sends analytics. It also stores completion, hints, diamonds, stars, best moves and progress in
 * States and player prefs, then emits particles and plays a win sound. Separately, while the
 * particles play, States.won is set after part of their lifetime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Goal : MonoBehaviour {
    private Level levelController;

    private int moveCount;
    private float countTime;
    private int amountOfHintsUsed;
    private bool didPutt = false;
    private GameObject ball;
    private Scene currentScene;
    public AudioClip[] winSounds;
	// Use this for initialization
	void Start () {
        levelController = GameObject.Find("MotherBrain").GetComponent<Level>();
        currentScene = SceneManager.GetActiveScene();
    }
	
	// Update is called once per frame
	void Update () {

        // won is set after startLifetime / 2.5 seconds of particles; a 5 second lifetime gives 2
        // seconds.
        if (transform.gameObject.GetComponent<ParticleSystem>().isPlaying && !States.won)
        {
            countTime += Time.deltaTime;
            if (countTime > transform.gameObject.GetComponent<ParticleSystem>().startLifetime / 2.5f)
            {
                States.won = true;
                countTime = 0;
            }
        }

        // didPutt is cleared first, so the scoring runs once per putt.
        if (didPutt)
        {
            didPutt = false;
            moveCount = ball.GetComponent<Movement>().getMoveCount();
            States.winning = true;
            Destroy(ball);

            // buildIndex - levelsBeforeStart is the zero-based slot of this level in every
            // per-level array in States.
            if (!States.levelCompleted[currentScene.buildIndex - States.levelsBeforeStart])
            {
                // Stores the level's levelNumber multiplied by the selected world.
                States.levelAllNumbers[currentScene.buildIndex - States.levelsBeforeStart] = levelController.levelNumber * States.currentWorldSelected;
                PlayerPrefsX.SetIntArray("levelAllNumbers", States.levelAllNumbers.ToArray());


                // Completing the scene four entries before the end of the build list sets
                // gameCompleted.
                if (currentScene.buildIndex == (SceneManager.sceneCountInBuildSettings - 4))
                {
                    States.gameCompleted = true;
                }
                // Gives the level's 1-based number, and each world holds 17 levels (14 + 3), so
                // sceneInWorld is the place within the world: number 20 in world 2 is 20 - 17 = 3.
                // Places 15 to 17 are labelled I, II and III for analytics.
                int buildIndex = currentScene.buildIndex - (States.levelsBeforeStart - 1);
                int sceneInWorld = buildIndex - (14 * (States.currentWorldSelected - 1) + (3 * (States.currentWorldSelected - 1)));
                string specialLevel = "" + sceneInWorld;
                if (sceneInWorld == 15)
                {
                    specialLevel = "I";

                } else if (sceneInWorld == 16)
                {
                    specialLevel = "II";

                } else if (sceneInWorld == 17)
                {
                    specialLevel = "III";
                }

                string levelGA = "Level " + States.currentWorldSelected + "-" + specialLevel;
                float totalTimeGA = Time.time - States.timeLevelStarted;
                int hintamt = States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart];
                Analytics.CustomEvent("levelCompleted", new Dictionary<string, object>
                {
                    {"level", levelGA },
                    { "moveCount", moveCount },
                    { "hintsUsed", hintamt },
                    { "time_seconds", totalTimeGA },
                    { "levelNumber", buildIndex },
                    { "levelInWorld", sceneInWorld },
                    { "worldNumber", States.currentWorldSelected },
                    { "universeNumber", States.currentUniverseSelected + 1 }
                });
            }
            
           // Sent on every completion below twoStarMoves - 1, not only the first, with that bound
           // reported as estimatedMoves.
           if (moveCount < (levelController.twoStarMoves - 1))
            {
                int buildIndex = currentScene.buildIndex - (States.levelsBeforeStart - 1);
                int sceneInWorld = buildIndex - (14 * (States.currentWorldSelected - 1) + (3 * (States.currentWorldSelected - 1)));
                string specialLevel = "" + sceneInWorld;
                if (sceneInWorld == 15)
                {
                    specialLevel = "I";

                }
                else if (sceneInWorld == 16)
                {
                    specialLevel = "II";

                }
                else if (sceneInWorld == 17)
                {
                    specialLevel = "III";
                }

                string levelGA = "Level " + States.currentWorldSelected + "-" + specialLevel;
                Analytics.CustomEvent("beyondMoves", new Dictionary<string, object>
                {
                    {"level", levelGA},
                    { "moveCount", moveCount},
                    { "estimatedMoves", (levelController.twoStarMoves - 1)},
                    { "levelNumber", buildIndex },
                    { "levelInWorld", sceneInWorld },
                    { "worldNumber", States.currentWorldSelected },
                    { "universeNumber", States.currentUniverseSelected + 1 }
                });
            }

            // Marked complete only after the first-completion check above, so that check sees the
            // old value.
            States.levelCompleted[currentScene.buildIndex - States.levelsBeforeStart] = true;
            States.hideUI = true;
            transform.gameObject.GetComponent<ParticleSystem>().Emit(50);
            Level.levelBegin = false;
            PlayerPrefsX.SetBool("firstTimeLoadedLevel", true);
            States.firstTimeLoadedLevel = true;
            States.amountOfResetsOnLevel = 0;
            // Read before the count is cleared; the stored hints are reset and saved only when
            // there were any.
            amountOfHintsUsed = States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart];
            if (States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart] > 0)
            {
                States.previousHintAmountShowed = 0;
                States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart] = 0;
                PlayerPrefsX.SetIntArray("levelAllHintsShown", States.levelAllHintsShown.ToArray());
            }

            PlayerPrefsX.SetBoolArray("LevelCompleted", States.levelCompleted.ToArray());

            // A diamond picked up during the level is saved for this level, and tempDiamond passes
            // it on.
            if (States.gotDiamond == true)
            {
                States.levelAllDiamonds[currentScene.buildIndex - States.levelsBeforeStart] = true;
                States.gotDiamond = false;
                States.tempDiamond = true;
                PlayerPrefsX.SetBoolArray("levelAllDiamonds", States.levelAllDiamonds.ToArray());
            }

            // With oneStarMoves 10 and twoStarMoves 6: 12 moves give 1 star, 7 give 2 and 5 give
            // 3; 0 moves fall through to 1 star with a random clip. winSounds needs at least three
            // clips.
            if (moveCount >= levelController.oneStarMoves)
            {
                States.tempStars = 1;
                transform.GetComponent<AudioSource>().clip = winSounds[2];
            }
            else if (moveCount < levelController.oneStarMoves && moveCount >= levelController.twoStarMoves)
            {
                States.tempStars = 2;
                transform.GetComponent<AudioSource>().clip = winSounds[1];
            }
            else if (moveCount < levelController.twoStarMoves && moveCount > 0)
            {
                States.tempStars = 3;
                transform.GetComponent<AudioSource>().clip = winSounds[0];
            }
            else
            {
                States.tempStars = 1;
                transform.GetComponent<AudioSource>().clip = winSounds[Random.Range(0, winSounds.Length)];
            }

            if (!States.SoundMuted)
            {
                transform.GetComponent<AudioSource>().Play();
            }
            
            // Stars and moves are overwritten together, so a run with more stars but more moves
            // also replaces the stored move count.
            if (moveCount < States.levelAllMoves[currentScene.buildIndex - States.levelsBeforeStart] || States.tempStars > States.levelAllStars[currentScene.buildIndex - States.levelsBeforeStart])
            {
                States.levelAllStars[currentScene.buildIndex - States.levelsBeforeStart] = States.tempStars;
                PlayerPrefsX.SetIntArray("levelAllStars", States.levelAllStars.ToArray());

                States.levelAllMoves[currentScene.buildIndex - States.levelsBeforeStart] = moveCount;
                PlayerPrefsX.SetIntArray("levelAllMoves", States.levelAllMoves.ToArray());
            }

            // For premium players, finishing level 4 of a world opens up to the world's 14th
            // level: world 1 opens 14, world 2 opens 28 + 3 = 31.
            if (States.isPremium && States.levelsAvailable < currentScene.buildIndex - (States.levelsBeforeStart - 1) && currentScene.buildIndex - (States.levelsBeforeStart - 1) == 4 + 14 * (States.currentWorldSelected - 1) + (3 * (States.currentWorldSelected - 1)) )
            {
                States.levelsAvailable = 14 * States.currentWorldSelected + (3 * (States.currentWorldSelected - 1));
                PlayerPrefs.SetInt("Progress", States.levelsAvailable);
            }

            // Otherwise progress moves up to this level's number, only for levels before the
            // world's 14th, so the last levels never raise it here.
            if (States.levelsAvailable < currentScene.buildIndex - (States.levelsBeforeStart - 1) && ((currentScene.buildIndex - (States.levelsBeforeStart - 1)) < 14 * States.currentWorldSelected + (3 * (States.currentWorldSelected - 1))))
            {
                States.levelsAvailable = currentScene.buildIndex - (States.levelsBeforeStart - 1);
                PlayerPrefs.SetInt("Progress", States.levelsAvailable);
            }
            
        }
	}

    void OnTriggerEnter(Collider objectHit)
    {
        
        if (objectHit.transform.tag == "Player" && !States.won && !objectHit.GetComponent<Movement>().isBumped)
        {
            // The direction to the hole is normalized and then cast to int, so only axis-aligned
            // offsets survive as 1 or -1; a diagonal such as (0.71, 0.71) becomes (0, 0).
            Vector3 dir = new Vector3(transform.position.x - objectHit.transform.position.x,
                                                transform.position.y - objectHit.transform.position.y);
            dir.Normalize();
            objectHit.GetComponent<Movement>().bump((int)transform.position.x, (int)transform.position.y, (int)dir.x, (int)dir.y);
        }
        
    }

    void OnTriggerStay(Collider objectHit)
    {
        // The putt counts only once the ball has stopped inside the trigger.
        if (objectHit.transform.tag == "Player" && !States.won && !objectHit.GetComponent<Movement>().getMoving())
        {
            ball = objectHit.gameObject;
            didPutt = true;
        }
    }
}
