/*
 * Facts for the level scenes. Each fact seeds saved progress through PlayerPrefs and PlayerPrefsX
 * when it needs any, enters a level through the shared helpers, then drives keys, touches and
 * clicks while checking ball cells, shown objects, texts and the static States fields. Saved
 * writes the progress before ToLevel or ToWorldSelect is called. Reopen moves between levels by
 * way of the level select (scene 2). Log swaps Console.Out so the analytics and advertisement
 * lines the game prints can be asserted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of a level, each played through the example's level scenes.
public class LevelTests : GameTest
{
    // Saved progress as a player would have it: levels open up to `open`, the listed slots done.
    static void Saved(int open, params int[] completed)
    {
        // "Progress" holds the count of open levels, so Saved(3, 2) opens three levels and marks
        // slot 2 done.
        PlayerPrefs.SetInt("Progress", open);
        // The array has Scenes.LevelsInWorld entries, all false until marked, so a slot at or past
        // that length throws IndexOutOfRangeException.
        bool[] done = new bool[Scenes.LevelsInWorld];
        // Slots are zero-based: in the moves-mode fact, slot 2 is level 3, the level that opens on
        // the mode choice.
        foreach (int slot in completed) done[slot] = true;
        PlayerPrefsX.SetBoolArray("LevelCompleted", done);
    }

    // From a level back to the level select, and into another level.
    static void Reopen(object level)
    {
        Click("Back");
        Run(2);
        // Fails early if Back has not reached the level select (scene 2), before any level button
        // is looked for.
        Assert.Equal(2, Scene);
        // level is an object so that numbers and bonus names alike build the button name:
        // Reopen(3) clicks "Level 3" and Reopen("I") clicks "Level I".
        Click("Level " + level);
        Run(3);
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so At throws NullReferenceException for a
    /// missing or hidden name.
    /// </summary>
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    // What the game prints (analytics, ads) while the action runs.
    static string Log(Action action)
    {
        // The original writer is kept so the finally can put it back even when the action throws,
        // leaving later output uncaptured.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        // Only text written through Console during the action is returned, so an empty string
        // means nothing was printed.
        return log.ToString();
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        // Each call runs one 1/60 s frame, so a Began and an Ended in consecutive calls are one
        // frame apart, and repeated Moved calls each add a frame of holding.
        Input.SetTouches(new Touch(phase, new Vector2(x, y)));
        Engine.Frame(1 / 60f);
    }

    [Fact]
    public void IntroDropsWallsBarrelsAndBallBeforeTheBallMoves()
    {
        Saved(1);
        ToWorldSelect();
        Press(KeyCode.Space);
        Run(0.5f);
        // The wait for the level scene (4) below has no limit, so a click that never loads it
        // keeps this fact looping.
        Click("Level 2");
        while (Scene != 4) Engine.Frame(1 / 60f);
        Run(0.2f);

        // During the intro, the two walls, the barrel and the ball all sit below z = -1 with the
        // fade shown, and the two walls share one height.
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        Assert.Equal(2, walls.Length);
        Assert.True(walls[0].transform.position.z < -1);
        Assert.Equal(walls[0].transform.position.z, walls[1].transform.position.z);
        Assert.True(At("Barrel").z < -1);
        Assert.True(At("Ball").z < -1);
        Assert.True(Shown("Fade"));
        // A press during the intro leaves the ball on its start cell (2, 4); the same press after
        // the intro rolls it to (5, 4).
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(2, 4), BallCell());

        // After Run(2), the walls and the barrel have landed at z = 0 and the fade is gone.
        Run(2);
        Assert.Equal(0, walls[0].transform.position.z);
        Assert.Equal(0, At("Barrel").z);
        Assert.Equal(new Vector3(2, 4, 0), At("Ball"));
        Assert.False(Shown("Fade"));
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(5, 4), BallCell());
    }

    [Fact]
    public void TouchSwipesAndHeldLineRollTheBall()
    {
        ToLevel(1);
        States.isMobile = true;
        // A 100 px swipe right with 10 px of vertical drift reads as right, rolling the ball from
        // its start to (9, 2).
        Touch(TouchPhase.Began, 100, 100);
        Touch(TouchPhase.Ended, 200, 110);
        Run(1.5f);
        Assert.Equal(new Vector2(9, 2), BallCell());

        // Into the wall next to the ball: nothing.
        Touch(TouchPhase.Began, 100, 100);
        Touch(TouchPhase.Ended, 200, 100);
        Run(1.5f);
        Assert.Equal(new Vector2(9, 2), BallCell());
        // The blocked swipe is not counted, so the counter keeps the 1 from the first roll.
        Assert.Equal("1", TextOf("Move counter"));

        // Held and dragged up: the line shows up to the wall at (9, 9), and the release rolls.
        Touch(TouchPhase.Began, 100, 100);
        // 130 Moved frames 20 px above the start hold the touch long enough for the line to show.
        // From (9, 2) up to the wall at (9, 9) the line covers six cells, so six of the ten tiles
        // show and the release stops the ball on (9, 8).
        for (int i = 0; i < 130; i++) Touch(TouchPhase.Moved, 100, 120);
        Assert.True(Shown("Direction line"));
        Assert.Equal(6, Enumerable.Range(1, 10).Count(i => Shown("Line tile " + i)));
        Touch(TouchPhase.Ended, 100, 120);
        Run(1.5f);
        Assert.Equal(new Vector2(9, 8), BallCell());
        Assert.False(Shown("Direction line"));

        // On the desktop, left shift with an arrow previews the line without moving.
        States.isMobile = false;
        // Left from (9, 8) previews four tiles; Run(1) then passes without a move.
        Input.SetKeys(KeyCode.LeftArrow, KeyCode.LeftShift);
        Engine.Frame(1 / 60f);
        Assert.Equal(4, Enumerable.Range(1, 10).Count(i => Shown("Line tile " + i)));
        Run(1);
        // Up is blocked by the wall at (9, 9), so the cell stays and the counter keeps the 2 from
        // the two rolls.
        Press(KeyCode.UpArrow);
        Assert.Equal(new Vector2(9, 8), BallCell());
        Assert.Equal("2", TextOf("Move counter"));
    }

    [Fact]
    public void MovesCountUpFreeAndDownInMovesModeUntilNoneAreLeft()
    {
        // Slot 2 (level 3) is done and level 1 is not, so level 1 opens straight into play with an
        // upward counter.
        Saved(3, 2);
        ToLevel(1);
        Assert.False(Shown("Choose mode"));
        Press(KeyCode.RightArrow);
        Assert.Equal("1", TextOf("Move counter"));
        Assert.Equal("1", TextOf("Roll count"));

        Reopen(3);
        // The completed level 3 opens on the mode choice. In Moves mode the counter starts at 2
        // and each roll takes one off, while the roll count still counts up.
        Assert.True(Shown("Choose mode"));
        Click("Play");
        Run(3);
        Click("Moves mode");
        Run(0.5f);
        Assert.False(Shown("Choose mode"));
        Assert.Equal("2", TextOf("Move counter"));
        Press(KeyCode.RightArrow);
        Assert.Equal("1", TextOf("Move counter"));
        Press(KeyCode.DownArrow);
        Assert.Equal("0", TextOf("Move counter"));
        Assert.Equal("2", TextOf("Roll count"));
        Assert.Equal(new Vector2(8, 1), BallCell());
        // With both moves spent, one more press resets the level: the reset count rises, and after
        // Run(2) the ball is back on (2, 6) with the counter at 2.
        Press(KeyCode.UpArrow);
        Assert.True(States.amountOfResetsOnLevel > 0);
        Run(2);
        Assert.Equal(new Vector2(2, 6), BallCell());
        Assert.Equal("2", TextOf("Move counter"));
    }

    [Fact]
    public void BarrelsArePushedRolledOverPushEachOtherAndFillWater()
    {
        Saved(3);
        ToLevel(2);
        // From (2, 4), the first roll stops the ball on (5, 4), with the barrel still on (10, 4).
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(5, 4), BallCell());
        Assert.Equal(new Vector2(10, 4), (Vector2)At("Barrel"));
        // The second push sinks the barrel to z = 0.75 at (10, 4), the cell at (12, 4) then reads
        // as a block, and the level is won.
        Press(KeyCode.RightArrow);
        Run(0.5f);
        Assert.True(States.won);
        Assert.Equal(new Vector3(10, 4, 0.75f), At("Barrel"));
        Assert.Equal(Level.Tile.Block, Find<Level>("MotherBrain").getObjectTypeAtPos(12, 4));
        Run(1);

        Click("Menu");
        Run(2);
        Click("Level 4");
        Run(3);
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(5, 10), BallCell());
        // The indices follow the array FindGameObjectsWithTag returns. barrels[4] has been rolled
        // over and lies turned 90 degrees about z near x = 7.
        GameObject[] barrels = GameObject.FindGameObjectsWithTag("Barrel");
        Assert.Equal(new Vector3(0, 0, 90), barrels[4].transform.eulerAngles);
        Assert.Equal(7, Mathf.Round(barrels[4].transform.position.x));
        Press(KeyCode.UpArrow);
        // Rolling right pushes barrels[2] to (12, 14) and, through it, barrels[3] to (17, 14).
        // Rolling left then pushes barrels[1] and barrels[0] to (3, 14) and (1, 14).
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(8, 14), BallCell());
        Assert.Equal(new Vector2(12, 14), (Vector2)barrels[2].transform.position);
        Assert.Equal(new Vector2(17, 14), (Vector2)barrels[3].transform.position);
        Press(KeyCode.LeftArrow);
        Assert.Equal(new Vector2(5, 14), BallCell());
        Assert.Equal(new Vector2(3, 14), (Vector2)barrels[1].transform.position);
        Assert.Equal(new Vector2(1, 14), (Vector2)barrels[0].transform.position);
        // R restarts level 4, and the four-roll route that follows wins it.
        Press(KeyCode.R);
        Run(2);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Run(0.5f);
        Assert.True(States.won);
    }

    [Fact]
    public void CracksTurnToHolesAndHolesWaterAndTheEdgeLoseTheLevel()
    {
        Saved(2);
        ToLevel(3);
        // Rolling right from (2, 6) stops on the crack at (8, 6), which sets its IsHit animator
        // flag and swaps the cracked floor for a hole.
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(8, 6), BallCell());
        Assert.True(Find<Crack>("Crack").crack.GetComponent<Animator>().GetBool("IsHit"));
        Assert.True(Shown("Hole"));
        Assert.False(Shown("Cracked floor"));
        // Holding left sends the ball back over the hole. By Run(1.2f) it has dropped below the
        // floor (z above 0), and after Run(3) the level has reset once with the cracked floor
        // restored.
        Input.SetKeys(KeyCode.LeftArrow);
        Run(1.2f);
        Assert.True(At("Ball").z > 0);
        Run(3);
        Assert.Equal(1, States.amountOfResetsOnLevel);
        Assert.Equal(new Vector2(2, 6), BallCell());
        Assert.True(Shown("Cracked floor"));

        // This press raises the reset count from 1 to 2 at once, with no Run in between.
        Press(KeyCode.UpArrow);
        Assert.Equal(2, States.amountOfResetsOnLevel);

        // Reopen starts level 2 fresh, so after its up roll ends in the water splash, the reset
        // count is back to 1.
        Reopen(2);
        Input.SetKeys(KeyCode.UpArrow);
        Run(0.8f);
        Assert.True(Find<ParticleSystem>("Splash").isPlaying);
        Run(1);
        Assert.Equal(1, States.amountOfResetsOnLevel);
    }

    [Fact]
    public void TheDiamondIsPickedUpSavedAndGoneOnTheNextLoad()
    {
        Saved(1);
        ToLevel(2);
        // Level 2's diamond is still shown after the first roll and is gone once the second roll
        // wins.
        Press(KeyCode.RightArrow);
        Assert.True(Shown("Diamond"));
        Press(KeyCode.RightArrow);
        Run(0.5f);
        Assert.False(Shown("Diamond"));
        Assert.True(States.won);
        // levelAllDiamonds is zero-based, so entry 1 is level 2. After the menu round trip, this
        // saved flag keeps the diamond hidden.
        Assert.True(PlayerPrefsX.GetBoolArray("levelAllDiamonds")[1]);
        Run(1);
        Click("Menu");
        Run(2);
        Click("Level 2");
        Run(1);
        Assert.False(Shown("Diamond"));
    }

    [Fact]
    public void TheFlagFliesUpAndHidesOnTheFirstMove()
    {
        ToLevel(1);
        // Holding right for Run(0.6f) lifts the flag above its start, and after Run(1) more it is
        // hidden.
        Vector3 start = At("Flag");
        Input.SetKeys(KeyCode.RightArrow);
        Run(0.6f);
        Assert.True(At("Flag").y > start.y);
        Run(1);
        Assert.False(Shown("Flag"));
    }

    [Fact]
    public void HintsShowOneByOneAreSavedAndRunOut()
    {
        ToLevel(1);
        // The level starts with three hints. A premium click prints no advertisement line but
        // still uses a hint, leaving 2.
        Assert.Equal("3", TextOf("Hint count"));
        States.isPremium = true;
        Assert.DoesNotContain("Advertisement", Log(() => Click("Help")));
        States.isPremium = false;
        Run(0.1f);
        Assert.True(Shown("Hint 1"));
        Assert.False(Shown("Hint 2"));
        Assert.Equal("2", TextOf("Hint count"));
        // A non-premium click prints the advertisement line and shows hint 2.
        Assert.Contains("Advertisement shown", Log(() => Click("Help")));
        Run(0.1f);
        Assert.True(Shown("Hint 2"));
        // X shows the third hint. With all three shown, the count label hides, Help becomes
        // non-interactable and grey (0.5, 0.5, 0.5, 1), and a further click prints nothing.
        Press(KeyCode.X);
        Assert.True(Shown("Hint 3"));
        Assert.Equal(new[] { 3 }, PlayerPrefsX.GetIntArray("levelAllHintsShown").Take(1));
        Assert.False(Shown("Hint count"));
        Assert.False(Find<Button>("Help").interactable);
        Assert.Equal(new Color(.5f, .5f, .5f, 1), Find<Image>("Help").color);
        Assert.Equal("", Log(() => Click("Help")));
        // Another X keeps levelAllHintsShown[0] at 3.
        Press(KeyCode.X);
        Assert.Equal(3, States.levelAllHintsShown[0]);

        // The ball stopping on a hint hides it.
        Press(KeyCode.RightArrow);
        // The right roll from the start stops on hint 1's cell, which hides only that hint.
        Assert.False(Shown("Hint 1"));
        Assert.True(Shown("Hint 2"));
    }

    [Fact]
    public void HelperTextsGuideTheFirstMoveAndTheRestart()
    {
        Saved(2);
        ToLevel(1);
        // Level 1 greets the player with "Swipe to move", and the first roll removes it.
        Assert.Equal("Swipe to move", TextOf("Helper text"));
        Press(KeyCode.RightArrow);
        Assert.False(Shown("Helper text"));

        Reopen(3);
        // Level 3 shows the restart message. After its right roll and a held down roll, the helper
        // text turns to the stuck prompt and the Restart image changes colour within Run(0.3f).
        Assert.True(Shown("Restart message"));
        Press(KeyCode.RightArrow);
        Input.SetKeys(KeyCode.DownArrow);
        Run(1.2f);
        Assert.Equal("Press reset when stuck", TextOf("Helper text"));
        Color color = Find<Image>("Restart").color;
        Run(0.3f);
        Assert.NotEqual(color, Find<Image>("Restart").color);
        // A restart with R clears both the message and the helper text.
        Press(KeyCode.R);
        Run(2);
        Assert.False(Shown("Restart message"));
        Assert.False(Shown("Helper text"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndManyRestartsPulseHelp()
    {
        ToLevel(1);
        Press(KeyCode.RightArrow);
        // The Restart button reloads level 1 with the ball on (2, 2) and the counter at 0. After a
        // restart by R and another click, the count reaches 3 and the Help image starts changing
        // colour.
        Click("Restart");
        Run(3);
        Assert.Equal(1, States.amountOfResetsOnLevel);
        Assert.Equal(new Vector2(2, 2), BallCell());
        Assert.Equal("0", TextOf("Move counter"));
        Press(KeyCode.R);
        Run(2);
        Click("Restart");
        Run(3);
        Assert.Equal(3, States.amountOfResetsOnLevel);
        Color color = Find<Image>("Help").color;
        Run(0.3f);
        Assert.NotEqual(color, Find<Image>("Help").color);
    }

    [Fact]
    public void TheLastRegularLevelOpensTheThankYouPanelOnce()
    {
        // Progress 13 opens level 14, which three rolls win; the thank-you panel then shows until
        // its close button hides it.
        Saved(13);
        ToLevel(14);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.LeftArrow);
        Assert.True(Shown("Thank you"));
        Click("Thank you close");
        Run(1);
        Assert.False(Shown("Thank you"));
    }

    [Fact]
    public void TheLevelMenuShowsScoresAndTheWinAndLeadsOn()
    {
        ToLevel(1);
        // Clicking Score toggles the board. For level 1 it lists 3 moves for three stars, 5 for
        // two, and a best of 0.
        Click("Score");
        Run(0.1f);
        Assert.Equal("LEVEL 1", TextOf("Level label"));
        Assert.Equal(new[] { "3", "5", "0" }, new[] { TextOf("Three star moves"), TextOf("Two star moves"), TextOf("Best moves") });
        Assert.True(Shown("Board close"));
        Click("Score");
        Run(0.1f);
        Assert.False(Shown("Score board"));

        // Frames run until the win so that the line printed at that moment is captured. A 3-move
        // win, at the three-star mark, logs levelCompleted and no beyondMoves.
        string log = Log(() =>
        {
            Press(KeyCode.RightArrow);
            Press(KeyCode.UpArrow);
            Input.SetKeys(KeyCode.LeftArrow);
            while (!States.won) Engine.Frame(1 / 60f);
        });
        Assert.Contains("Analytics event levelCompleted: level=Level 1-1, moveCount=3, hintsUsed=0", log);
        Assert.DoesNotContain("beyondMoves", log);
        // The stars appear in sequence: gold 1 after Run(0.5f), gold 3 after a further Run(1.5f).
        Run(0.5f);
        Assert.Equal("3", TextOf("Moves"));
        Assert.True(Shown("Stars gold 1"));
        Assert.False(Shown("Stars gold 2"));
        Run(1.5f);
        Assert.True(Shown("Stars gold 3"));
        Assert.False(Shown("Stars none 3"));

        Click("Next");
        Run(0.2f);
        Assert.True(Shown("Fade"));
        Run(3);
        Assert.Equal(4, Scene);
        // Level 2 won in 2 moves, against an estimate of 3, logs beyondMoves and shows the win
        // diamond instead of stars.
        log = Log(() => { Press(KeyCode.RightArrow); Press(KeyCode.RightArrow); Run(3); });
        Assert.Contains("Analytics event beyondMoves: level=Level 1-2, moveCount=2, estimatedMoves=3", log);
        Assert.True(Shown("Win diamond"));
        Assert.False(Shown("Stars gold 1"));
        Click("World");
        Run(2);
        Assert.Equal(1, Scene);

        // A completed level opens on its score board; play starts it.
        Press(KeyCode.Space);
        Run(0.5f);
        Click("Level 1");
        Run(3);
        // Completed level 1 reopens on its board with a best of 3 and three gold stars. Play
        // closes the board, and the usual right roll reaches (9, 2).
        Assert.True(Shown("Score board"));
        Assert.Equal("3", TextOf("Best moves"));
        Assert.True(Shown("Score stars gold 3"));
        Click("Play");
        Run(3);
        Assert.False(Shown("Score board"));
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(9, 2), BallCell());

        // The bonus level's label, and a win that opens world 2 leads to the world select.
        Reopen("I");
        Click("Score");
        Run(0.1f);
        Assert.Equal("LEVEL I", TextOf("Level label"));
        Click("Score");
        Run(0.1f);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.LeftArrow);
        Run(2);
        Assert.True(Shown("Menu highlight"));
        Click("Menu");
        Run(2);
        Assert.Equal(1, Scene);
    }
}
