/*
 * Registers every scene builder with the engine, sets up the shared audio mixer, and provides the
 * frame-running and clicking helpers Program uses. Register must run before any scene loads. It
 * fills mixer, which the title's music and the world select's mute buttons receive, and it
 * registers builders in the scene order given below. The title, world select and level select are
 * built here, while level scenes come from LevelScene.Build, and the world colour lists are shared
 * with those builders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// The build: scene 0 the title, 1 the world select, 2 the level select, 3 and on the levels of
// world 1 (14 levels and 3 bonus levels).
public static class Scenes
{
    /// <summary>
    /// Also sets how many level scenes Register adds and how many flag sprites each goal gets.
    /// </summary>
    public const int LevelsInWorld = 17;

    // The game's one mixer, with its exposed parameters.
    public static AudioMixer mixer;

    public static void Register()
    {
        // The exposed parameters get their starting values before any scene reads the mixer.
        mixer = new AudioMixer();
        mixer.SetFloat("cutoffAffect", 22000);
        mixer.SetFloat("volumeAffect", 0);
        mixer.SetFloat("effectVolume", 0);
        mixer.SetFloat("effectVolume2", 0);
        mixer.SetFloat("effectVolume3", 2);
        mixer.SetFloat("effectVolume4", 10);
        Engine.RegisterScene(Title);
        Engine.RegisterScene(WorldSelectScene);
        Engine.RegisterScene(LevelSelectScene);
        for (int i = 0; i < LevelsInWorld; i++)
        {
            // A copy per pass is needed. A lambda capturing i would read the loop variable after
            // the loop, where it is 17, for every level.
            int index = i;
            Engine.RegisterScene(() => LevelScene.Build(index));
        }
    }

    // Runs the frames of the given game time.
    public static void Run(float seconds)
    {
        // One frame per sixtieth of a second, rounded: 1.5 s gives 90 frames, 0.5 s gives 30, and
        // 0.001 s gives none.
        for (int i = 0; i < Mathf.Round(seconds * 60); i++) Engine.Frame(1 / 60f);
    }

    // Clicks the active button of that name: pressed, its listeners while it is interactable, as
    // the game's pointer events reach them, then released.
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null || go.GetComponent<Button>() == null) return false;
        // The press and release hooks run even when the button isn't interactable; only onClick is
        // guarded. Either hook component may be absent.
        go.GetComponent<buttonPressed>()?.OnButtonDown();
        go.GetComponent<levelButtonPressed>()?.OnButtonDown();
        if (go.GetComponent<Button>().IsInteractable()) go.GetComponent<Button>().onClick.Invoke();
        go.GetComponent<buttonPressed>()?.OnButtonUp();
        go.GetComponent<levelButtonPressed>()?.OnButtonUp();
        // True means a button was found, not that its listeners ran.
        return true;
    }

    // Per-world colours of the worlds that can open.
    public static List<Color> WorldColors() { return Build.Colors(0x4FA3D9, 0xE2A33B, 0x7DBA4A, 0xB05FD0); }
    public static List<Color> WorldLightColors() { return Build.Colors(0x8CCBF2, 0xF2CB85, 0xB3DD8C, 0xD9A6EC); }
    public static List<Color> WorldDarkColors() { return Build.Colors(0x2C6E99, 0x9C6A1C, 0x4E7F25); }
    public static List<Color> WorldHighlightColors() { return Build.Colors(0xFFFFFF, 0xFFF4D6, 0xEFFFE0); }

    static void Title()
    {
        GameObject music = Build.Obj("Music");
        music.AddComponent<AudioSource>();
        Music musicScript = music.AddComponent<Music>();
        // Music and its start sounds live in the title scene, with three tracks of 40, 35 and 30
        // s.
        musicScript.worldMusic = new[] { Build.Clip("Track 1", 40), Build.Clip("Track 2", 35), Build.Clip("Track 3", 30) };
        musicScript.MainMixer = mixer;
        musicScript.cutOffCurve = Build.Ramp(1.5f);
        GameObject start = Build.Obj("StartSounds", music.transform);
        StartSounds startSounds = start.AddComponent<StartSounds>();
        startSounds.startClips = new[] { Build.Clip("Start 1", 1), Build.Clip("Start 2", 1), Build.Clip("Start 3", 1) };
        // Three start sources under StartSounds, one per start clip, plus a Misc source under the
        // music.
        for (int i = 1; i <= 3; i++) Build.Source("Start sound " + i, start.transform);
        Build.Source("Misc", music.transform);

        AmbientMixer ambient = Build.Add<AmbientMixer>("Ambient");
        ambient.strings = new AudioSource[4];
        for (int i = 0; i < 4; i++) ambient.strings[i] = Build.Source("String " + (i + 1), ambient.transform);
        // Eight pitch values for the four string sources.
        ambient.pitchLevels = new List<float> { 1f, 0.8f, 1.2f, 0.9f, 1.1f, 1f, 1f, 1f };

        GameObject canvas = Build.Ui("Canvas", null);
        GameObject titleUI = Build.Ui("Title", canvas.transform, false);
        LogoScreen logo = Build.Ui("Logo", canvas.transform).AddComponent<LogoScreen>();
        logo.timeToNextScreen = 2;
        // The title panel starts hidden. LogoScreen receives it together with the 2 s wait.
        logo.UIObject = Build.Rect(titleUI);

        GameObject ball = Build.Obj("Ball");
        Animation putt = ball.AddComponent<Animation>();
        StartScreenLoad load = ball.AddComponent<StartScreenLoad>();
        // Once the putt animation has played for 1 s, the ball's StartScreenLoad loads the next
        // scene. Frames where the animation isn't playing don't count toward the time.
        AnimationEvents.Add(ball, 1f, () => putt.isPlaying, load.loadNextScene);

        titlescreen title = titleUI.AddComponent<titlescreen>();
        // Named Start text so Program's status can read the prompt.
        title.startGameText = Build.Text("Start text", titleUI.transform);
        title.Ball = ball;
        title.mainSource = titleUI.AddComponent<AudioSource>();
        title.puttball = Build.Clip("Putt", 1);
    }

    static void WorldSelectScene()
    {
        Camera cam = Build.Camera(0, 0, -20, 49);
        cam.gameObject.AddComponent<AspectRatio>();

        GameObject holder = Build.Obj("World Select");
        WorldSelect ws = holder.AddComponent<WorldSelect>();
        ws.mainCamera = cam;
        ws.movementAudioSource = holder.AddComponent<AudioSource>();
        ws.switchBetweenWorldsClip = Build.Clip("Switch world", 0.5f);
        ws.switchOutOfWorldClip = Build.Clip("Out of world", 0.5f);
        ws.unlockClip = Build.Clip("Unlock world", 1);
        ws.rotationCurve = Build.Ramp(0.5f);
        ws.zoomCurve = Build.Ramp(1f);

        // Two universes of four worlds, each world on its side of the turning platform.
        ws.universes = new GameObject[2];
        ws.worlds = new List<GameObject>();
        ws.worldFloor = new List<Material>();
        ws.worldWall = new List<Material>();
        for (int u = 0; u < 2; u++)
        {
            // Universe 1 sits at y 0 and universe 2 at y −30; their worlds are numbered 1 to 4 and
            // 5 to 8.
            ws.universes[u] = Build.Obj("Universe " + (u + 1), null, 0, -30 * u, 0);
            for (int w = 0; w < 4; w++)
            {
                int number = 4 * u + w + 1;
                GameObject world = Build.Obj("World " + number, ws.universes[u].transform);
                // Rotating (0, 0, −6) by −90° per step about y puts the first world of a universe
                // at (0, 0, −6), the second at (6, 0, 0), the third at (0, 0, 6) and the fourth at
                // (−6, 0, 0).
                world.transform.localPosition = Quaternion.Euler(0, -90 * w, 0) * new Vector3(0, 0, -6);
                world.transform.localScale = new Vector3(4, 4, 4);
                world.tag = "World";
                world.AddComponent<WorldProperties>().worldNumber = number;
                world.AddComponent<BoxCollider>();
                Build.Mesh("Walls", world.transform);
                Build.Mesh("Floor", world.transform);
                // worlds, worldWall and worldFloor grow together, so index n in each belongs to
                // world n + 1.
                ws.worlds.Add(world);
                ws.worldWall.Add(new Material("Walls " + number));
                ws.worldFloor.Add(new Material("Floor " + number));
            }
        }
        ws.hiddenWorld = new Material("Hidden world");
        // Eight colours and eight unlock values, one for each of the eight worlds built above.
        ws.worldColor = Build.Colors(0x4FA3D9, 0xE2A33B, 0x7DBA4A, 0xB05FD0, 0xD9534F, 0x5BC0BE, 0xF0AD4E, 0x999999);
        ws.worldUnlockAt = new List<int> { 0, 9, 30, 45, 60, 75, 90, 105 };
        ws.amountOfWorldsAvailable = 3;
        ws.particles = Build.Particles(Build.Obj("Particles"), 1, true);
        ws.confetti = Build.Particles(Build.Obj("Confetti"), 2, false);

        GameObject canvas = Build.Ui("Canvas", null);
        ws.Canvas = canvas;
        GameObject sign = Build.Ui("World sign", canvas.transform);
        // Named World name because Program's status reads this text.
        Build.Text("World name", sign.transform, "", true);
        ws.worldSign = Build.Rect(sign);
        GameObject description = Build.Ui("World description", canvas.transform);
        Build.Image("Star icon", description.transform);
        GameObject stars = Build.Ui("Stars", description.transform);
        Build.Text("Star count", stars.transform);
        Build.Text("Star total", stars.transform);
        Build.Image("Diamond icon", description.transform);
        GameObject diamonds = Build.Ui("Diamonds", description.transform);
        Build.Text("Diamond count", diamonds.transform);
        Build.Text("Diamond total", diamonds.transform);
        GameObject badge = Build.Ui("Badge", description.transform);
        foreach (string name in new[] { "Badge open", "Badge completed", "Badge diamonds", "Badge stars" }) Build.Image(name, badge.transform);
        ws.worldDescription = Build.Rect(description);
        // Program's status reads this by name too, and reports the world as locked whenever the
        // object can be found.
        Text unlock = Build.Text("World unlock", canvas.transform);
        Build.Image("Lock", unlock.transform);
        ws.worldUnlock = Build.Rect(unlock.gameObject);
        GameObject progression = Build.Ui("Progression", canvas.transform);
        ws.progress = Build.Text("Progress", progression.transform);
        ws.progressionUI = Build.Rect(progression);

        GameObject settings = Build.Obj("Settings");
        DeleteProgress delete = settings.AddComponent<DeleteProgress>();
        ClearData clear = settings.AddComponent<ClearData>();
        clear.worldController = ws;
        RefillHints refill = settings.AddComponent<RefillHints>();

        // Declared null first so the click lambda can capture it, then assigned from the button's
        // own component before any click. Mute sound below is wired the same way.
        MusicSettings musicSettings = null;
        GameObject muteMusic = Build.PressButton("Mute music", canvas.transform, () => musicSettings.muteMusic());
        musicSettings = muteMusic.AddComponent<MusicSettings>();
        musicSettings.muteMusic_sprite = new Sprite("Music off");
        musicSettings.unmuteMusic_sprite = new Sprite("Music on");
        musicSettings.affectMixer = mixer;
        ws.muteMusicButton = Build.Rect(muteMusic);
        SoundSettings soundSettings = null;
        GameObject muteSound = Build.PressButton("Mute sound", canvas.transform, () => soundSettings.muteSound());
        soundSettings = muteSound.AddComponent<SoundSettings>();
        soundSettings.muteSound_sprite = new Sprite("Sound off");
        soundSettings.unmuteSound_sprite = new Sprite("Sound on");
        soundSettings.effectMixer = mixer;
        ws.muteSoundButton = Build.Rect(muteSound);

        Build.PressButton("Delete progress", canvas.transform, () => delete.showConfirmationScreen(true));
        GameObject confirmation = Build.Ui("Confirmation", canvas.transform);
        // Yes clears the data through ClearData, then hides the confirmation panel.
        Build.PressButton("Yes", confirmation.transform, () => { clear.clearAll(); delete.showConfirmationScreen(false); });
        Build.PressButton("No", confirmation.transform, () => delete.showConfirmationScreen(false));
        delete.confirmationScreen = Build.Rect(confirmation);
        // The delete component and the world select share one confirmation panel.
        ws.ConfirmationScreen = Build.Rect(confirmation);

        Build.PressButton("Hints", canvas.transform, () => refill.showHintRefillUI(true));
        GameObject hintRefill = Build.Ui("Hint refill", canvas.transform, false);
        Build.PressButton("Hint refill close", hintRefill.transform, () => refill.showHintRefillUI(false));
        refill.hintRefillUI = hintRefill;
        ws.HintRefilScreen = Build.Rect(hintRefill);
    }

    static void LevelSelectScene()
    {
        Camera cam = Build.Camera(0, 0, -10, 60);
        // With an orthographic camera, the field of view passed above doesn't shape the view.
        cam.orthographic = true;
        cam.gameObject.AddComponent<AspectRatio>();

        GameObject holder = Build.Obj("Level Select");
        LevelSelect ls = holder.AddComponent<LevelSelect>();
        ls.Starsmall = new Sprite("Star small");
        ls.starsmall_none = new Sprite("Star small none");
        ls.active = Build.Hex(0x4FA3D9);
        ls.inActive = Build.Hex(0xBBBBBB);
        ls.inActiveShadow = Build.Hex(0x888888);
        ls.completedColor = Build.Hex(0x4FA3D9);
        ls.levelsWithDiamonds = new List<int> { 1 };
        ls.diamondColorWorld = Build.Colors(0x66E0FF, 0xFFD966, 0xA6FF66);
        ls.TextColor = Build.Colors(0x333333, 0x2C6E99, 0x9C6A1C, 0x4E7F25).ToArray();
        ls.bonusLevelColor = Build.Colors(0xF2D15C, 0xF2D15C, 0xF2D15C).ToArray();
        ls.worldUIColor = WorldColors();
        ls.fadeCurve = Build.Ramp(0.5f);
        ls.audioController = holder.AddComponent<AudioSource>();
        ls.unlockSound = Build.Clip("Unlock level", 1);
        ls.confetti = Build.Obj("Confetti");
        Build.Particles(ls.confetti, 1, false);

        SwitchPage pages = Build.Add<SwitchPage>("Pages");
        pages.Pages = new List<GameObject> { Build.Obj("Page 2", pages.transform), Build.Obj("Page 3", pages.transform) };
        pages.worldBGColor = WorldLightColors().ToArray();
        pages.worldButtonColor = WorldColors().ToArray();
        pages.levelSelectController = ls;
        pages.Floor = Build.Mesh("Floor");
        pages.Floor2 = Build.Mesh("Floor 2");
        ls.switchPageController = pages;

        GameObject canvas = Build.Ui("Canvas", null);
        ls.backButton = Build.PressButton("Back", canvas.transform, ls.gotoWorld);
        GameObject page = Build.Ui("World page", canvas.transform);
        ls.worlds = new List<Transform> { page.transform };
        // Regular buttons 1 to 14 carry their own numbers, and the bonus buttons continue at 15 to
        // 17 with Roman labels.
        for (int i = 1; i <= 14; i++) LevelButton("Level " + i, page.transform, i, ls);
        GameObject bonus = Build.Ui("Bonus levels", page.transform);
        string[] roman = { "I", "II", "III" };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = LevelButton("Level " + roman[i], bonus.transform, 15 + i, ls);
            GameObject lockIcons = Build.Ui("Lock", button.transform);
            Build.Image("Star lock", lockIcons.transform);
            Build.Image("Diamond lock", lockIcons.transform);
            Build.Text("Lock count", lockIcons.transform);
            UnlockLevel unlock = button.AddComponent<UnlockLevel>();
            unlock.isDiamonds = i == 0;
            unlock.UnlockDiamond = 1;
            unlock.isStars = i > 0;
            unlock.UnlockStars = i == 1 ? 9 : 30;
            ls.bonusLevels.Add(button);
        }
        ls.fadeScreen = Build.Image("Fade", canvas.transform).gameObject;
    }

    static GameObject LevelButton(string name, Transform parent, int number, LevelSelect ls)
    {
        GameObject button = Build.Ui(name, parent, true);
        button.AddComponent<Image>();
        button.AddComponent<Shadow>();
        button.AddComponent<Outline>();
        Button click = button.AddComponent<Button>();
        // The listener passes the button itself, so gotoLevel receives the clicked object.
        click.onClick.AddListener(() => ls.gotoLevel(button));
        // The Button component starts disabled; Click in this class still runs the press and
        // release hooks.
        click.enabled = false;
        levelButtonPressed pressed = button.AddComponent<levelButtonPressed>();
        pressed.levelNumber = number;
        pressed.buttonDown = Build.Clip("Click", 0.1f);
        pressed.buttonUp = Build.Clip("Release", 0.1f);
        // Drops the "Level " prefix, so "Level 12" shows 12 and "Level II" shows II.
        Build.Text("Label", button.transform, name.Substring(6), true);
        Build.Image("Diamond mark", button.transform);
        GameObject stars = Build.Ui("Stars", button.transform);
        for (int s = 1; s <= 3; s++) Build.Image("Star " + s, stars.transform).gameObject.AddComponent<Shadow>();
        return button;
    }
}
