/*
 * Plays level 1 with three arrow presses, checking the ball's cell after each and the saved win:
 * three stars, three moves, index 0 marked completed, and Progress set to 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void FromTheTitleToAWonFirstLevel()
    {
        ToLevel(1);
        Assert.Equal(new Vector2(2, 2), BallCell());
        Press(KeyCode.RightArrow);
        Assert.Equal(new Vector2(9, 2), BallCell());
        Press(KeyCode.UpArrow);
        Assert.Equal(new Vector2(9, 8), BallCell());
        Press(KeyCode.LeftArrow);

        Assert.True(States.won);
        Assert.Equal(3, States.tempStars);
        Assert.True(PlayerPrefsX.GetBoolArray("LevelCompleted")[0]);
        Assert.Equal(3, PlayerPrefsX.GetIntArray("levelAllStars")[0]);
        Assert.Equal(3, PlayerPrefsX.GetIntArray("levelAllMoves")[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("Progress"));
    }
}
