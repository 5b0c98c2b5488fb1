using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void EachScoreChangeIsReportedAndTheBoardShowsTheBestSigningInFirstWhereNeeded()
    {
        // Only the report of 9 and a best of 9 are checked, so the later, lower 7 must not lower
        // the board's best.
        GameController.score = 9;
        GameController.score = 7;
        Assert.Contains("score 9 reported to LEADERBOARD_ID", Output);
        Assert.Contains("leaderboard LEADERBOARD_ID, best score 9", Run("tap Canvas/Menu/Leaderboard"));

        PlayGamesPlatform.Activate();
        GameController.score = 3;
        Assert.DoesNotContain("score 3 reported", Output);
        string shown = Run("tap Canvas/Menu/Leaderboard");
        // The >= 0 test is needed because a missing sign-in line gives -1, which would pass the
        // order check on its own.
        Assert.True(shown.IndexOf("signed in") >= 0 && shown.IndexOf("signed in") < shown.IndexOf("leaderboard LEADERBOARD_ID"));
    }

    [Fact]
    public void ABannerShowsInMainOnlyAndAClosedInterstitialIsDestroyedAndReloaded()
    {
        Assert.Contains("Banner ad loaded and shown at the Bottom", Output);
        // Renaming the level and sending OnLevelWasLoaded by hand stands in for leaving the Main
        // scene.
        Application.loadedLevelName = "Other";
        Find("Ads").SendMessage("OnLevelWasLoaded");
        Assert.EndsWith("Banner ad hidden\n", Output);
        GoogleAd.ShowBan();
        Assert.EndsWith("Banner ad shown at the Bottom\n", Output);

        // Reads only what follows the load printed at start, so that load cannot fill the regex's
        // last step.
        int start = Output.Length;
        GoogleAd.ShowInterstitial();
        Assert.Matches(new Regex("HandleInterstitialOpened.*HandleInterstitialClosed.*Interstitial ad destroyed.*Interstitial ad loaded", RegexOptions.Singleline), Output.Substring(start));
        Assert.True(GoogleAd.interstitial.IsLoaded());
    }

    [Fact]
    public void WaitForAdPingsThisMachineAndShowsTheLoadedAdOrEndsOnAFailedLoadRetriedAfter30Seconds()
    {
        GameController.instance.StartCoroutine(GoogleAd.WaitForAd());
        // Output is read before Run, so this joins all earlier text with what one second printed,
        // with no overlap.
        string waited = Output + Run("wait 1");
        Assert.Contains("Ping 127.0.0.1", waited);
        Assert.Contains("Interstitial ad shown", waited);
        Assert.Contains("showing ad", waited);

        InterstitialAd.offline = true;
        GoogleAd.refreshInterstitial();
        GameController.instance.StartCoroutine(GoogleAd.WaitForAd());
        string failed = Run("wait 6");
        // A ping that answers before the failed load comes lets one check through; no more follow.
        Assert.True(Regex.Matches(failed, "checking").Count <= 1);
        Assert.Equal(2, Regex.Matches(failed, "Interstitial ad failed to load").Count);
        // Online again, a 30-second retry after a failure in the first six seconds lands between
        // 30 and 36 seconds: none by 29 (6 + 23), one by 36 (29 + 7).
        InterstitialAd.offline = false;
        Assert.DoesNotContain("Interstitial ad loaded", Run("wait 23"));
        Assert.Contains("Interstitial ad loaded", Run("wait 7"));
    }

    [Fact]
    public void EachInstallRegistersItsOwnAccountHalfASecondAfterStartAndASecondCopyDoesNotStay()
    {
        Assert.DoesNotContain("GameSparks:", Output);
        string registered = Run("wait 0.5");
        string userName = PlayerPrefs.GetString("userName");
        Assert.Contains("GameSparks: registered display name beethoven, user name " + userName + ", a password", registered);

        var copy = new GameObject("GameSparks", typeof(GameSparksMangager));
        Assert.DoesNotContain("GameSparks:", Run("wait 1"));
        Assert.True(copy == null);
        Assert.Single(Engine.roots, root => root.gameObject.name == "GameSparks");

        // Wiping PlayerPrefs and reloading acts as a new install, which must register under
        // another user name.
        PlayerPrefs.DeleteAll();
        Example.Load();
        Assert.DoesNotContain("user name " + userName, Run("wait 0.5"));
    }

    [Fact]
    public void BackLeadsToTheStageSelectOtherAppOpensItsLinkAndQuitEndsTheGame()
    {
        Assert.Contains("Application.OpenURL market://details?id=com.example.otherapp", Run("tap Canvas/Menu/Other App"));
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Run("tap Canvas/Gameplay/Back");
        Assert.True(Find("Canvas/Stage Select").activeSelf);
        Assert.False(Find("Canvas/Gameplay").activeSelf);

        Run("tap Canvas/Stage Select/Back", "tap Canvas/Level Select/Back", "tap Canvas/Menu/Quit");
        Assert.True(Example.HasQuit);
    }

    [Fact]
    public void OnValidateNamesTheLevelsAndTheirStages()
    {
        GameController game = GameController.instance;
        game.gameObject.SendMessage("OnValidate");
        Assert.Equal(new[] { "Level 1", "Level 2" }, game.levels.Select(level => level.name));
        Assert.Equal(new[] { "Stage 1", "Stage 2", "Stage 3" }, game.levels[0].stages.Select(stage => stage.name));
        Assert.Equal(new[] { "Stage 1", "Stage 2" }, game.levels[1].stages.Select(stage => stage.name));
    }
}
