/*
 * Drives a world's level-select screen. UIUpdate repaints each level button and every bonus button
 * from the progress kept in States. When the world's diamond total first reaches a diamond bonus
 * button's threshold, UIUpdate records and saves the unlock with PlayerPrefsX and sets
 * diamondLevelUnlock, so Update plays a sound and confetti and opens the button after
 * unlockAtTime. Update also runs a black fade-in on arrival and a fade-out after gotoLevel or
 * gotoWorld, which ends by starting States.LoadLevel. Worlds are 1-based in
 * States.currentWorldSelected, each spans 17 global level indices, and its bonus levels start 14
 * after its first index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {
	public Sprite Starsmall;
	public Sprite starsmall_none;

	public List<Transform> levels = new List<Transform> ();

	/// <summary>
	/// Colour of enabled regular buttons; it is overwritten with the world's bonusLevelColor
	/// whenever a diamond bonus button is drawn unlocked, and all later drawing that reads active
	/// uses that value.
	/// </summary>
	public Color active = new Color ();
	public Color inActive = new Color ();
	public Color inActiveShadow = new Color ();

	public Color completedColor = new Color ();
	
	public List<GameObject> bonusLevels = new List<GameObject> ();

	/// <summary>
	/// Stays false until the first Update frame, so the fade setup there runs once per scene load.
	/// </summary>
	private bool firstTimeload;

	/// <summary>
	/// Counts diamond bonus buttons that UIUpdate found newly reached; when above 1, Update opens
	/// the first counter-1 bonus buttons at once on the sequence's first frame.
	/// </summary>
	public int diamondLevelUnlockCounter = 0;
	/// <summary>
	/// Set by UIUpdate and cleared by Update once unlockTimer reaches unlockAtTime.
	/// </summary>
	public bool diamondLevelUnlock = false;
	/// <summary>
	/// Global level indices (17 per world) that carry a diamond; Start also publishes this list as
	/// States.diamondsLevels.
	/// </summary>
	public List<int> levelsWithDiamonds = new List<int>();
	/// <summary>
	/// Seconds since the unlock sequence began; the value 0 marks its first frame, when the sound
	/// and confetti placement happen.
	/// </summary>
	private float unlockTimer = 0f;
	/// <summary>
	/// Indexed by currentWorldSelected itself, not minus one, so it is only used when longer than
	/// that number; otherwise label shadows keep their previous colour.
	/// </summary>
	public Color[] TextColor;
	/// <summary>
	/// One entry per world, indexed by currentWorldSelected-1; alpha is forced to 1 when used.
	/// </summary>
	public Color[] bonusLevelColor;

	public List<Transform> worlds = new List<Transform> ();
	public int world2Unlock = 15;
	public int world3Unlock = 30;
	public Color diamondColorWorld1 = new Color(1f,1f,1f);
	public Color diamondColorWorld2 = new Color(1f,1f,1f);
	public Color diamondColorWorld3 = new Color(1f,1f,1f);
	/// <summary>
	/// Diamond icon tint per world at index currentWorldSelected-1; a level's diamond is only
	/// tinted and counted when this list has an entry for the world.
	/// </summary>
	public List<Color> diamondColorWorld = new List<Color>();
	
	/// <summary>
	/// Delay in seconds from the start of the unlock sequence to opening the recorded bonus button.
	/// </summary>
	private float unlockAtTime = 1f;

	/// <summary>
	/// One counter per world, created in Start; UIUpdate recounts only the current world's entry on
	/// each pass.
	/// </summary>
	private List<int> diamondCountWorld = new List<int>(); 

	/// <summary>
	/// True while the black overlay fades from opaque to clear after arrival.
	/// </summary>
	private bool transitionFrom = false;
	/// <summary>
	/// True while the overlay fades to opaque before loading levelNumberLoad.
	/// </summary>
	private bool transitionTo = false;
	public GameObject backButton;
	public GameObject fadeScreen;
	public List<Color> worldUIColor = new List<Color> ();
	/// <summary>
	/// Evaluated at the elapsed fade time to get the lerp factor; a fade ends only on a frame where
	/// the curve returns exactly 1.
	/// </summary>
	public AnimationCurve fadeCurve;
	private float currentFadeTime = 0f;
	/// <summary>
	/// Alpha the running fade starts from: 1 for the arrival fade, 0 for the leaving fade.
	/// </summary>
	private float currentFade = 1f;
	public SwitchPage switchPageController;
	
	/// <summary>
	/// Global index handed to States.LoadLevel once the leaving fade completes.
	/// </summary>
	private int levelNumberLoad;
	public GameObject confetti;
	/// <summary>
	/// Confetti x at scene start; each unlock places the confetti relative to it rather than to its
	/// last position.
	/// </summary>
	private float confettiStartX;

	public AudioSource audioController;
	public AudioClip unlockSound;
	
	/// <summary>
	/// Stays null unless a "Music" object exists when Start runs and fewer than 3 start sounds have
	/// been counted.
	/// </summary>
	private StartSounds startSoundManager = null;
	
	void Start () 
	{	
		// One slot per world so UIUpdate can index diamondCountWorld by currentWorldSelected-1.
		for(int i = 0 ; i < States.amountOfWorlds ; i++)
		{
			diamondCountWorld.Add (0);
		}
		if(States.returnedToGameStartSound < 3)
		{
			if(GameObject.Find("Music") != null)
			{
				startSoundManager = GameObject.Find("Music").transform.GetChild(0).GetComponent<StartSounds>();
			}
		}
		
		// currentWorldSelected is 1-based, so world 1 reads worldUIColor[0].
		backButton.GetComponent<Image>().color = worldUIColor[States.currentWorldSelected-1];
		switchPageController.switchPage();
		// Shares this screen's diamond level list and colours through the static States class.
		States.diamondsLevels = levelsWithDiamonds;
		States.diamondColors = diamondColorWorld;
		States.isInWorldView = false;
		confettiStartX = confetti.transform.position.x;
	}
	void Update () 
	{
		// Runs only on the first frame: arriving from a level above 1 starts fully black and fades
		// in, otherwise the overlay is simply hidden.
		if (firstTimeload == false)
		{
			if (States.currentLevelPlayed > 1)
			{
				currentFade = 1f;
				fadeScreen.GetComponent<Image>().color = new Color(0f,0f,0f,currentFade);
				transitionFrom = true;
			} else 
			{
				fadeScreen.SetActive(false);
			}
			
			firstTimeload = true;
			PlayerPrefsX.SetBool("firstTimeLoaded", false);
		}
		
		if (transitionFrom == true)
		{
			float finalVal = 0f;
			this.currentFadeTime += Time.deltaTime;
			// Example: if the curve reaches 1 at 0.5 s, alpha falls from 1 to 0 over the first
			// half second after arrival.
			float t = fadeCurve.Evaluate(currentFadeTime);
			float lerpedValue = Mathf.Lerp(currentFade, finalVal, t);
			fadeScreen.GetComponent<Image>().color = new Color(0f,0f,0f,lerpedValue);
			
			// Resetting currentFadeTime and currentFade here lets a later leaving fade start from
			// zero time and zero alpha.
			if (t == 1)
			{
				fadeScreen.SetActive(false);
				transitionFrom = false;
				currentFade = 0f;
				currentFadeTime = 0f;
			}
		}
		
		if (transitionTo == true)
		{
			// Shows the overlay fully clear first so the fade starts from transparent.
			if (fadeScreen.activeSelf == false)
			{
				currentFade = 0f;
				fadeScreen.GetComponent<Image>().color = new Color(0f,0f,0f,currentFade);
				fadeScreen.SetActive(true);
			}
			float finalVal = 1f;
			// Runs on every frame of the leaving fade while fewer than 3 start sounds have been
			// counted.
			if (startSoundManager != null)
			{
				if(States.returnedToGameStartSound < 3)
				{
				startSoundManager.play(States.returnedToGameStartSound);
				}
			}
			this.currentFadeTime += Time.deltaTime;
			float t = fadeCurve.Evaluate(currentFadeTime);
			float lerpedValue = Mathf.Lerp(currentFade, finalVal, t);
			fadeScreen.GetComponent<Image>().color = new Color(0f,0f,0f,lerpedValue);
			
			// Loading starts only once the overlay is fully opaque.
			if(t == 1)
			{
				transitionTo = false;	
				currentFadeTime = 0f;
				StartCoroutine(States.LoadLevel(levelNumberLoad));
				AmbientMixer.timer = 0.2f;
			}
		}
		
		//All Level Locked with Diamond
		if (diamondLevelUnlock == true)
		{
			// First frame of the unlock sequence: position the confetti and play the unlock sound
			// unless audio is already playing.
			if (unlockTimer == 0)
			{
				// Confetti is moved 3.45 units from its start for each bonus slot after the first,
				// so slot 3 moves it 6.9 units.
				confetti.transform.position = new Vector3(confettiStartX + 3.45f*(States.diamondLevelUnlockInWorld[States.currentWorldSelected-1] - 1), confetti.transform.position.y, confetti.transform.position.z);
				if(!audioController.isPlaying)
				{
					audioController.PlayOneShot(unlockSound);
					audioController.pitch = 1f;
				}
			}
			// With several thresholds reached in one UIUpdate pass, the first counter-1 bonus
			// buttons open immediately and the recorded one opens after the delay.
			if (unlockTimer == 0 && diamondLevelUnlockCounter > 1)
			{
				// The last child of worlds[0] holds the bonus buttons; on each button child 0 is
				// the label, child 2 the star row and child 3 the lock.
				Transform bonusButtonHolder = worlds[0].GetChild(worlds[0].childCount-1);
				for (int i = 0 ; i < diamondLevelUnlockCounter-1 ; i++)
				{
					GameObject bonusButton = bonusButtonHolder.GetChild(i).gameObject;
					GameObject bonusLock = bonusButton.transform.GetChild(3).gameObject;
					bonusLock.SetActive(false);
					bonusButton.transform.GetChild(2).gameObject.SetActive(true);
					
					active = new Color(bonusLevelColor[States.currentWorldSelected - 1].r,bonusLevelColor[States.currentWorldSelected - 1].g,bonusLevelColor[States.currentWorldSelected - 1].b, 1f);
				
					bonusButton.GetComponent<Button>().enabled = true;
					bonusButton.GetComponent<Image>().color = active;
					bonusButton.GetComponent<Outline>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f,bonusButton.GetComponent<Outline>().effectColor.a);
					bonusButton.GetComponent<Shadow>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f, bonusButton.GetComponent<Shadow>().effectColor.a);
					bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusButton.transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b,1f);
					if (TextColor.Length > States.currentWorldSelected)
					{
						bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = TextColor[States.currentWorldSelected];
					}
					
					foreach (Transform star in bonusButton.transform.GetChild(2).transform)
					{
						star.GetComponent<Image>().sprite = starsmall_none;
						star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
						star.GetComponent<Shadow>().enabled = false;
					}
				}
			}
			
			// Confetti bursts start 0.1 s in and are emitted again whenever the particle system
			// has stopped, until the sequence ends.
			if (unlockTimer > 0.1f && confetti.GetComponent<ParticleSystem>().isPlaying == false)
			{
				confetti.GetComponent<ParticleSystem>().Emit(45);
			}
			unlockTimer += Time.deltaTime;
			// Ends the sequence and opens the button stored in diamondLevelUnlockInWorld, which
			// holds a 1-based slot, hence the -1 below.
			if (unlockTimer >= unlockAtTime)
			{
				diamondLevelUnlock = false;
				unlockTimer = 0f;

				Transform bonusButtonHolder = worlds[0].GetChild(worlds[0].childCount-1);
				int index = States.diamondLevelUnlockInWorld[States.currentWorldSelected-1]-1;
				GameObject bonusButton = bonusButtonHolder.GetChild(index).gameObject;
				GameObject bonusLock = bonusButton.transform.GetChild(3).gameObject;
				bonusLock.SetActive(false);
				bonusButton.transform.GetChild(2).gameObject.SetActive(true);
				
				active = new Color(bonusLevelColor[States.currentWorldSelected - 1].r,bonusLevelColor[States.currentWorldSelected - 1].g,bonusLevelColor[States.currentWorldSelected - 1].b, 1f);
			
				bonusButton.GetComponent<Button>().enabled = true;
				bonusButton.GetComponent<Image>().color = active;
				bonusButton.GetComponent<Outline>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f,bonusButton.GetComponent<Outline>().effectColor.a);
				bonusButton.GetComponent<Shadow>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f, bonusButton.GetComponent<Shadow>().effectColor.a);
				bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusButton.transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b,1f);
				if (TextColor.Length > States.currentWorldSelected)
				{
					bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = TextColor[States.currentWorldSelected];
				}
				
				foreach (Transform star in bonusButton.transform.GetChild(2).transform)
				{
					// A freshly opened bonus level shows all stars empty and dimmed to 0.4 alpha.
					star.GetComponent<Image>().sprite = starsmall_none;
					star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
					star.GetComponent<Shadow>().enabled = false;
				}
			}
		}
	}
	public void gotoLevel(GameObject buttonPressed)
	{
		// Locked buttons keep Button disabled, so presses on them are ignored.
		if (buttonPressed.GetComponent<Button>().enabled == false)
		{
			return;
		}
		
		
		// Converts the button's own number into a scene-relative number by adding
		// States.levelsBeforeStart - 1.
		int levelNumber = buttonPressed.GetComponent<levelButtonPressed>().levelNumber + (States.levelsBeforeStart - 1);
		if (levelNumber > 1)
		{
			// Each earlier world adds 17 indices; for example world 2 with levelNumber 6 loads
			// index 6 + 17 = 23.
			levelNumberLoad = levelNumber + (14 * (States.currentWorldSelected-1) + 3 * (States.currentWorldSelected-1));
			transitionTo = true;
			States.timeLevelStarted = Time.time;
		} 
		else 
		{
			// Numbers of 1 or below load that index unchanged and return to the world view; no
			// start time is recorded for them.
			States.currentLevelPlayed = 1;
			levelNumberLoad = levelNumber;
			States.isInWorldView = true;
			transitionTo = true;
		}
	}
	
	/// <summary>
	/// Loads index 1 in world-view mode through the same leaving fade.
	/// </summary>
	public void gotoWorld()
	{
		States.currentLevelPlayed = 1;
		levelNumberLoad = 1;
		States.isInWorldView = true;
		transitionTo = true;
	}
	public void UIUpdate()
	{
		// The current world's diamond total is rebuilt from zero while the buttons are drawn.
		diamondCountWorld[States.currentWorldSelected-1] = 0;
		// Stops before the last child, which holds the bonus buttons.
		for (int i = 0 ; i < worlds[0].transform.childCount-1 ; i++)
		{
			Transform level = worlds[0].transform.GetChild(i).transform;
			// Maps button i to the world's global index; world 3, i = 2 gives 34 + 2 = 36.
			int tmpLevelNumber = 14 * (States.currentWorldSelected-1) + 3 * (States.currentWorldSelected-1) + i;
			
			// Every button is first painted inactive, then repainted below if it is open.
			level.GetComponent<Image>().color = inActive;
			level.GetComponent<Outline>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f,level.GetComponent<Outline>().effectColor.a);
			level.GetComponent<Shadow>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f, level.GetComponent<Shadow>().effectColor.a);
			level.GetChild(0).GetComponent<Shadow>().effectColor = inActiveShadow;
			// Open only when the index is both reached by progress (levelsAvailable) and inside
			// levelCount.
			if (tmpLevelNumber <= States.levelsAvailable && tmpLevelNumber < States.levelCount)
			{
					level.GetComponent<Button>().enabled = true;
					level.GetComponent<Image>().color = active;
				    level.GetComponent<Outline>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f,level.GetComponent<Outline>().effectColor.a);
					level.GetComponent<Shadow>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f, level.GetComponent<Shadow>().effectColor.a);
					level.GetChild(0).GetComponent<Text>().color = new Color(level.GetChild(0).GetComponent<Text>().color.r,level.GetChild(0).GetComponent<Text>().color.g,level.GetChild(0).GetComponent<Text>().color.b,1f);
					if (TextColor.Length > States.currentWorldSelected)
					{
						level.GetChild(0).GetComponent<Shadow>().effectColor = TextColor[States.currentWorldSelected];
					}
					// Child 1 is the diamond icon, shown only for indices listed in
					// levelsWithDiamonds.
					level.GetChild(1).gameObject.SetActive(false);
					for (int j = 0 ; j < levelsWithDiamonds.Count ; j++)
					{
						if (tmpLevelNumber == levelsWithDiamonds[j])
						{							
							level.GetChild(1).gameObject.SetActive(true);
						}
					}
					if (States.levelAllDiamonds[tmpLevelNumber] == true && !levelsWithDiamonds.Contains(tmpLevelNumber))
					{
						States.levelAllDiamonds[tmpLevelNumber] = false;
						PlayerPrefsX.SetBoolArray("levelAllDiamonds", States.levelAllDiamonds.ToArray());
						// The diamond mark moves to the world's next entry in levelsWithDiamonds
						// (from its first level, tmpLevelNumber - i), chosen by how many diamonds
						// this pass has counted so far.
						int _level = levelsWithDiamonds.FindAll(l => l >= tmpLevelNumber - i)[diamondCountWorld[States.currentWorldSelected-1]];
						States.levelAllDiamonds[_level] = true;
						PlayerPrefsX.SetBoolArray("levelAllDiamonds", States.levelAllDiamonds.ToArray());
						if (_level <= tmpLevelNumber)
						{
							// This recursive call redraws every button and counts the diamonds, so
							// this pass ends here.
							UIUpdate();
							return;
						}
					}
					// A level counts toward the world's diamond total only when its all-diamonds
					// flag is set and the world has a colour entry.
					if (States.levelAllDiamonds[tmpLevelNumber] == true && diamondColorWorld.Count > States.currentWorldSelected-1)
					{
						Color levelWorldColor = diamondColorWorld[States.currentWorldSelected-1];
						// diamondCountWorld is counted afresh while the buttons are drawn, and the
						// bonus lock check further down relies on this total.
						diamondCountWorld[States.currentWorldSelected-1] += 1;
						level.GetChild(1).GetComponent<Image>().color = levelWorldColor;
					}
					
					// Lights the first levelAllStars stars; with 2 stars and three star images,
					// the first two are bright and the third is dim.
					int starcount = 0;
					foreach (Transform star in level.GetChild(2).transform)
					{
						starcount += 1;
						if (States.levelAllStars[tmpLevelNumber] >= starcount)
						{
							star.GetComponent<Image>().sprite = Starsmall;
							star.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
							star.GetComponent<Shadow>().enabled = true;
						}
						else
						{
							star.GetComponent<Image>().sprite = starsmall_none;
							star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
							star.GetComponent<Shadow>().enabled = false;
						}
					}
			}
			else 
			{
				// Unreached or out-of-range buttons are disabled with their label at half alpha
				// and no diamond icon.
				level.GetComponent<Button>().enabled = false;
				level.GetComponent<Image>().color = inActive;
				level.GetComponent<Outline>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f, level.GetComponent<Outline>().effectColor.a);
				level.GetComponent<Shadow>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f, level.GetComponent<Shadow>().effectColor.a);
				level.GetChild(0).GetComponent<Text>().color = new Color(level.GetChild(0).GetComponent<Text>().color.r,level.GetChild(0).GetComponent<Text>().color.g,level.GetChild(0).GetComponent<Text>().color.b, 0.5f);
				level.GetChild(1).gameObject.SetActive(false);
				foreach (Transform star in level.GetChild(2).transform)
				{
					star.GetComponent<Image>().sprite = starsmall_none;
					star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
					star.GetComponent<Shadow>().enabled = false;
				}
			}
			// A completed level keeps its button state but its colours are replaced by
			// completedColor.
			if(tmpLevelNumber < States.levelCount && States.levelCompleted[tmpLevelNumber] && i <= States.levelsAvailable)
			{
				level.GetComponent<Image>().color = completedColor;
				 level.GetComponent<Outline>().effectColor = new Color(completedColor.r-0.2f,completedColor.g-0.2f,completedColor.b-0.2f,level.GetComponent<Outline>().effectColor.a);
				level.GetComponent<Shadow>().effectColor = new Color(completedColor.r-0.2f,completedColor.g-0.2f,completedColor.b-0.2f, level.GetComponent<Shadow>().effectColor.a);
			}
		}
		// Sums stars across all levels in States, not just this world, for the star thresholds
		// below.
		int allStars = 0;
		foreach (int i in States.levelAllStars)
		{
			allStars += i;
		}
		Transform bonusButtonHolder = worlds[0].GetChild(worlds[0].childCount-1);
		for (int i = 0 ; i < bonusButtonHolder.childCount ; i++)
		{
			GameObject bonusButton = bonusButtonHolder.GetChild(i).gameObject;
			GameObject bonusLock = bonusButton.transform.GetChild(3).gameObject;
			// Diamond bonus buttons are drawn locked first, with lock child 1 shown and a
			// "count/needed" label such as "4/6".
			if (bonusButton.GetComponent<UnlockLevel>().isDiamonds == true)
			{
				bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = inActiveShadow;
				bonusButton.GetComponent<Button>().enabled = false;
				bonusButton.GetComponent<Image>().color = inActive;
				bonusButton.GetComponent<Outline>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f, bonusButton.GetComponent<Outline>().effectColor.a);
				bonusButton.GetComponent<Shadow>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f, bonusButton.GetComponent<Shadow>().effectColor.a);
				bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusLevels[i].transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b, 0.5f);
				bonusButton.transform.GetChild(1).gameObject.SetActive(false);
				bonusLock.SetActive(true);
				bonusLock.transform.GetChild(0).gameObject.SetActive(false);
				bonusLock.transform.GetChild(1).gameObject.SetActive(true);
				bonusLock.transform.GetChild(1).GetComponent<Image>().color = Color.white;
				bonusLock.transform.GetChild(2).gameObject.GetComponent<Text>().text = diamondCountWorld[States.currentWorldSelected-1]+"/"+bonusButton.GetComponent<UnlockLevel>().UnlockDiamond;
				if (diamondCountWorld[States.currentWorldSelected-1] >= bonusButton.GetComponent<UnlockLevel>().UnlockDiamond)
				{
					// diamondLevelUnlockInWorld holds how many of this world's diamond bonus slots
					// are already opened; slots below it are drawn open straight away.
					if (States.diamondLevelUnlockInWorld[States.currentWorldSelected-1] > i)
					{
						bonusLock.SetActive(false);
						bonusButton.transform.GetChild(2).gameObject.SetActive(true);
						
						active = new Color(bonusLevelColor[States.currentWorldSelected - 1].r,bonusLevelColor[States.currentWorldSelected - 1].g,bonusLevelColor[States.currentWorldSelected - 1].b, 1f);
					
						bonusButton.GetComponent<Button>().enabled = true;
						bonusButton.GetComponent<Image>().color = active;
						bonusButton.GetComponent<Outline>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f, bonusButton.GetComponent<Outline>().effectColor.a);
						bonusButton.GetComponent<Shadow>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f, bonusButton.GetComponent<Shadow>().effectColor.a);
						bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusButton.transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b,1f);
						if (TextColor.Length > States.currentWorldSelected)
						{
							bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = TextColor[States.currentWorldSelected];
						}
						
						int z = 0;
						foreach (Transform star in bonusButton.transform.GetChild(2).transform)
						{
							z += 1;
							// Equals 17*(world-1) + 14 + i, the global index of bonus slot i;
							// world 1, i = 0 gives 14.
							int _level = 14 * States.currentWorldSelected + 3 * (States.currentWorldSelected-1) + i;
							if (_level < States.levelCount)
							{
							if (States.levelAllStars[_level] >= z)
							{
								star.GetComponent<Image>().sprite = Starsmall;
								star.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
								star.GetComponent<Shadow>().enabled = true;
							}
							else
							{
								star.GetComponent<Image>().sprite = starsmall_none;
								star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
								star.GetComponent<Shadow>().enabled = false;
							}
							}
							else
							{
								star.GetComponent<Image>().sprite = starsmall_none;
								star.GetComponent<Image>().color = new Color(1f,1f,1f,.4f);
								star.GetComponent<Shadow>().enabled = false;
							}
						}
					}
					else 
					{
						// A newly reached threshold is saved at once, while Update performs the
						// visible unlock; if later slots are also reached in this pass, they are
						// recorded too, and the last one is stored.
						diamondLevelUnlockCounter += 1;
						diamondLevelUnlock = true;
						States.diamondLevelUnlockInWorld[States.currentWorldSelected-1] = i+1;
						PlayerPrefsX.SetIntArray("diamondLevelUnlockInWorld",States.diamondLevelUnlockInWorld.ToArray());
					}
				} 
			}
			// Star bonus buttons compare their threshold against the total from every level; when
			// locked, lock child 0 is shown and the label reads "stars/needed".
			if (bonusButton.GetComponent<UnlockLevel>().isStars == true)
			{
				bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = inActiveShadow;
				// Unlocked star bonus buttons use the current active colour, which may already be
				// the bonus colour set above.
				if (bonusButton.GetComponent<UnlockLevel>().UnlockStars <= allStars)
				{
					bonusLock.SetActive(false);
					bonusButton.transform.GetChild(2).gameObject.SetActive(true);
					bonusButton.GetComponent<Button>().enabled = true;
					bonusButton.GetComponent<Image>().color = active;
					bonusButton.GetComponent<Outline>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f,bonusButton.GetComponent<Outline>().effectColor.a);
					bonusButton.GetComponent<Shadow>().effectColor = new Color(active.r-0.2f,active.g-0.2f,active.b-0.2f,bonusButton.GetComponent<Shadow>().effectColor.a);
					bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusButton.transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b, 1f);
					if (TextColor.Length > States.currentWorldSelected)
					{
						bonusButton.transform.GetChild(0).GetComponent<Shadow>().effectColor = TextColor[States.currentWorldSelected];
					}
				} 
				else 
				{
					bonusButton.GetComponent<Button>().enabled = false;
					bonusButton.GetComponent<Image>().color = inActive;
					bonusButton.GetComponent<Outline>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f,bonusButton.GetComponent<Outline>().effectColor.a);
					bonusButton.GetComponent<Shadow>().effectColor = new Color(inActive.r-0.2f,inActive.g-0.2f,inActive.b-0.2f,bonusButton.GetComponent<Shadow>().effectColor.a);
					bonusButton.transform.GetChild(0).GetComponent<Text>().color = new Color(bonusButton.transform.GetChild(0).GetComponent<Text>().color.r,bonusButton.transform.GetChild(0).GetComponent<Text>().color.g,bonusButton.transform.GetChild(0).GetComponent<Text>().color.b,0.5f);
					bonusButton.transform.GetChild(1).gameObject.SetActive(false);
					bonusLock.SetActive(true);
					bonusLock.transform.GetChild(0).gameObject.SetActive(true);
					bonusLock.transform.GetChild(1).gameObject.SetActive(false);
					bonusLock.transform.GetChild(2).gameObject.GetComponent<Text>().text = allStars+"/"+bonusButton.GetComponent<UnlockLevel>().UnlockStars;
				}
			}
			
		}
	}
}
