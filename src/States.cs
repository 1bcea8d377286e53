/*
 * Holds the game's shared state in static fields that other scripts read and write, and, as a
 * scene component, loads saved progress on Start and restarts the current scene when lost is set.
 * cacheUpdate copies saved progress, hints, premium status and per-level lists from player
 * preferences into the statics. Update's restart path counts the reset, starts an asynchronous
 * reload of the active scene and clears the round's result flags.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class States : MonoBehaviour {
    public static bool isMobile = true;

    public static bool isPremium = false;

    public static bool won = false;

    public static bool winning = false;

    public static bool lost = false;

    public static bool hideUI = false;

    public static bool exit = false;

    /// <summary>
    /// Offset from a scene's build index to its position in the per-level lists; for example, build
    /// index 5 maps to entry 2.
    /// </summary>
    public static int levelsBeforeStart = 3;

    public static bool gotDiamond = false;

    public static int tempStars = 0;
    public static bool tempDiamond = false;

    public static int levelCount = 0;

    /// <summary>
    /// Indexed by build index minus levelsBeforeStart, as is levelAllDiamonds; it starts empty and
    /// is replaced from saved data when cacheUpdate finds a non-empty array.
    /// </summary>
    public static List<bool> levelCompleted = new List<bool>();

    public static List<bool> levelAllDiamonds = new List<bool>();

    public static List<int> levelAllStars = new List<int>();

    public static List<int> levelAllMoves = new List<int>();

    public static List<int> levelAllHintsShown = new List<int>();

    public static List<int> levelAllNumbers = new List<int>();

    public static int levelsAvailable = 0;

    public static int worldsAvailable = 1;

    public static List<int> diamondLevelUnlockInWorld = new List<int>();

    public static List<int> worldsUnlockedAt = new List<int>();

    public static bool secretWorld = false;

    public static List<int> diamondsLevels = new List<int>();

    public static List<Color> diamondColors = new List<Color>();

    public static float worldSelectZoom = 49;

    public static bool MusicMuted = false;
    public static bool SoundMuted = false;

    /// <summary>
    /// cacheUpdate overwrites hints with the saved "Hints" value, so the 3 here only lasts until
    /// the first load.
    /// </summary>
    public static int hints = 3;
    public static int hintAmountDefault = 3;
    public static int hintAtLevel = 0;

    public static int hintsInLevel = 3;

    public static int previousHintAmountShowed = 0;

    public static int amountOfResetsOnLevel = 0;

    public static int currentLevelPlayed = 0;

    public static bool isInWorldView = false;

    public static bool fromTitleScreen = false;

    public static int returnedToGameStartSound = 3;

    public static int currentWorldSelected = 1;

    public static int amountOfWorlds = 0;

    public static int amountOfWorldsAvailable = 0;

    public static int currentUniverseSelected = 0;

    public static bool restartHelperTriggered = false;

    public static bool restartHelperSeen = false;

    public static bool firstSession = true;

    public static bool firstTimeLoadedLevel = true;

    public static bool isLevelCompleted = false;

    public static bool PopupUI = false;

    public static int storedDateNumber = 0;

    public static bool newDay = false;

    public static float timeLevelStarted = 0;

    public static bool didHelperTask = false;

    public static int amountOfSoundsPlaying = 0;

    public static float tempBlockFallSpeed = 2;

    public static bool gameCompleted = false;

    // Use this for initialization
    void Start() {
        cacheUpdate();
        isLoaded = true;
    }

    /// <summary>
    /// Cleared once a reload is queued, so the lost check below fires only once per restart.
    /// </summary>
    private static bool isLoaded = true;
    // Update is called once per frame
    void Update() {
        // Test
        if (Input.GetKey(KeyCode.R)) {
            lost = true;
        }
        // Reset Game Scene

        if (lost) {
            if (isLoaded) {
                // If Deep Thinking Powerup Was Unlocked During This LEvel
                if (restartHelperTriggered) {
                    // A helper triggered during this attempt is marked as seen once the level
                    // restarts.
                    restartHelperTriggered = false;
                    restartHelperSeen = true;
                }

                // The reset count rises before the reload, and reset() clears lost, won,
                // gotDiamond and tempStars at once rather than after the scene loads, since the
                // coroutine only begins the load.
                amountOfResetsOnLevel++;
                isLoaded = false;
                StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex));
                reset();
            }

        }
    }

    public void reset() {
        won = false;
        lost = false;
        gotDiamond = false;
        tempStars = 0;
    }

    public static void cacheUpdate() {
        // PlayerPrefs.GetInt returns 0 for keys never saved, so a first run loads 0 for progress
        // and hints.
        levelsAvailable = PlayerPrefs.GetInt("Progress");
        worldsAvailable = PlayerPrefs.GetInt("WorldProgress");
        firstTimeLoadedLevel = PlayerPrefsX.GetBool("firstTimeLoadedLevel");
        hints = PlayerPrefs.GetInt("Hints");


        // A premium flag already true in memory is written to the save before being read back, so
        // this method can set the saved flag but never clears it.
        if (PlayerPrefsX.GetBool("Premium") == false && isPremium == true) {
            PlayerPrefsX.SetBool("Premium", true);
        }

        isPremium = PlayerPrefsX.GetBool("Premium");

        // Each saved list replaces the in-memory one only when non-empty, so a missing save keeps
        // whatever list is already held.
        if (PlayerPrefsX.GetIntArray("levelAllNumbers").ToList().Count > 0) {
            levelAllNumbers = PlayerPrefsX.GetIntArray("levelAllNumbers").ToList();
        }

        if (PlayerPrefsX.GetBoolArray("LevelCompleted").ToList().Count > 0) {
            levelCompleted = PlayerPrefsX.GetBoolArray("LevelCompleted").ToList();
        }

        if (PlayerPrefsX.GetBoolArray("levelAllDiamonds").ToList().Count > 0) {
            levelAllDiamonds = PlayerPrefsX.GetBoolArray("levelAllDiamonds").ToList();
        }

        if (PlayerPrefsX.GetIntArray("levelAllStars").ToList().Count > 0) {
            levelAllStars = PlayerPrefsX.GetIntArray("levelAllStars").ToList();
        }

        if (PlayerPrefsX.GetIntArray("levelAllMoves").ToList().Count > 0) {
            levelAllMoves = PlayerPrefsX.GetIntArray("levelAllMoves").ToList();
        }

        if (PlayerPrefsX.GetIntArray("levelAllHintsShown").ToList().Count > 0) {
            levelAllHintsShown = PlayerPrefsX.GetIntArray("levelAllHintsShown").ToList();
        }

        if (PlayerPrefsX.GetIntArray("diamondLevelUnlockInWorld").ToList().Count > 0) {
            diamondLevelUnlockInWorld = PlayerPrefsX.GetIntArray("diamondLevelUnlockInWorld").ToList();
        }
    }

    public static IEnumerator LoadLevel(int levelNumber) {
        // Low background loading priority trades load speed for smoother frames while the scene
        // loads.
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        AsyncOperation async = SceneManager.LoadSceneAsync(levelNumber);
        // isLoaded is set again by the loaded level's Start, so no restart is queued meanwhile.
        yield return async;
    }
}
