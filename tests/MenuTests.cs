/*
 * Facts for the title (scene 0), the world select (1) and the level select (2). Each fact loads a
 * scene with SceneManager.LoadScene or enters through ToWorldSelect or ToLevel, drives keys, mouse
 * and touches, then checks States fields, saved PlayerPrefs values, the camera and the UI.
 * ScreenPoint projects an object through the main camera so that ClickAt and the touches land on
 * it. RunUntil waits a bounded number of steps for a scene. Saved derives completion, one diamond
 * and the progress count from a single list of star counts, so the seeded data agrees with itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The jobs of the title (scene 0), the world select (1) and the level select (2), played through
// the example's scenes.
public class MenuTests : GameTest
{
    /// <summary>
    /// The z of WorldToScreenPoint is the depth in front of the camera, and it is passed on along
    /// with the pixel x and y.
    /// </summary>
    static Vector3 ScreenPoint(string name) { return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position); }

    static void ClickAt(string name)
    {
        Input.SetMouse(ScreenPoint(name), true);
        // Run(1.5f) gives a world turn or entry time to finish before the caller asserts.
        Run(1.5f);
    }

    static void RunUntil(int scene)
    {
        // At most 300 steps of 1/60 s, about five seconds, then the assertion fails with the scene
        // reached rather than looping forever.
        for (int i = 0; i < 300 && Scene != scene; i++) Run(1 / 60f);
        Assert.Equal(scene, Scene);
    }

    static GameObject Child(string name, int index) { return GameObject.Find(name).transform.GetChild(index).gameObject; }

    /// <summary>
    /// Child 2 of a level button holds its stars, and n is one-based: Star("Level 4", 1) reads
    /// child 0.
    /// </summary>
    static Image Star(string level, int n) { return Child(level, 2).transform.GetChild(n - 1).GetComponent<Image>(); }

    static void Touch(TouchPhase phase, Vector3 position)
    {
        Input.SetTouches(new Touch(phase, position));
        // Each call runs one 1/60 s step, so a Began and an Ended in consecutive calls are one
        // frame apart.
        Run(1 / 60f);
    }

    // Saved progress of a returning player: stars and completion of world 1's levels, and the diamond
    // of level 2.
    static void Saved(params int[] stars)
    {
        // Saved(3, 3, 3, 1) stores those stars, marks all four levels completed, sets only
        // levelAllDiamonds[1] (level 2) and writes Progress 4.
        PlayerPrefsX.SetIntArray("levelAllStars", stars);
        PlayerPrefsX.SetBoolArray("LevelCompleted", stars.Select(s => s > 0).ToArray());
        PlayerPrefsX.SetBoolArray("levelAllDiamonds", stars.Select((s, i) => i == 1).ToArray());
        // Progress counts the non-zero entries rather than taking the position of the last one, so
        // a zero in the middle lowers it.
        PlayerPrefs.SetInt("Progress", stars.Count(s => s > 0));
    }

    [Fact]
    public void SplashShowsThenTurnsOnTheTitleAndAKeyStartsEvenWithoutMusic()
    {
        SceneManager.LoadScene(0);
        Run(0.1f);
        // Music is destroyed early to check that the start still works without it. The logo holds
        // through Run(1.8f), and the title replaces it by Run(0.2f) more.
        Object.Destroy(GameObject.Find("Music"));
        Run(1.8f);
        Assert.True(Shown("Logo"));
        Assert.False(Shown("Title"));
        Run(0.2f);
        Assert.False(Shown("Logo"));
        Assert.True(Shown("Title"));
        Run(1.9f);
        // The prompt is up after about 3.9 s in total. Space sets fromTitleScreen within
        // Run(0.1f), and scene 1 follows after Run(1.5f).
        Assert.Equal("Press any key to start", TextOf("Start text"));
        Input.SetKeys(KeyCode.Space);
        Run(0.1f);
        Assert.True(States.fromTitleScreen);
        Run(1.5f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TitlePromptsAndATapStartsTheGame()
    {
        States.isMobile = true;
        SceneManager.LoadScene(0);
        // On mobile the prompt is absent at Run(3.6f) and reads "Tap to start" after 0.4 s more.
        Run(3.6f);
        Assert.False(Shown("Start text"));
        Run(0.4f);
        Assert.Equal("Tap to start", TextOf("Start text"));

        // A tap anywhere plays the ball animation and the first start sound, sets
        // returnedToGameStartSound to 1 and empties the prompt.
        Touch(TouchPhase.Ended, new Vector3(500, 500));
        Run(0.1f);
        Assert.True(Find<Animation>("Ball").isPlaying);
        Assert.True(Find<AudioSource>("Start sound 1").isPlaying);
        Assert.Equal(1, States.returnedToGameStartSound);
        Assert.True(States.fromTitleScreen);
        Assert.Equal("", GameObject.Find("Title").GetComponent<titlescreen>().startGameText.text);
        Run(1);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void WorldSelectZoomsInTurnsAndMovesBetweenUniverses()
    {
        SceneManager.LoadScene(0);
        Run(4);
        Input.SetKeys(KeyCode.Space);
        Run(1.2f);
        Assert.Equal(1, Scene);
        // Right after entry the canvas is hidden and the camera zooms in from a field of view
        // above 60, settling on States.worldSelectZoom after Run(1).
        Assert.False(Shown("Canvas"));
        Assert.True(Camera.main.fieldOfView > 60);
        Run(1);
        Assert.Equal(States.worldSelectZoom, Camera.main.fieldOfView);
        Assert.Equal("WORLD 1", TextOf("World name"));
        Assert.True(States.newDay);
        // Today is stored as a yyyyMMdd integer, and newDay is set.
        Assert.Equal(int.Parse(System.DateTime.Today.ToString("yyyyMMdd")), PlayerPrefs.GetInt("storedDateNumber"));

        // Each world is a 90 degree turn of the universe about y. World 2 is locked, so the sign
        // hides and the unlock text shows 0 of its 9.
        Press(KeyCode.RightArrow);
        Assert.Equal(2, States.currentWorldSelected);
        Assert.Equal(90, GameObject.Find("Universe 1").transform.eulerAngles.y, 1);
        Assert.False(Shown("World sign"));
        Assert.Equal("<b>0</b>/9", TextOf("World unlock"));
        // Two lefts from world 2 wrap through world 1 to world 4, the "Coming Soon" world.
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal(4, States.currentWorldSelected);
        Assert.Equal("Coming Soon", TextOf("World unlock"));

        // Down moves to universe 1 and world 5 and lowers the camera to y = -30; Up returns to y =
        // 0 and world 4.
        Press(KeyCode.DownArrow);
        Assert.Equal(1, States.currentUniverseSelected);
        Assert.Equal(5, States.currentWorldSelected);
        Assert.Equal(-30, Camera.main.transform.position.y, 3);
        Press(KeyCode.UpArrow);
        Assert.Equal(0, Camera.main.transform.position.y, 3);
        Assert.Equal(4, States.currentWorldSelected);
    }

    [Fact]
    public void AClickTurnsToAWorldAndSpaceEntersIt()
    {
        ToWorldSelect();
        // The first click on world 2 only turns to it. The second click cannot enter the locked
        // world, and neither can Space.
        ClickAt("World 2");
        Assert.Equal(2, States.currentWorldSelected);
        Assert.Equal(90, GameObject.Find("Universe 1").transform.eulerAngles.y, 1);
        ClickAt("World 2");
        Assert.Equal(1, Scene);
        Assert.True(Shown("World unlock"));
        Press(KeyCode.Space);
        Assert.Equal(1, Scene);

        // Entering world 1 hides the canvas, narrows the field of view below 49 and turns the
        // world about y within Run(0.3f); scene 2 follows after Run(1).
        ClickAt("World 1");
        Assert.Equal(1, States.currentWorldSelected);
        Assert.Equal("WORLD 1", TextOf("World name"));
        Input.SetKeys(KeyCode.Space);
        Run(0.3f);
        Assert.False(Shown("Canvas"));
        Assert.True(Camera.main.fieldOfView < 49);
        Assert.True(GameObject.Find("World 1").transform.localEulerAngles.y > 0);
        Run(1);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void OnAPhoneASwipeTurnsAndATapOnTheSelectedWorldEntersIt()
    {
        States.isMobile = true;
        SceneManager.LoadScene(0);
        Run(4);
        // A tap passes the title. Then a 300 px swipe left turns to world 2, and a swipe right
        // turns back to world 1.
        Touch(TouchPhase.Ended, Vector3.zero);
        Run(3);
        Touch(TouchPhase.Began, new Vector3(900, 500));
        Touch(TouchPhase.Ended, new Vector3(600, 500));
        Run(1);
        Assert.Equal(2, States.currentWorldSelected);
        Touch(TouchPhase.Began, new Vector3(600, 500));
        Touch(TouchPhase.Ended, new Vector3(900, 500));
        Run(1);
        Assert.Equal(1, States.currentWorldSelected);

        // A tap on the selected world's own screen point enters it.
        Vector3 world = ScreenPoint("World 1");
        Touch(TouchPhase.Began, world);
        Touch(TouchPhase.Ended, world);
        Run(1.5f);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void SignShowsAWorldsProgressAndNewWorldsUnlockWithConfetti()
    {
        // Fourteen levels of three stars give the 42 stars. The stored WorldProgress of 2 is
        // raised to 3 on load, which selects world 3 with confetti and swaps its "Hidden world"
        // material for "Floor 3" within Run(0.3f).
        Saved(3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3);
        PlayerPrefs.SetInt("WorldProgress", 2);
        SceneManager.LoadScene(1);
        Run(0.1f);
        Assert.Equal(3, States.currentWorldSelected);
        Assert.True(Find<ParticleSystem>("Confetti").isPlaying);
        Assert.Equal("Hidden world", GameObject.Find("World 3").transform.GetChild(1).GetComponent<Renderer>().material.name);
        Run(0.3f);
        Assert.Equal("Floor 3", GameObject.Find("World 3").transform.GetChild(1).GetComponent<Renderer>().material.name);
        Assert.Equal(3, PlayerPrefs.GetInt("WorldProgress"));

        Run(1);
        // Two lefts from world 3 reach world 1. Its sign shows 42 of 51 stars, the one saved
        // diamond of 4, 82% and the completed badge.
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal("WORLD 1", TextOf("World name"));
        Assert.Equal("42", TextOf("Star count"));
        Assert.Equal("/ 51", TextOf("Star total"));
        Assert.Equal("1", TextOf("Diamond count"));
        Assert.Equal("/ 4", TextOf("Diamond total"));
        Assert.Equal("82%", TextOf("Progress"));
        Assert.True(Shown("Badge completed"));
        Assert.False(Shown("Badge open"));
    }

    [Fact]
    public void UUnlocksEveryLevelAndWorldAndPTogglesPremium()
    {
        ToWorldSelect();
        // U saves Progress 75 and WorldProgress 4, so world 2 now shows its name instead of the
        // unlock text.
        Press(KeyCode.U);
        Assert.Equal(75, PlayerPrefs.GetInt("Progress"));
        Assert.Equal(4, PlayerPrefs.GetInt("WorldProgress"));
        Press(KeyCode.RightArrow);
        Assert.Equal("WORLD 2", TextOf("World name"));

        // P flips both States.isPremium and the saved "Premium" flag.
        Press(KeyCode.P);
        Assert.True(States.isPremium);
        Assert.True(PlayerPrefsX.GetBool("Premium"));
        Press(KeyCode.P);
        Assert.False(States.isPremium);
        Assert.False(PlayerPrefsX.GetBool("Premium"));
    }

    [Fact]
    public void DeleteProgressAsksThenClearsEverything()
    {
        // Stars 3 + 3 + 3 + 2 give the 11 shown below.
        Saved(3, 3, 3, 2);
        PlayerPrefs.SetInt("WorldProgress", 2);
        ToWorldSelect();
        Click("Delete progress");
        Assert.True(Shown("Confirmation"));
        // While the confirmation is open, the arrow keys do not move off world 1, and No leaves
        // all progress in place.
        Press(KeyCode.RightArrow);
        Assert.Equal(1, States.currentWorldSelected);
        Click("No");
        Assert.False(Shown("Confirmation"));
        Assert.Equal("11", TextOf("Star count"));

        Click("Delete progress");
        // Yes clears the stars, completion and Progress, but sets Hints back to 3 and
        // WorldProgress back to 1 rather than to 0.
        Click("Yes");
        Run(0.1f);
        Assert.False(Shown("Confirmation"));
        Assert.Equal("0", TextOf("Star count"));
        Assert.Equal("0%", TextOf("Progress"));
        Assert.All(States.levelAllStars, s => Assert.Equal(0, s));
        Assert.All(PlayerPrefsX.GetBoolArray("LevelCompleted"), c => Assert.False(c));
        Assert.Equal(0, PlayerPrefs.GetInt("Progress"));
        Assert.Equal(3, PlayerPrefs.GetInt("Hints"));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldProgress"));
    }

    [Fact]
    public void MuteButtonsSetTheMixerAndTheirIcons()
    {
        ToWorldSelect();
        Click("Mute music");
        Click("Mute sound");
        Run(0.1f);
        // -80 dB is the floor of a Unity audio mixer volume, so the two clicks mute music and all
        // four effect parameters.
        Scenes.mixer.GetFloat("volumeAffect", out float music);
        Assert.Equal(-80, music);
        for (int i = 1; i <= 4; i++)
        {
            // The first effect parameter has no number suffix; the others are effectVolume2 to
            // effectVolume4.
            Scenes.mixer.GetFloat(i == 1 ? "effectVolume" : "effectVolume" + i, out float effect);
            Assert.Equal(-80, effect);
        }
        Assert.Equal("Music off", Find<Image>("Mute music icon").sprite.name);
        Assert.Equal("Sound off", Find<Image>("Mute sound icon").sprite.name);

        Click("Mute music");
        Click("Mute sound");
        Run(0.1f);
        Scenes.mixer.GetFloat("volumeAffect", out music);
        Assert.Equal(0, music);
        // Unmuting restores each parameter's own level rather than a common 0: effects 1 to 4
        // return to 0, 0, 2 and 10 dB.
        float[] levels = { 0, 0, 2, 10 };
        for (int i = 1; i <= 4; i++)
        {
            Scenes.mixer.GetFloat(i == 1 ? "effectVolume" : "effectVolume" + i, out float effect);
            Assert.Equal(levels[i - 1], effect);
        }
        Assert.Equal("Music on", Find<Image>("Mute music icon").sprite.name);
        Assert.Equal("Sound on", Find<Image>("Mute sound icon").sprite.name);
    }

    [Fact]
    public void HintsPanelShowsAndHRefillsHints()
    {
        PlayerPrefs.SetInt("Hints", 1);
        // With firstSession cleared, the stored count of 1 survives entry and the closing of the
        // panel. H then refills it to 3 and saves it, leaving WorldProgress at 1.
        States.firstSession = false;
        ToWorldSelect();
        Click("Hints");
        Assert.True(Shown("Hint refill"));
        Click("Hint refill close");
        Assert.False(Shown("Hint refill"));
        Assert.Equal(1, States.hints);
        Press(KeyCode.H);
        Assert.Equal(3, States.hints);
        Assert.Equal(3, PlayerPrefs.GetInt("Hints"));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldProgress"));
    }

    [Fact]
    public void ANewDayRefillsHints()
    {
        // Entering the world select on a new day raises a stored 0 to 3 and saves it.
        PlayerPrefs.SetInt("Hints", 0);
        ToWorldSelect();
        Assert.Equal(3, States.hints);
        Assert.Equal(3, PlayerPrefs.GetInt("Hints"));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldProgress"));
    }

    [Fact]
    public void ANarrowScreenWidensTheCameras()
    {
        // 1440 is 0.75 of the 1920 that the finally restores, so other facts keep the default
        // width even if an assertion fails.
        Screen.width = 1440;
        try
        {
            ToWorldSelect();
            // The expected field of view widens a 49 degree one (half angle 24.5) by that ratio:
            // 2·atan(tan 24.5° / 0.75) ≈ 62.6 degrees. The level select's orthographic size scales
            // the same way, 5 / 0.75 ≈ 6.67.
            Assert.Equal(2 * System.Math.Atan(System.Math.Tan(24.5 * System.Math.PI / 180) / 0.75) * 180 / System.Math.PI, States.worldSelectZoom, 1);
            Assert.Equal(States.worldSelectZoom, Camera.main.fieldOfView);
            Press(KeyCode.Space);
            Assert.Equal(5 / 0.75f, Camera.main.orthographicSize, 1);
        }
        finally
        {
            Screen.width = 1920;
        }
    }

    [Fact]
    public void LevelButtonsShowTheirLevelsAndBonusLevelsOpenByDiamondsOrStars()
    {
        // With stars 3, 3, 3, 1, level 4 shows one small star and level 2 shows its diamond in
        // world 1's diamond colour. Level 5 is enabled, while level 6 is disabled, greyed and its
        // label half transparent.
        Saved(3, 3, 3, 1);
        PlayerPrefs.SetInt("WorldProgress", 2);
        ToWorldSelect();
        Input.SetKeys(KeyCode.Space);
        RunUntil(2);
        Run(0.1f);
        LevelSelect ls = Find<LevelSelect>("Level Select");
        Color world1 = Find<SwitchPage>("Pages").worldButtonColor[0];
        Assert.Equal(world1, Find<Image>("Level 1").color);
        Assert.Equal("Star small", Star("Level 4", 1).sprite.name);
        Assert.Equal("Star small none", Star("Level 4", 2).sprite.name);
        Assert.True(Child("Level 2", 1).activeSelf);
        Assert.Equal(ls.diamondColorWorld[0], Child("Level 2", 1).GetComponent<Image>().color);
        Assert.False(Child("Level 3", 1).activeSelf);
        Assert.True(Find<Button>("Level 5").enabled);
        Assert.Equal(world1, Find<Image>("Level 5").color);
        Assert.False(Find<Button>("Level 6").enabled);
        Assert.Equal(ls.inActive, Find<Image>("Level 6").color);
        Assert.Equal(0.5f, Child("Level 6", 0).GetComponent<Text>().color.a);

        Assert.True(Child("Level I", 3).activeSelf);
        Assert.False(Find<Button>("Level I").enabled);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("diamondLevelUnlockInWorld")[0]);
        Assert.True(ls.audioController.isPlaying);
        // Level II is already open, and level III shows 10 of 30 stars, 10 being the sum 3 + 3 + 3
        // + 1.
        Assert.True(Find<Button>("Level II").enabled);
        Assert.False(Child("Level II", 3).activeSelf);
        Assert.Equal("10/30", Child("Level III", 3).transform.GetChild(2).GetComponent<Text>().text);
        Assert.True(Child("Level III", 3).transform.GetChild(0).gameObject.activeSelf);
        Run(0.3f);
        Assert.True(Find<ParticleSystem>("Confetti").isPlaying);
        Run(1);
        Assert.True(Find<Button>("Level I").enabled);
        Assert.False(Child("Level I", 3).activeSelf);
    }

    [Fact]
    public void ArrowsSwitchTheLevelSelectsWorldAndRecolourAnAvailableOne()
    {
        Saved(3, 3, 3, 1);
        PlayerPrefs.SetInt("WorldProgress", 2);
        ToWorldSelect();
        Press(KeyCode.Space);
        Run(1);
        SwitchPage pages = Find<SwitchPage>("Pages");
        // World 2 is unlocked, so the floor, the darker second floor (brightness -0.224) and the
        // buttons take its colours, and the Level 1 button is disabled.
        Press(KeyCode.RightArrow);
        Assert.Equal(2, States.currentWorldSelected);
        Assert.Equal(pages.worldBGColor[1], Find<Renderer>("Floor").material.color);
        Assert.Equal(SwitchPage.ChangeColorBrightness(pages.worldBGColor[1], -0.224f), Find<Renderer>("Floor 2").material.color);
        Assert.Equal(pages.worldButtonColor[1], Find<Image>("Level II").color);
        Assert.False(Find<Button>("Level 1").enabled);
        // World 3 is not unlocked, so the floor keeps world 2's colour.
        Press(KeyCode.RightArrow);
        Assert.Equal(3, States.currentWorldSelected);
        Assert.Equal(pages.worldBGColor[1], Find<Renderer>("Floor").material.color);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal(1, States.currentWorldSelected);
        Assert.Equal(pages.worldBGColor[0], Find<Renderer>("Floor").material.color);
        Assert.True(Find<Button>("Level 1").enabled);
        // Level I's diamond text reads 1/1 from the one saved diamond.
        Text diamonds = Child("Level I", 3).transform.GetChild(2).GetComponent<Text>();
        Assert.Equal("1/1", diamonds.text);

        // A world with diamond levels 2, 3 and 5, and a stray diamond flag on level 4 moved to level 3.
        Find<LevelSelect>("Level Select").levelsWithDiamonds = new System.Collections.Generic.List<int> { 1, 2, 4 };
        // levelsWithDiamonds holds zero-based indices, so { 1, 2, 4 } are levels 2, 3 and 5. After
        // switching away and back, flags sit on indices 1, 2 and 4, giving a count of 3 against a
        // total still shown as 1.
        States.levelAllDiamonds[4] = true;
        States.levelAllDiamonds[3] = true;
        Press(KeyCode.RightArrow);
        Press(KeyCode.LeftArrow);
        Assert.False(States.levelAllDiamonds[3]);
        Assert.True(States.levelAllDiamonds[2]);
        Assert.Equal("3/1", diamonds.text);
    }

    [Fact]
    public void LevelSelectFadesInLoadsOpenLevelsAndGoesBack()
    {
        ToLevel(1);
        Click("Back");
        RunUntil(2);
        Run(0.1f);
        // 0.1 s into the level select the fade is partway (alpha between 0.1 and 0.95), and it is
        // gone after 0.5 s more.
        Assert.InRange(Find<Image>("Fade").color.a, 0.1f, 0.95f);
        Run(0.5f);
        Assert.False(Shown("Fade"));

        // With no saved progress, the click on Level 2 leaves the game on scene 2; Back then fades
        // and returns to scene 1.
        Click("Level 2");
        Run(1);
        Assert.Equal(2, Scene);
        Assert.False(Shown("Fade"));
        Click("Back");
        Run(0.2f);
        Assert.True(Shown("Fade"));
        RunUntil(1);
    }

    [Fact]
    public void ButtonsMoveDownWhilePressedAndClick()
    {
        ToWorldSelect();
        buttonPressed mute = Find<buttonPressed>("Mute music");
        // The release clip is 44100 samples at 44100 Hz, one second long, so it is still playing
        // 0.5 s after the release.
        mute.buttonUp = AudioClip.Create("Long release", 44100, 1, 44100, false);
        // Pressing swaps in the "Button down" sprite, lowers the icon to y = -4 and plays a sound;
        // releasing restores the sprite and the icon.
        mute.OnButtonDown();
        Assert.Equal("Button down", Find<Image>("Mute music").sprite.name);
        Assert.Equal(-4, Find<Transform>("Mute music icon").localPosition.y);
        Assert.True(Find<AudioSource>("Misc").isPlaying);
        Run(0.2f);
        mute.OnButtonUp();
        Assert.Equal("Button", Find<Image>("Mute music").sprite.name);
        Assert.Equal(0, Find<Transform>("Mute music icon").localPosition.y);
        Run(0.5f);
        Assert.True(Find<AudioSource>("Misc").isPlaying);

        Press(KeyCode.Space);
        // A level button sinks to y = -6 and loses its shadow while pressed. The Level 2 button,
        // not opened by any saved progress, does not move.
        Find<levelButtonPressed>("Level 1").OnButtonDown();
        Assert.Equal(-6, Find<Transform>("Level 1").localPosition.y);
        Assert.False(Find<Shadow>("Level 1").enabled);
        Find<levelButtonPressed>("Level 1").OnButtonUp();
        Assert.Equal(0, Find<Transform>("Level 1").localPosition.y);
        Assert.True(Find<Shadow>("Level 1").enabled);
        Find<levelButtonPressed>("Level 2").OnButtonDown();
        Assert.Equal(0, Find<Transform>("Level 2").localPosition.y);
    }
}
