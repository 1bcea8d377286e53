/*
 * Runs the in-level interface of a Unity puzzle game by reading and writing the static state in
 * States and Level every frame. Start caches the Level, Movement and BallFall components and tints
 * the HUD, win screen, score board and connection screen with the current world's colours. Update
 * then shows or hides HUD buttons, plays the timed star and diamond reveal after a win, records
 * best-move results when a level completes, fills in the score board, fades to black before
 * loading a scene, and keeps the hint badge in sync. The public methods only set flags such as
 * showScoreScreen or transitionTo, and Update acts on those flags in later frames. hintCounter
 * holds the last hint count written to the help button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class generalMenu : MonoBehaviour {

	/// <summary>
	/// Many of these are addressed by child index (GetChild(1), GetChild(7) and so on), so
	/// reordering their children in the hierarchy changes which element gets coloured or toggled.
	/// </summary>
	public RectTransform ScoreBoard, connectionScreen, WinScreen, MenuNextBT, MenuBackBT, MoveCounter,
	backButton, scoreButton, restartButton, helpButton, Star_none, Star_gold, Diamond, Score_Star_none, Score_Star_gold;
	public AnimationCurve highlightFlow;
	/// <summary>
	/// One timer and speed pair is shared by every pulsing highlight (next, back, restart and help
	/// buttons); the speed's sign flips at each end so the timer swings between 0 and 1.
	/// </summary>
	private float highlightTimer, highlightSpeed = 0.76f;
	/// <summary>
	/// Each list is indexed by currentWorldSelected-1, so it needs at least one entry per playable
	/// world or the lookups throw.
	/// </summary>
	public List<Color> worldUIColor, worldUIColor2, worldUIColor3, worldUIColor4;
	public Color[ ] diamondColor;
	public Image diamond;
	public Text movesText, scoreLevelText;
	/// <summary>
	/// Seconds since the win began; the star, diamond and highlight timings are all measured
	/// against it, and this class only ever adds to it.
	/// </summary>
	private float StarTimer;
	public SoundMixer soundMixerController;
	public AudioSource soundSource;

	public AudioClip starSound;
	/// <summary>
	/// diamondScreen latches once the diamond reveal takes over from the stars; playDiamondSound
	/// makes the diamond sound play once; transitionTo drives the fade-out in Update.
	/// </summary>
	private bool diamondScreen, playDiamondSound, transitionTo;
	/// <summary>
	/// Build index handed to States.LoadLevel when the fade finishes.
	/// </summary>
	private int levelNumberLoad;
	/// <summary>
	/// Set when a win raises the count of unlocked worlds; backToMenu then goes to backToWorld.
	/// </summary>
	private bool worldUnlocked;

	private GameObject fadeScreen;
	public AnimationCurve fadeCurve;
	/// <summary>
	/// Start alpha of the fade; set to 0 on the first fade frame and back to 1 once the scene load
	/// begins.
	/// </summary>
	private float currentFadeTime, currentFade = 1f;

	public Sprite activeButton, restartIcon, restartIcon_none, helpIcon, helpIcon_none;
	/// <summary>
	/// showScoreScreen keeps the score board open; ingameScreen chooses which pair of its buttons
	/// is shown.
	/// </summary>
	private bool showScoreScreen, ingameScreen;
	/// <summary>
	/// Latches true after the player first moves, which stops the help-button pulse.
	/// </summary>
	private bool firstMove;

	private Level levelController;
	private Movement movementController;
	private BallFall ballFallController;
	public GameObject touchPoint, movesScore1, movesScore2, movesScore3, movesScore_best;
	/// <summary>
	/// buildIndex minus States.levelsBeforeStart gives this level's index into the per-level arrays
	/// in States.
	/// </summary>
	private Scene currentScene;


	/// <summary>
	/// FindGameObjectWithTag returns null when no object has the tag, so the chained GetComponent
	/// calls throw if MotherBrain or the Player are missing.
	/// </summary>
	void Start() {
		fadeScreen = GameObject.FindGameObjectWithTag("Fadescreen");

		levelController = GameObject.Find ("MotherBrain").GetComponent<Level>();
		movementController = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>();
		ballFallController = GameObject.FindGameObjectWithTag("Player").GetComponent<BallFall>();

		// currentWorldSelected is 1-based, so world 1 reads index 0 of each colour list.
		backButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
		scoreButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
		restartButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
		helpButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
		helpButton.GetChild(1).GetChild(0).GetComponent<Text>().text = ""+States.hints;

		WinScreen.GetChild(1).GetComponent<Image>().color = worldUIColor3[States.currentWorldSelected-1];
		WinScreen.GetChild(2).GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		WinScreen.GetChild(7).GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		WinScreen.GetChild(8).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		WinScreen.GetChild(9).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		WinScreen.GetChild(10).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];

		ScoreBoard.GetChild(1).GetComponent<Image>().color = worldUIColor3[States.currentWorldSelected-1];
		ScoreBoard.GetChild(4).GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		Transform movesScore = ScoreBoard.transform.GetChild(2);
		movesScore.GetChild(0).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		movesScore.GetChild(1).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		movesScore.GetChild(2).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		movesScore.GetChild(3).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];
		movesScore1.GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		movesScore2.GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		movesScore3.GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		movesScore_best.GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];

		connectionScreen.GetChild(1).GetComponent<Image>().color = worldUIColor3[States.currentWorldSelected-1];
		connectionScreen.GetChild(2).GetComponent<Shadow>().effectColor = worldUIColor2[States.currentWorldSelected-1];
		connectionScreen.GetChild(4).GetComponent<Image>().color = worldUIColor2[States.currentWorldSelected-1];

		currentScene = SceneManager.GetActiveScene();
	}

	/// <summary>
	/// The hideUI block runs first, so the isLevelCompleted block further down can hide the HUD
	/// again in the same frame.
	/// </summary>
	void Update() {
		if (States.hideUI == true) {
			backButton.gameObject.SetActive(false);
			scoreButton.gameObject.SetActive(false);
			restartButton.gameObject.SetActive(false);
			helpButton.gameObject.SetActive(false);
			MoveCounter.gameObject.SetActive(false);
		} else {
			backButton.gameObject.SetActive(true);
			scoreButton.gameObject.SetActive(true);
			restartButton.gameObject.SetActive(true);
			helpButton.gameObject.SetActive(true);
			MoveCounter.gameObject.SetActive(true);
		}

		if (Input.GetKeyDown(KeyCode.H)) {
			States.hideUI = !States.hideUI;
		}

		if (States.won == true) {

			// The win screen is only inactive on the first won frame, so this setup runs once per
			// win.
			if (!WinScreen.gameObject.activeSelf) {
				movesText.text = MoveCounter.GetComponent<Text>().text;
				WinScreen.gameObject.SetActive(true);
				if (States.tempDiamond == true) {
					int diamondNum = 0;
					// Counts diamonds in this world's block of 17 level indices, e.g. world 2
					// scans 17 to 33, and skips indices past levelCount.
					for (int i = 17 * (States.currentWorldSelected-1); i < 17 * (States.currentWorldSelected); i++) {
						if (i < States.levelCount) {
							if (States.levelAllDiamonds[i] == true) {
								diamondNum++;
							}
						}
					}
					// Shows the indicator on the back button whenever the world's diamond count is
					// not 3.
					if (diamondNum != 3) {
						MenuBackBT.GetChild(2).gameObject.SetActive(true);
					}
				}

				int starCount = 0;
				foreach (int levelStar in States.levelAllStars) {
					starCount += levelStar;
				}
				int worldsAvailable = 0;
				// Counts the unlock thresholds that the total star count meets, capped at
				// amountOfWorldsAvailable; with 40 stars and thresholds 0, 30, 60 the result is 2.
				foreach (int requiredStars in States.worldsUnlockedAt) {
					if (starCount >= requiredStars && worldsAvailable + 1 <= States.amountOfWorldsAvailable) {
						worldsAvailable += 1;
					}
				}
				if (worldsAvailable > States.worldsAvailable) {
					worldUnlocked = true;
					// Saved progress is the first level index of the highest unlocked world, e.g.
					// 2 worlds gives 17.
					States.levelsAvailable = 17 * (worldsAvailable - 1);
					PlayerPrefs.SetInt("Progress", States.levelsAvailable);
					MenuBackBT.GetChild(2).gameObject.SetActive(true);
				}
			}

			StarTimer += Time.deltaTime;
			// Star timeline: gold star n appears at 0, 0.6 and 1.2 s, and 0.45 s later its empty
			// star is hidden with a sound. The activeSelf check keeps the sound to one play per
			// star.
			if (diamondScreen == false) {
				if (States.tempStars > 0) {
					Star_gold.GetChild(0).gameObject.SetActive(true);
					if (StarTimer > .45f && Star_none.GetChild(0).gameObject.activeSelf == true) {
						soundSource.PlayOneShot(starSound);
						Star_none.GetChild(0).gameObject.SetActive(false);
					}
				}
				if (States.tempStars > 1) {
					if (StarTimer > .6f) {
						Star_gold.GetChild(1).gameObject.SetActive(true);
					}
					if (StarTimer > 1.05f && Star_none.GetChild(1).gameObject.activeSelf == true) {
						soundSource.PlayOneShot(starSound);
						Star_none.GetChild(1).gameObject.SetActive(false);
					}
				}
				if (States.tempStars > 2) {
					if (StarTimer > 1.2f) {
						Star_gold.GetChild(2).gameObject.SetActive(true);
					}
					if (StarTimer > 1.65f &&  Star_none.GetChild(2).gameObject.activeSelf == true) {
						soundSource.PlayOneShot(starSound);
						Star_none.GetChild(2).gameObject.SetActive(false);
					}
				}
			}
			// The next-button pulse starts at tempStars*0.75-0.5 s (1.75 s for 3 stars), only
			// without a diamond and only on level index 0.
			if (StarTimer > States.tempStars*.75f-.5f && States.tempDiamond == false && currentScene.buildIndex - States.levelsBeforeStart == 0) {
				highlightTimer += Time.deltaTime * highlightSpeed;
				float bgAmount = highlightFlow.Evaluate (highlightTimer);
				Color tempBG = Color.Lerp (worldUIColor2 [States.currentWorldSelected - 1], worldUIColor4 [States.currentWorldSelected - 1], bgAmount);
				MenuNextBT.GetComponent<Image> ().color = tempBG;
				// Reversing at each end gives a ping-pong; at speed 0.76 one sweep takes about 1.3
				// s.
				if ((highlightTimer >= 1 && highlightSpeed > 0) || (highlightTimer <= 0 && highlightSpeed < 0)) {
					highlightSpeed = highlightSpeed * -1;
				}
			}
			if (StarTimer > States.tempStars*.75f-.5f && MenuBackBT.GetChild(2).gameObject.activeSelf == true) {
				highlightTimer += Time.deltaTime * highlightSpeed;
				float bgAmount = highlightFlow.Evaluate (highlightTimer);
				Color tempBG = Color.Lerp (worldUIColor2 [States.currentWorldSelected - 1], worldUIColor4 [States.currentWorldSelected - 1], bgAmount);
				MenuBackBT.GetComponent<Image> ().color = tempBG;
				if ((highlightTimer >= 1 && highlightSpeed > 0) || (highlightTimer <= 0 && highlightSpeed < 0)) {
					highlightSpeed = highlightSpeed * -1;
				}
			}
			if (StarTimer > States.tempStars*.75f+1f && States.tempDiamond == true && MenuBackBT.GetChild(2).gameObject.activeSelf == true) {
				highlightTimer += Time.deltaTime * highlightSpeed;
				float bgAmount = highlightFlow.Evaluate (highlightTimer);
				Color tempBG = Color.Lerp (worldUIColor2 [States.currentWorldSelected - 1], worldUIColor4 [States.currentWorldSelected - 1], bgAmount);
				MenuBackBT.GetComponent<Image> ().color = tempBG;
				if ((highlightTimer >= 1 && highlightSpeed > 0) || (highlightTimer <= 0 && highlightSpeed < 0)) {
					highlightSpeed = highlightSpeed * -1;
				}
			}

			// Diamond timeline for tempStars=2: the stars are cleared at 1.3 s, the diamond
			// appears at 1.5 s and its sound plays at 1.9 s. Clearing tempDiamond there ends this
			// block, and diamondScreen stays true so the star timeline stays off.
			if (States.tempDiamond == true) {
				if (StarTimer > States.tempStars*.75f && !Diamond.gameObject.activeSelf) {
					Diamond.gameObject.SetActive (true);
				}
				if (StarTimer > States.tempStars*.75f+.4f && playDiamondSound == false) {
					Diamond.GetChild(0).GetComponent<AudioSource>().Play();
					playDiamondSound = true;
					States.tempDiamond = false;
				}
				if (StarTimer > States.tempStars*.75f-.2f && diamondScreen == false) {
					diamondScreen = true;

					// The bounds check leaves the diamond's existing colour for worlds beyond the
					// diamondColor array.
					if (States.currentWorldSelected - 1 < diamondColor.Length) {
						Diamond.GetComponent<Image>().color = diamondColor[States.currentWorldSelected-1];
					}

					Star_none.GetChild(0).gameObject.SetActive(false);
					Star_none.GetChild(1).gameObject.SetActive(false);
					Star_none.GetChild(2).gameObject.SetActive(false);
					Star_gold.GetChild(0).gameObject.SetActive(false);
					Star_gold.GetChild(1).gameObject.SetActive(false);
					Star_gold.GetChild(2).gameObject.SetActive(false);
				}
			}
		}

		if (States.isLevelCompleted == true) {
			MoveCounter.gameObject.SetActive(false); backButton.gameObject.SetActive(false); scoreButton.gameObject.SetActive(false); restartButton.gameObject.SetActive(false); helpButton.gameObject.SetActive(false);

			// Writes only when the stored value differs, so the save happens once. With 3 stars
			// the best moves become twoStarMoves-1 (8 gives 7), and with 2 stars they become
			// oneStarMoves-1.
			if (States.levelAllNumbers[currentScene.buildIndex - States.levelsBeforeStart] != levelController.levelNumber*States.currentWorldSelected) {
				States.levelAllNumbers[currentScene.buildIndex - States.levelsBeforeStart] = levelController.levelNumber*States.currentWorldSelected;
				PlayerPrefsX.SetIntArray ("levelAllNumbers", States.levelAllNumbers.ToArray ());
				if (States.levelAllStars[currentScene.buildIndex - States.levelsBeforeStart] == 3) {
					States.levelAllMoves[currentScene.buildIndex - States.levelsBeforeStart] = levelController.twoStarMoves-1;
				}
				if (States.levelAllStars[currentScene.buildIndex - States.levelsBeforeStart] == 2) {
					States.levelAllMoves[currentScene.buildIndex - States.levelsBeforeStart] = levelController.oneStarMoves-1;
				}
				PlayerPrefsX.SetIntArray ("levelAllMoves", States.levelAllMoves.ToArray ());
			}
			// Stays set each frame while completed, so the score board cannot be toggled shut
			// until startGameFromScoreBoard clears isLevelCompleted.
			showScoreScreen = true;
		}

		if (showScoreScreen == true) {
			ScoreBoard.gameObject.SetActive(true);
			// Passes true while the board is open and false when it closes, the same pattern
			// connectionScreenActive uses for its screen.
			movementController.setMoving(true);
			movementController.resetFirstTouchInputPos();

			Transform buttonHolder = ScoreBoard.transform.GetChild(2);
			// When opened with scoreScreen, children 2 and 3 are shown; otherwise children 0 and 1
			// are shown.
			if (ingameScreen == true) {
				buttonHolder.GetChild(0).gameObject.SetActive(false);
				buttonHolder.GetChild(1).gameObject.SetActive(false);
				buttonHolder.GetChild(2).gameObject.SetActive(true);
				buttonHolder.GetChild(3).gameObject.SetActive(true);
			} else {
				buttonHolder.GetChild(0).gameObject.SetActive(true);
				buttonHolder.GetChild(1).gameObject.SetActive(true);
				buttonHolder.GetChild(2).gameObject.SetActive(false);
				buttonHolder.GetChild(3).gameObject.SetActive(false);
			}

			// The label is the position in the world's block of 17; positions 15 to 17 show as I,
			// II and III, e.g. index 31 gives 31%17+1 = 15, shown as "I".
			string levelNumber = "" + ((currentScene.buildIndex - States.levelsBeforeStart) % 17 + 1);
			if (levelNumber == "15") {
				levelNumber = "I";
			} else if (levelNumber == "16") {
				levelNumber = "II";
			} else if (levelNumber == "17") {
				levelNumber = "III";
			}
			scoreLevelText.text = "LEVEL " + levelNumber;
			// The diamond icon appears only on diamond levels and takes the world's colour only
			// once that diamond has been earned.
			if (States.diamondsLevels.Contains(currentScene.buildIndex - States.levelsBeforeStart)) {
				diamond.gameObject.SetActive(true);
				if (States.levelAllDiamonds[currentScene.buildIndex - States.levelsBeforeStart] == true) {
					diamond.color = States.diamondColors[States.currentWorldSelected-1];
				}
			} else {
				diamond.gameObject.SetActive(false);
			}

			movesScore1.GetComponent<Text>().text = ""+(levelController.twoStarMoves-1);
			movesScore2.GetComponent<Text>().text = ""+(levelController.oneStarMoves-1);
			int levelStarCount = States.levelAllStars[currentScene.buildIndex - States.levelsBeforeStart];
			// Turns on one gold star per earned star; stars beyond the count are left as they are.
			for (int i = 0; i < levelStarCount; i++) {
				Score_Star_none.GetChild(i).gameObject.SetActive(false);
				Score_Star_gold.GetChild(i).gameObject.SetActive(true);
			}
			movesScore_best.GetComponent<Text>().text = ""+States.levelAllMoves[currentScene.buildIndex - States.levelsBeforeStart];
		} else if (showScoreScreen == false && ScoreBoard.gameObject.activeSelf == true) {
			ScoreBoard.gameObject.SetActive(false);
			movementController.setMoving(false);
			movementController.resetFirstTouchInputPos();
		}

		if (transitionTo == true) {
			// First fade frame: start fully transparent and switch the overlay on.
			if (!fadeScreen.activeSelf) {
				currentFade = 0f;
				fadeScreen.GetComponent<Image>().color = new Color(0,0,0,currentFade);
				fadeScreen.SetActive(true);
			}
			float desired = 1f;
			currentFadeTime += Time.deltaTime;
			float curveAmount = fadeCurve.Evaluate(currentFadeTime);
			float lerpedValue = Mathf.Lerp(currentFade,desired,curveAmount);

			fadeScreen.GetComponent<Image>().color = new Color(0,0,0,lerpedValue);

			// The load starts only when the curve returns exactly 1, so fadeCurve must end at
			// value 1 or the fade never finishes.
			if (curveAmount == 1f) {
				transitionTo = false;
				currentFade = 1f;
				currentFadeTime = 0f;
				StartCoroutine(States.LoadLevel(levelNumberLoad));
			}
		}

		if (helpButton.GetComponent<Button>().IsInteractable() == true) {
			helpButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
			helpButton.GetChild(0).GetComponent<Image>().sprite = helpIcon;
			helpButton.GetChild(0).GetComponent<Image>().color = new Color(1,1,1,1);
		} else {
			helpButton.GetComponent<Image>().color = new Color(.5f,.5f,.5f,1);
			helpButton.GetChild(0).GetComponent<Image>().sprite = helpIcon_none;
			helpButton.GetChild(0).GetComponent<Image>().color = new Color(.7f,.7f,.7f,1);
		}

		// Remaining hints equal hintsInLevel minus the hints already shown for this level, and the
		// result is written back to States every frame.
		States.hints = States.hintsInLevel - States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart];
		// hintAmount caches the last count shown, so the badge is only rewritten when the count
		// changes. At zero the button is disabled and nothing here enables it again.
		if (helpButton.GetComponent<hintCounter>().hintAmount != States.hints) {
			if (States.hints > 0) {
				helpButton.GetChild(1).gameObject.SetActive(true);
				helpButton.GetChild(1).GetChild(0).GetComponent<Text>().text = ""+States.hints;
			} else {
				helpButton.GetComponent<Button>().interactable = false;
				helpButton.GetComponent<Button>().enabled = false;
				helpButton.GetChild(1).gameObject.SetActive(false);
			}
			helpButton.GetComponent<hintCounter>().hintAmount = States.hints;
		}
		if (States.levelAllHintsShown[currentScene.buildIndex - States.levelsBeforeStart] >= States.hintsInLevel && helpButton.GetComponent<Button>().IsInteractable() == true) {
			helpButton.GetComponent<Button>().interactable = false;
		}
		// Counts as the first move only once movement has begun and the ball is not falling.
		if (movementController.getMoving() == true && firstMove == false && ballFallController.getIsFalling() == false) {
			firstMove = true;
		}

		if (States.restartHelperTriggered == true) {
			highlightTimer += Time.deltaTime * highlightSpeed;
			float bgAmount = highlightFlow.Evaluate (highlightTimer);
			Color tempBG = Color.Lerp (worldUIColor[States.currentWorldSelected-1], worldUIColor2 [States.currentWorldSelected - 1], bgAmount);
			restartButton.GetComponent<Image> ().color = tempBG;
			if ((highlightTimer >= 1 && highlightSpeed > 0) || (highlightTimer <= 0 && highlightSpeed < 0)) {
				highlightSpeed = highlightSpeed * -1;
			}
		}

		// After more than 2 resets, before any move, and only on level indices below 7, the help
		// button pulses. Otherwise the shared timer resets to 0 unless the restart or win
		// highlight is using it.
		if (States.amountOfResetsOnLevel > 2 && firstMove == false && currentScene.buildIndex - States.levelsBeforeStart < 7) {
			if (helpButton.GetComponent<Button>().IsInteractable() == true) {
				highlightTimer += Time.deltaTime * highlightSpeed;
				float bgAmount = highlightFlow.Evaluate (highlightTimer);
				Color tempBG = Color.Lerp (worldUIColor[States.currentWorldSelected-1], worldUIColor2 [States.currentWorldSelected - 1], bgAmount);
				helpButton.GetComponent<Image> ().color = tempBG;
				if ((highlightTimer >= 1 && highlightSpeed > 0) || (highlightTimer <= 0 && highlightSpeed < 0)) {
					highlightSpeed = highlightSpeed * -1;
				}
			}
		} else if (highlightTimer > 0 && States.restartHelperTriggered == false && States.won == false) {
			highlightTimer = 0;
		}
	}

	/// <summary>
	/// ingameScreen follows the toggle, so opening from here shows the in-game button pair; the
	/// completion path sets only showScoreScreen.
	/// </summary>
	public void scoreScreen() {
		showScoreScreen = !showScoreScreen;
		ingameScreen = showScoreScreen;
	}

	public void connectionScreenActive(bool showConnectionScreen) {
		connectionScreen.gameObject.SetActive(showConnectionScreen);
		movementController.setMoving(showConnectionScreen);
	}

	/// <summary>
	/// Clears completion so the isLevelCompleted block stops reopening the board, and sets
	/// Level.levelLoadIn before the HUD comes back.
	/// </summary>
	public void startGameFromScoreBoard() {
		showScoreScreen = false;
		movementController.setMoving(false);
		States.isLevelCompleted = false;
		Level.levelLoadIn = true;
		MoveCounter.gameObject.SetActive(true); backButton.gameObject.SetActive(true); restartButton.gameObject.SetActive(true); helpButton.gameObject.SetActive(true); ScoreBoard.gameObject.SetActive(false);
	}

	/// <summary>
	/// Loads build index 2 through the fade, unless a world was unlocked in this win; in that case
	/// it goes to backToWorld.
	/// </summary>
	public void backToMenu() {
		if (worldUnlocked == false) {
			transitionTo = true; levelNumberLoad = 2;
			States.lost = false; States.won = false; States.winning = false; States.exit = true;
			PlayerPrefsX.SetBool("firstTimeLoadedLevel", true);
			if (States.restartHelperTriggered == true) {
				States.restartHelperTriggered = false;
			}
			movementController.setMoving(true);
			if (States.isLevelCompleted == true) {
				// HUD hiding is only forced when the level was completed.
				States.hideUI = true;
			}
			States.amountOfResetsOnLevel = 0;

			Level.levelBegin = false;
			States.tempDiamond = false;
			Level.freemode = true;
			AmbientMixer.timer = .2f;

		} else {
			backToWorld();
		}
	}

	/// <summary>
	/// Same reset as backToMenu, but loads build index 1 and always hides the HUD.
	/// </summary>
	public void backToWorld() {
		transitionTo = true;
		levelNumberLoad = 1;
		States.lost = false; States.won = false; States.winning = false; States.exit = true;
		PlayerPrefsX.SetBool("firstTimeLoadedLevel", true);
		movementController.setMoving(true);
		States.hideUI = true;
		States.tempDiamond = false;
		States.amountOfResetsOnLevel = 0;
		Level.levelBegin = false;
		Level.freemode = true;
		AmbientMixer.timer = .2f;
	}

	public void nextLevel() {
		// Each world spans 17 indices, and its first 14 go to the next level. For world 1 with
		// start offset L the bound is L+14, so regular levels L to L+12 advance. Level L+13 hits
		// the equality branch and moves on to world 2. Levels L+14 to L+16 fall through to
		// backToMenu.
		if (currentScene.buildIndex + 1 < States.levelsBeforeStart + States.currentWorldSelected*14 + (States.currentWorldSelected-1)*3 && currentScene.buildIndex - States.levelsBeforeStart + 1 < States.levelCount) {
			transitionTo = true;
			levelNumberLoad = currentScene.buildIndex + 1;
			States.lost = false; States.won = false; States.winning = false; States.exit = true;
			PlayerPrefsX.SetBool("firstTimeLoadedLevel", true);
			movementController.setMoving(true);
			States.hideUI = true;
			States.tempDiamond = false;
			States.amountOfResetsOnLevel = 0;
			Level.freemode = true;
		} else if (currentScene.buildIndex + 1 == States.levelsBeforeStart + States.currentWorldSelected*14 + (States.currentWorldSelected-1)*3) {
			// The world number is raised before backToWorld runs, so the world screen opens on the
			// next world at level 1.
			States.currentWorldSelected += 1;
			States.currentLevelPlayed = 1;
			backToWorld();
		} else {
			backToMenu();
		}
	}
}

public class hintCounter : MonoBehaviour {
	/// <summary>
	/// Starts at 3; Update in generalMenu overwrites it as soon as the remaining hint count
	/// differs.
	/// </summary>
	public int hintAmount = 3;

	void Start() {

	}

	void Update() {

	}
}
