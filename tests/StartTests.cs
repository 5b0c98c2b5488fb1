/*
 * Checks the start screens through helpers inherited from GameTest. It covers the score and lives
 * on a first start, and again after saved values are written to PlayerPrefs and the scene is
 * reloaded with Example.Load. It then checks the level and stage lists, where only the first entry
 * is open and later ones show a lock and empty text. Taps go through Run as text commands, and its
 * returned output is searched for messages.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsFivePointsAndFiveLivesAndLaterStartsRestoreThem()
    {
        Assert.Equal("5", TextAt("Canvas/Score"));
        Assert.Equal(5, Lives());
        Assert.True(Find("Canvas/Menu").activeSelf);

        // Both values differ from the first-start 5 and 5, so matching them after the reload shows
        // the saved keys were used.
        PlayerPrefs.SetInt("score", 12);
        PlayerPrefs.SetInt("lifeCount", 3);
        Example.Load();
        Assert.Equal("12", TextAt("Canvas/Score"));
        Assert.Equal(3, Lives());
    }

    [Fact]
    public void LevelSelectOpensTheFirstLevelAndLocksTheNext()
    {
        Run("tap Canvas/Menu/Play");
        Assert.Equal("Level 1", TextAt("Canvas/Level Select/Levels Layout/0/Text"));
        Assert.False(Find("Canvas/Level Select/Levels Layout/0/Lock").activeSelf);
        Assert.Equal("", TextAt("Canvas/Level Select/Levels Layout/1/Text"));
        Assert.True(Find("Canvas/Level Select/Levels Layout/1/Lock").activeSelf);

        string screen = Run("tap Canvas/Level Select/Levels Layout/1");
        Assert.True(Find("Canvas/Level Select").activeSelf);
        Assert.False(Find("Canvas/Stage Select").activeSelf);
        Assert.DoesNotContain("opening level", screen);
    }

    [Fact]
    public void StageSelectOpensTheFirstStageOnlyAndRefusesButtonsOffScreen()
    {
        Run("tap Canvas/Menu/Play", "tap Canvas/Level Select/Levels Layout/0");
        Assert.Equal("Level 1", TextAt("Canvas/Stage Select/Level"));
        Assert.Equal("1", TextAt("Canvas/Stage Select/Stages Layout/0/Text"));
        for (int stage = 1; stage < 3; stage++)
        {
            Assert.Equal("", TextAt("Canvas/Stage Select/Stages Layout/" + stage + "/Text"));
            Assert.True(Find("Canvas/Stage Select/Stages Layout/" + stage + "/Lock").activeSelf);
        }

        // Play sits on the menu, which is no longer on screen once Stage Select shows, so the tap
        // is refused and Stage Select stays active.
        Assert.Contains("Not on screen", Run("tap Canvas/Menu/Play"));
        Assert.True(Find("Canvas/Stage Select").activeSelf);
    }
}
