/*
 * Checks small scene scripts through the GameTest helpers by their visible results: the frame-time
 * label, a diamond snapped into place, a hidden restart message, scenery cleared on U, the move
 * counter's shadow colour, and the ball impact's placement and particle replay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallScriptTests : GameTest
{
    [Fact]
    public void FpsCounterLabelsTheSmoothedFrameTime()
    {
        ToLevel(1);
        Run(2);
        Assert.Contains("16.7 ms (60 fps)", GUI.labels);
        // Sixty frames of 1/30 s give two seconds of 33.3 ms frames, so the smoothed label moves
        // from 1000/60 = 16.7 ms to 1000/30 = 33.3 ms.
        for (int i = 0; i < 60; i++) Engine.Frame(1 / 30f);
        Assert.Contains("33.3 ms (30 fps)", GUI.labels);
    }

    [Fact]
    public void SnapToGridSnapsTheDiamondToItsDepthAndRemovesItself()
    {
        PlayerPrefs.SetInt("Progress", 1);
        ToLevel(2);
        GameObject diamond = GameObject.Find("Diamond");
        Assert.Equal(new Vector3(8, 4, 0), diamond.transform.position);
        // Unity's overloaded == treats a destroyed component as null, which a plain reference null
        // check would miss.
        Assert.True(diamond.GetComponent<SnapToGrid>() == null);
    }

    [Fact]
    public void HideHidesTheMeshAndKeepsTheCollider()
    {
        PlayerPrefs.SetInt("Progress", 2);
        ToLevel(3);
        GameObject message = GameObject.Find("Restart message");
        Assert.False(message.GetComponent<MeshRenderer>().enabled);
        Assert.True(message.GetComponent<Collider>().enabled);
        Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Assert.True(States.restartHelperTriggered);
    }

    [Fact]
    public void ClearLevelRemovesItsObjectWhileUIsHeld()
    {
        ToLevel(1);
        Assert.NotNull(GameObject.Find("Scenery"));
        Press(KeyCode.U);
        Assert.Null(GameObject.Find("Scenery"));
    }

    [Fact]
    public void MoveCounterTakesTheWorldsColour()
    {
        ToLevel(1);
        Assert.Equal(Scenes.WorldDarkColors()[0], Find<Shadow>("Move counter").effectColor);
    }

    [Fact]
    public void BallImpactFacesAwayFromTheMoveAndReplaysOnD()
    {
        ToLevel(1);
        BallImpact impact = Find<BallImpact>("Ball impact");
        // Arguments 0, 1, 9, 2 place the impact at (9, 3, 0) turned 180 degrees about y, and 1, 0,
        // 9, 2 place it at (8, 2, 0) turned 270; angles compare to three decimals.
        impact.direction(0, 1, 9, 2);
        Assert.Equal(new Vector3(9, 3, 0), impact.transform.localPosition);
        Assert.Equal(180, impact.transform.localEulerAngles.y, 3);
        impact.direction(1, 0, 9, 2);
        Assert.Equal(new Vector3(8, 2, 0), impact.transform.localPosition);
        Assert.Equal(270, impact.transform.localEulerAngles.y, 3);

        Assert.False(impact.impactParticles.isPlaying);
        Press(KeyCode.D);
        Assert.True(impact.impactParticles.isPlaying);
        Run(3);
        Assert.False(impact.impactParticles.isPlaying);
    }
}
