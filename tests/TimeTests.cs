/*
 * Drives a stage's timer, lives, daily points and hints through wait, tap and drag commands.
 * Results are read from scene objects, from PlayerPrefs values after reloads, and from fields on
 * AudioSlicer and GameController. The constructor opens Level Select before each test, so tests
 * that reload with Example.Load must tap Play again before EnterStage.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TimeTests : GameTest
{
    public TimeTests()
    {
        Run("tap Canvas/Menu/Play");
    }

    static bool Shown(string path) => Find(path).activeSelf;

    [Fact]
    public void TimeoutsShowTheFailedWindowAndEveryThirdCostsALifeKeptOverARestart()
    {
        EnterStage(0, 0);
        string timeout = Run("wait 61");
        Assert.True(Shown("Canvas/Gameplay/Failed"));
        Assert.Equal(0, TimeBarWidth());
        Assert.Single(Regex.Matches(timeout, "Interstitial ad shown"));

        Run("tap Canvas/Gameplay/Failed/Retry");
        Assert.False(Shown("Canvas/Gameplay/Failed"));
        // The range lets the bar have shrunk by up to one unit from its full 400 after Retry
        // refills it.
        Assert.InRange(TimeBarWidth(), 399, 400);
        Run("wait 61", "tap Canvas/Gameplay/Failed/Retry");
        Assert.Equal(5, Lives());
        // Three timeouts take lives from 5 to 4, and failedCount reads 1.
        Run("wait 61", "tap Canvas/Gameplay/Failed/Retry", "wait 61");
        Assert.Equal(4, Lives());
        Assert.Equal(1, AudioSlicer.failedCount);

        // Both values survive the reload, which is the restart named in the test.
        Example.Load();
        Assert.Equal(4, Lives());
        Assert.Equal(1, AudioSlicer.failedCount);
    }

    [Fact]
    public void WithoutLivesAStageSendsThePlayerBackUntilALifeComesBackInFiveMinutes()
    {
        PlayerPrefs.SetInt("lifeCount", 0);
        Example.Load();
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Assert.True(Shown("Canvas/Stage Select"));
        Assert.False(Shown("Canvas/Gameplay"));

        // Five minutes restores one life, taking the count from 0 to 1.
        Run("wait 300");
        Assert.Equal(1, Lives());
    }

    [Fact]
    public void OfflineTimeGivesLivesAtStartOrResumeAndEachNewDayFivePoints()
    {
        PlayerPrefs.SetInt("lifeCount", 3);
        // lastDate holds DateTime.ToBinary text; one life per full five minutes of the 11 gives 3
        // + 2 = 5.
        PlayerPrefs.SetString("lastDate", DateTime.Now.AddMinutes(-11).ToBinary().ToString());
        Example.Load();
        Assert.Equal(5, Lives());
        Assert.Equal("5", TextAt("Canvas/Score"));

        // Two days back adds 10 to the 5 already held, giving 15, or five points per new day.
        PlayerPrefs.SetString("lastDate", DateTime.Now.AddDays(-2).ToBinary().ToString());
        Example.Load();
        Assert.Equal("15", TextAt("Canvas/Score"));

        // Lives are set on AudioSlicer directly and OnApplicationPause(false) is sent as on
        // resume, so the same 11-minute rule must apply without a reload.
        AudioSlicer.instance.lifeCount = 3;
        PlayerPrefs.SetString("lastDate", DateTime.Now.AddMinutes(-11).ToBinary().ToString());
        GameController.instance.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal(5, Lives());
    }

    [Fact]
    public void AHintCostsFivePointsAndShowsEachPartsNumberForThreeSeconds()
    {
        EnterStage(0, 0);
        Run("tap Canvas/Gameplay/Hint");
        // The starting 5 points pay for exactly one hint.
        Assert.Equal("0", TextAt("Canvas/Score"));
        Assert.Equal(new[] { "1", "2", "3" }, AudioSlicer.instance.placingParts.Select(part => part.hint.text));
        Assert.All(AudioSlicer.instance.placingParts, part => Assert.True(part.hint.gameObject.activeSelf));

        Run("tap Canvas/Gameplay/Hint");
        Assert.Equal("0", TextAt("Canvas/Score"));
        Assert.False(Shown("Canvas/Watch Video"));
        Run("wait 3");
        Assert.All(AudioSlicer.instance.placingParts, part => Assert.False(part.hint.gameObject.activeSelf));
    }

    [Fact]
    public void TooFewPointsOfferAVideoThatStopsTheTimerUntilAnswered()
    {
        PlayerPrefs.SetInt("score", 3);
        Example.Load();
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Run("tap Canvas/Gameplay/Hint");
        Assert.True(Shown("Canvas/Watch Video"));
        // The bar is sampled while the offer is open; an equal width 2 seconds later shows the
        // timer stopped.
        float bar = TimeBarWidth();
        Run("wait 2");
        Assert.Equal(bar, TimeBarWidth());

        // No adds no points, and the timer runs again, so one second later the bar is shorter.
        Run("tap Canvas/Watch Video/No", "wait 1");
        Assert.Equal("3", TextAt("Canvas/Score"));
        Assert.False(Shown("Canvas/Watch Video"));
        Assert.True(TimeBarWidth() < bar);

        // Yes adds 10 points, 3 to 13, and Time.timeScale is back at 1.
        Run("tap Canvas/Gameplay/Hint", "tap Canvas/Watch Video/Yes");
        Assert.Equal("13", TextAt("Canvas/Score"));
        Assert.False(Shown("Canvas/Watch Video"));
        Assert.Equal(1, Time.timeScale);

        // With the score forced to 0, the three drags end with the video offer showing and the Win
        // window still hidden.
        GameController.score = 0;
        Run("drag 0 0", "drag 1 1", "drag 2 2");
        Assert.True(Shown("Canvas/Watch Video"));
        Assert.False(Shown("Canvas/Gameplay/Win"));
    }
}
