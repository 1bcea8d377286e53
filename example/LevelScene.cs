/*
 * Builds one playable level from a text layout. It picks the layout by index and places a camera
 * and a controller object, then walks the rows to create walls, the ball, the goal, barrels,
 * cracks and holes, diamonds and restart messages at grid cells, and last builds the level's
 * canvas. The controller carries Level, Hints and Helpers, which the tile builders receive or
 * fill. The ball's Movement found during the walk is handed to Menu, so the walk must finish
 * before the UI is built. Inside this class the method named Build hides the helper class, so
 * every helper call needs the global:: prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A level of world 1: its tiles from text rows, the ball, and the level's UI.
public static class LevelScene
{
    // Rows from the top down; the last row is y 0. '#' wall, 'o' ball, 'G' goal, '-' barrel pushed
    // sideways, '|' barrel pushed up and down, 'U' barrel standing up, 'c' crack, 'h' hole,
    // 'w' water hole, 'D' diamond, 'M' restart message, anything else floor.
    class Layout
    {
        /// <summary>
        /// Rows may differ in length. An empty string still takes a y value but places nothing.
        /// </summary>
        public string[] rows;
        public int oneStarMoves, twoStarMoves;
        /// <summary>
        /// Each entry is an x, y pair in the same grid as the rows, and it marks where a hint
        /// marker goes.
        /// </summary>
        public int[][] hints;
    }

    /// <summary>
    /// Kept in its own field because Build falls back to it. There are 13 rows, so row 10
    /// "..o.......#" has y 12 − 10 = 2: the ball sits at (2, 2) and a wall at (10, 2). The hints
    /// (9, 2), (9, 8) and (5, 8) are the cell beside that wall, the cell under the wall at (9, 9),
    /// and the goal at (5, 8).
    /// </summary>
    static readonly Layout First = new Layout
    {
        rows = new[] { "..#", "", "", ".........#", "....#G", "", "", "", "", "", "..o.......#", "", "" },
        oneStarMoves = 6, twoStarMoves = 4,
        hints = new[] { new[] { 9, 2 }, new[] { 9, 8 }, new[] { 5, 8 } },
    };

    /// <summary>
    /// One layout per level index from 0. The array holds four, so indices 4 to 16, which
    /// Scenes.Register also builds, get First.
    /// </summary>
    static readonly Layout[] Layouts =
    {
        First,
        new Layout
        {
            rows = new[] { "..w", "", "............#", "..o...-.D.wG#", "", "", "", "" },
            oneStarMoves = 5, twoStarMoves = 4,
            hints = new[] { new[] { 5, 4 }, new[] { 11, 4 } },
        },
        new Layout
        {
            rows = new[] { "........#", "........G", "", "", "", "", "..o..c...#", "", "", "", "", "........M", "........#" },
            oneStarMoves = 5, twoStarMoves = 3,
            hints = new[] { new[] { 8, 6 }, new[] { 8, 11 } },
        },
        new Layout
        {
            rows = new[] { ".....#", "#.-.-....-...-....#", "", "", "", "..o...U", "", "", "........G", "........#", "", "", "", "", "", "" },
            oneStarMoves = 7, twoStarMoves = 5,
            hints = new[] { new[] { 5, 10 }, new[] { 5, 14 }, new[] { 8, 14 } },
        },
    };

    public static void Build(int index)
    {
        // An index past the array gives First instead of throwing.
        Layout layout = index < Layouts.Length ? Layouts[index] : First;

        // The camera is centred on x 12.5, y 7.5, the same x and y as the Scenery mesh placed
        // after the walk.
        Camera cam = global::Build.Camera(12.5f, 7.5f, -18, 49);
        cam.gameObject.AddComponent<AspectRatio>();
        cam.gameObject.AddComponent<FPSCounter>();

        GameObject brain = global::Build.Obj("MotherBrain");
        brain.AddComponent<States>();
        // Level is handed to the ball and to every barrel, so it must exist before the row walk.
        Level level = brain.AddComponent<Level>();
        level.levelNumber = index + 1;
        level.oneStarMoves = layout.oneStarMoves;
        level.twoStarMoves = layout.twoStarMoves;
        level.fadeCurve = global::Build.Ramp(0.5f);
        Hints hints = brain.AddComponent<Hints>();
        // A fresh list is assigned before filling. Markers are named Hint 1, Hint 2 and so on in
        // layout order; each is a half-size trigger at z −0.1, in front of the tiles at z 0.
        hints.hints = new List<GameObject>();
        foreach (int[] cell in layout.hints)
        {
            GameObject hint = global::Build.Mesh("Hint " + (hints.hints.Count + 1), null, cell[0], cell[1], -0.1f);
            hint.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            hint.AddComponent<HintsTrigger>();
            global::Build.Trigger(hint);
            hints.hints.Add(hint);
        }
        // Must be added before the walk, because each 'M' cell adds its message to
        // helpers.restartHelper.
        Helpers helpers = brain.AddComponent<Helpers>();

        // One collision sound object serves every wall, since each Wall call gets this same
        // instance. Its ADSR rises to 1 by 0.05 and falls to 0 by 1, and its frequency curve drops
        // from 1 to 0.8.
        BallCollsionSound collision = global::Build.Add<BallCollsionSound>("Collision sound");
        collision.gameObject.AddComponent<AudioSource>();
        collision.ADSR = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.05f, 1), new Keyframe(1, 0));
        collision.Frequence = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.8f));
        collision.amplitudeMax = 10;
        collision.frequencyMax = 180;
        collision.duration = 0.3f;

        // Both stay null until an 'o' is read, and with several 'o' cells the last one wins. Menu
        // writes to movement, so each layout needs one 'o'.
        GameObject ball = null;
        Movement movement = null;
        for (int r = 0; r < layout.rows.Length; r++)
        {
            // Flips the row index so the bottom row is y 0: with 8 rows, row 0 is y 7 and row 7 is
            // y 0.
            int y = layout.rows.Length - 1 - r;
            for (int x = 0; x < layout.rows[r].Length; x++)
            {
                // x is the column within this row. Characters not listed below place no object.
                char c = layout.rows[r][x];
                if (c == '#') Wall(x, y, collision);
                else if (c == 'o') { ball = Ball(x, y, level); movement = ball.GetComponent<Movement>(); }
                else if (c == 'G') Goal(x, y, index);
                else if (c == '-' || c == '|' || c == 'U') Barrel(x, y, c, level);
                else if (c == 'c' || c == 'h' || c == 'w') Crack(x, y, c);
                else if (c == 'D') Diamond(x, y);
                else if (c == 'M') helpers.restartHelper.Add(RestartMessage(x, y));
            }
        }

        // These come after the walk. The Scenery mesh sits at z 1, farther along z than the tiles
        // at z 0.
        BallImpact impact = global::Build.Add<BallImpact>("Ball impact");
        impact.impactParticles = global::Build.Particles(impact.gameObject, 1, true);
        global::Build.Mesh("Scenery", null, 12.5f, 7.5f, 1).AddComponent<ClearLevel>();

        Menu(ball, movement, brain);
    }

    static void Wall(int x, int y, BallCollsionSound collision)
    {
        // Each wall is a trigger tagged Wall, with its own fall curve and a reference to the
        // shared collision sound.
        GameObject wall = global::Build.Mesh("Wall", null, x, y);
        wall.tag = "Wall";
        global::Build.Trigger(wall);
        BlockFall fall = wall.AddComponent<BlockFall>();
        fall.wallCurve = global::Build.Ramp(1);
        fall.collisionSoundController = collision;
        wall.AddComponent<Impact>();
    }

    static GameObject Ball(int x, int y, Level level)
    {
        GameObject ball = global::Build.Mesh("Ball", null, x, y);
        ball.tag = "Player";
        // The ball is 0.7 of a cell, and its child direction line inherits this scale.
        ball.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        ball.AddComponent<BoxCollider>();
        ball.AddComponent<AudioSource>();
        Movement movement = ball.AddComponent<Movement>();
        movement.levelController = level;
        // All these curves are linear ramps, bounce over 0.15 s, except jump, which rises to 1 at
        // half time and falls back to 0 at 1.
        movement.moveCurve = global::Build.Ramp(1);
        movement.bounceCurve = global::Build.Ramp(0.15f);
        movement.scaleCurve = global::Build.Ramp(1);
        movement.jumpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        movement.fallCurve = global::Build.Ramp(1);
        movement.bounceSounds_Short = global::Build.Clip("Bounce short", 0.2f);
        movement.bounceSounds_Middle = global::Build.Clip("Bounce middle", 0.3f);
        movement.bounceSounds_Long = global::Build.Clip("Bounce long", 0.4f);
        BallFall fall = ball.AddComponent<BallFall>();
        fall.ballCurve = global::Build.Ramp(1);
        ball.AddComponent<InsideCameraView>();

        GameObject line = global::Build.Obj("Direction line", ball.transform);
        // Tile i sits at local x i/0.7, so after the ball's 0.7 scale it lands i world units out.
        // Tile 1 is at about 1.43 locally and 1.0 in the world; tile 10 is at 10.
        for (int i = 1; i <= 10; i++) global::Build.Obj("Line tile " + i, line.transform, i / 0.7f).AddComponent<SpriteRenderer>();
        movement.directionlineController = line.AddComponent<DirectionLine>();
        global::Build.Particles(global::Build.Obj("Splash", ball.transform), 1, false);
        return ball;
    }

    static void Goal(int x, int y, int index)
    {
        GameObject goal = global::Build.Mesh("Goal", null, x, y);
        goal.tag = "Goal";
        goal.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        global::Build.Trigger(goal);
        goal.AddComponent<AudioSource>();
        // Particles sets the lifetime to the 1 s duration; the goal's particles then live 2 s
        // instead.
        global::Build.Particles(goal, 1, false).startLifetime = 2;
        Goal script = goal.AddComponent<Goal>();
        // Ordered from three stars down to one star.
        script.winSounds = new[] { global::Build.Clip("Win 3 stars", 1), global::Build.Clip("Win 2 stars", 1), global::Build.Clip("Win 1 star", 1) };

        GameObject flag = global::Build.Obj("Flag", goal.transform);
        global::Build.Mesh("Flag shadow", flag.transform);
        global::Build.Obj("Banner", flag.transform).AddComponent<SpriteRenderer>();
        FlagPole pole = flag.AddComponent<FlagPole>();
        pole.flagCurve = global::Build.Ramp(1);
        pole.timeDelay = 0.3f;
        // One flag sprite per level in the world, named Flag 1 to Flag 17.
        pole.sprites = new Sprite[Scenes.LevelsInWorld];
        for (int i = 0; i < pole.sprites.Length; i++) pole.sprites[i] = new Sprite("Flag " + (i + 1));
    }

    static void Barrel(int x, int y, char kind, Level level)
    {
        GameObject barrel = global::Build.Mesh("Barrel", null, x, y);
        barrel.tag = "Barrel";
        barrel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // 'U' stands the barrel up by turning it 90° about x, '|' turns it 90° about z, and '-'
        // keeps its default orientation.
        barrel.transform.eulerAngles = kind == 'U' ? new Vector3(90, 0, 0) : new Vector3(0, 0, kind == '|' ? 90 : 0);
        // Low enough that a barrel sunk in a water hole lies below the ball.
        global::Build.Trigger(barrel).size = new Vector3(1, 1, 0.8f);
        barrel.AddComponent<AudioSource>();
        barrel.AddComponent<BarrelFall>().wallCurve = global::Build.Ramp(1);
        // Barrels share the ball's move, bounce and scale ramps and the same Level, but get only
        // middle and long bounce clips.
        basicMovement move = barrel.AddComponent<basicMovement>();
        move.levelController = level;
        move.moveCurve = global::Build.Ramp(1);
        move.bounceCurve = global::Build.Ramp(0.15f);
        move.scaleCurve = global::Build.Ramp(1);
        move.bounceSounds_MiddleBarrel = global::Build.Clip("Barrel middle", 0.3f);
        move.bounceSounds_LongBarrel = global::Build.Clip("Barrel long", 0.4f);
        barrel.AddComponent<Impact>();
        global::Build.Particles(global::Build.Obj("Splash", barrel.transform), 1, false);
    }

    static void Crack(int x, int y, char kind)
    {
        GameObject tile = global::Build.Obj("Crack", null, x, y);
        tile.tag = "Crack";
        global::Build.Trigger(tile);
        tile.AddComponent<AudioSource>();
        Crack crack = tile.AddComponent<Crack>();
        // 'c' is whole floor that can crack. 'h' and 'w' start as holes, and only 'w' is water.
        // The crack mesh shows for 'c' and the hole for the other two.
        crack.isCracked = kind != 'c';
        crack.isWater = kind == 'w';
        crack.waterSplashSound = global::Build.Clip("Splash", 1);
        crack.crack = global::Build.Mesh("Cracked floor", tile.transform);
        crack.crack.AddComponent<AudioSource>();
        Animator animator = crack.crack.AddComponent<Animator>();
        CrackedAni ani = crack.crack.AddComponent<CrackedAni>();
        // Once the animator's IsHit bool has been true for 0.5 s of frames, ani.isCracking runs,
        // and only once. Frames where the bool is false don't add to the time.
        AnimationEvents.Add(crack.crack, 0.5f, () => animator.GetBool("IsHit"), ani.isCracking);
        crack.hole = global::Build.Mesh("Hole", tile.transform);
        crack.crack.SetActive(kind == 'c');
        crack.hole.SetActive(kind != 'c');
        // Only 'c' and 'h' tiles get a drop sound; water holes rely on the splash clip.
        if (kind != 'w')
        {
            SoundMixer drop = tile.AddComponent<SoundMixer>();
            drop.ADSR = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(1, 0));
            drop.Frequence = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.5f));
            drop.amplitudeMax = 10;
            drop.frequencyMax = 220;
            drop.duration = 0.4f;
        }
    }

    static void Diamond(int x, int y)
    {
        GameObject diamond = global::Build.Mesh("Diamond", null, x, y, 0.3f);
        diamond.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        global::Build.Trigger(diamond);
        diamond.AddComponent<SnapToGrid>();
        // The clip sits on a child object, and Star receives that child object rather than the
        // AudioSource.
        AudioSource sound = global::Build.Source("Diamond sound", diamond.transform);
        sound.clip = global::Build.Clip("Diamond", 1);
        diamond.AddComponent<Star>().SoundModule = sound.gameObject;
    }

    static GameObject RestartMessage(int x, int y)
    {
        GameObject message = global::Build.Mesh("Restart message", null, x, y);
        message.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        global::Build.Trigger(message);
        // Returned so Build can add it to the restart helpers.
        message.AddComponent<restartMessage>();
        message.AddComponent<Hide>();
        return message;
    }

    static void Menu(GameObject ball, Movement movement, GameObject brain)
    {
        // Objects here are also found by name: Program reads the move counter through the object
        // named Level menu.
        GameObject canvas = global::Build.Ui("Canvas", null);
        GameObject fade = global::Build.Ui("Fade", canvas.transform);
        // Reached only through its Fadescreen tag; no field here holds it.
        fade.tag = "Fadescreen";
        fade.AddComponent<Image>();

        GameObject holder = global::Build.Ui("Level menu", canvas.transform);
        generalMenu menu = holder.AddComponent<generalMenu>();
        menu.soundSource = holder.AddComponent<AudioSource>();
        menu.starSound = global::Build.Clip("Star", 0.3f);
        menu.worldUIColor = Scenes.WorldColors();
        menu.worldUIColor2 = Scenes.WorldDarkColors();
        menu.worldUIColor3 = Scenes.WorldLightColors();
        menu.worldUIColor4 = Scenes.WorldHighlightColors();
        // The same three diamond colours as the level select's diamondColorWorld.
        menu.diamondColor = global::Build.Colors(0x66E0FF, 0xFFD966, 0xA6FF66).ToArray();
        menu.highlightFlow = global::Build.Ramp(1);
        menu.fadeCurve = global::Build.Ramp(0.5f);
        menu.helpIcon = new Sprite("Help");
        menu.helpIcon_none = new Sprite("Help none");

        menu.backButton = global::Build.Rect(global::Build.PressButton("Back", holder.transform, menu.backToMenu));
        menu.scoreButton = global::Build.Rect(global::Build.PressButton("Score", holder.transform, menu.scoreScreen));
        // reset is declared before the button so the click lambda can capture it. The lambda reads
        // it only when clicked, after the restart component has been assigned. The help button is
        // wired to ShowHint the same way.
        restart reset = null;
        GameObject restartButton = global::Build.PressButton("Restart", holder.transform, () => reset.reset());
        reset = restartButton.AddComponent<restart>();
        menu.restartButton = global::Build.Rect(restartButton);
        ShowHint showHint = null;
        GameObject help = global::Build.PressButton("Help", holder.transform, () => showHint.showHint());
        showHint = help.AddComponent<ShowHint>();
        help.AddComponent<hintCounter>();
        GameObject badge = global::Build.Image("Hint badge", help.transform).gameObject;
        global::Build.Text("Hint count", badge.transform);
        menu.helpButton = global::Build.Rect(help);
        // Starts at "0". The ball's Movement receives the same RectTransform, and Program reads
        // its text as the move count.
        Text counter = global::Build.Text("Move counter", holder.transform, "0", true);
        counter.gameObject.AddComponent<MoveCounterColor>().worldColor = Scenes.WorldDarkColors();
        menu.MoveCounter = global::Build.Rect(counter.gameObject);
        movement.moveCounterUI = menu.MoveCounter;

        // The score board: its buttons, the level's label, star thresholds, best moves and stars.
        GameObject board = global::Build.Ui("Score board", holder.transform, false);
        global::Build.Image("Board background", board.transform);
        global::Build.Image("Board panel", board.transform);
        GameObject buttons = global::Build.Ui("Board buttons", board.transform);
        global::Build.PressButton("Play", buttons.transform, menu.startGameFromScoreBoard);
        global::Build.PressButton("Board menu", buttons.transform, menu.backToMenu);
        global::Build.PressButton("Board close", buttons.transform, menu.scoreScreen);
        global::Build.PressButton("Board back", buttons.transform, menu.backToMenu);
        menu.scoreLevelText = global::Build.Text("Level label", board.transform);
        global::Build.Text("Moves title", board.transform, "MOVES", true);
        // movesScore1 holds the three-star moves and movesScore3 the one-star moves, so the
        // numbering runs opposite to the star count.
        menu.movesScore1 = global::Build.Text("Three star moves", board.transform, "", true).gameObject;
        menu.movesScore2 = global::Build.Text("Two star moves", board.transform, "", true).gameObject;
        menu.movesScore3 = global::Build.Text("One star moves", board.transform, "", true).gameObject;
        menu.movesScore_best = global::Build.Text("Best moves", board.transform, "", true).gameObject;
        // On the score board and the win screen alike, the empty stars start shown and the gold
        // ones hidden.
        menu.Score_Star_none = Stars("Score stars none", board.transform, true);
        menu.Score_Star_gold = Stars("Score stars gold", board.transform, false);
        menu.diamond = global::Build.Image("Score diamond", board.transform);
        menu.ScoreBoard = global::Build.Rect(board);

        GameObject connection = global::Build.Ui("Connection", holder.transform, false);
        global::Build.Image("Connection background", connection.transform);
        global::Build.Image("Connection panel", connection.transform);
        global::Build.Text("Connection title", connection.transform, "No connection", true);
        // Close hides the panel through the menu instead of deactivating it directly.
        global::Build.PressButton("Connection close", connection.transform, () => menu.connectionScreenActive(false));
        global::Build.Image("Connection icon", connection.transform);
        menu.connectionScreen = global::Build.Rect(connection);

        // The win screen: stars or the diamond, the moves, and next, menu and world.
        GameObject win = global::Build.Ui("Win screen", holder.transform, false);
        global::Build.Image("Win background", win.transform);
        global::Build.Image("Win panel", win.transform);
        global::Build.Text("Win title", win.transform, "COMPLETED", true);
        menu.Star_none = Stars("Stars none", win.transform, true);
        menu.Star_gold = Stars("Stars gold", win.transform, false);
        // Hidden at first. Its sound is a child source holding the diamond clip.
        Image diamond = global::Build.Image("Win diamond", win.transform, false);
        global::Build.Source("Win diamond sound", diamond.transform).clip = global::Build.Clip("Diamond", 1);
        menu.Diamond = global::Build.Rect(diamond.gameObject);
        menu.movesText = global::Build.Text("Moves", win.transform);
        global::Build.Text("Moves label", win.transform, "MOVES", true);
        menu.MenuNextBT = WinButton("Next", win.transform, menu.nextLevel);
        menu.MenuBackBT = WinButton("Menu", win.transform, menu.backToMenu);
        // The World button isn't stored; only its click listener connects it to the menu.
        WinButton("World", win.transform, menu.backToWorld);
        menu.WinScreen = global::Build.Rect(win);

        ChooseMode choose = holder.AddComponent<ChooseMode>();
        GameObject chooser = global::Build.Ui("Choose mode", holder.transform, false);
        // The two mode buttons differ only in the flag passed to isFreeMode.
        global::Build.PressButton("Free mode", chooser.transform, () => choose.isFreeMode(true));
        global::Build.PressButton("Moves mode", chooser.transform, () => choose.isFreeMode(false));
        choose.chooseMode = global::Build.Rect(chooser);

        HelperText helper = holder.AddComponent<HelperText>();
        helper.HelpText = global::Build.Rect(global::Build.Text("Helper text", holder.transform).gameObject);
        // Text builds the object active, so it is hidden straight after.
        helper.HelpText.gameObject.SetActive(false);

        thankYou thanks = holder.AddComponent<thankYou>();
        thanks.thankYouUI = global::Build.Ui("Thank you", holder.transform, false);
        global::Build.PressButton("Thank you close", thanks.thankYouUI.transform, () => thanks.showThankYouUI(false));

        // CountMoves sits on the controller object with its own Roll count label, separate from
        // the move counter above.
        CountMoves rolls = brain.AddComponent<CountMoves>();
        rolls.movecontroler = movement;
        rolls.moveCounterUI = global::Build.Rect(global::Build.Text("Roll count", holder.transform).gameObject);
    }

    static RectTransform Stars(string name, Transform parent, bool shown)
    {
        GameObject stars = global::Build.Ui(name, parent);
        // Three images named after the holder plus 1 to 3. The shown flag sets each image's active
        // state, not the holder's.
        for (int i = 1; i <= 3; i++) global::Build.Image(name + " " + i, stars.transform, shown);
        return global::Build.Rect(stars);
    }

    static RectTransform WinButton(string name, Transform parent, System.Action onClick)
    {
        // A press button with a shade image and a highlight image that starts hidden.
        GameObject button = global::Build.PressButton(name, parent, onClick);
        global::Build.Image(name + " shade", button.transform);
        global::Build.Image(name + " highlight", button.transform, false);
        return global::Build.Rect(button);
    }
}
