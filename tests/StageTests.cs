/*
 * Plays puzzle stages through the example's commands: dealing a stage, playing slices, dropping
 * parts on places, checking the order, and the score, stars and saved progress a win brings. "drag
 * a b" moves part a onto place b, or to the point x,y when b is written so. Most tests tap Play
 * and then a level and a stage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// The row of places parts drop into; AudioSlicer.ans holds, per place, the part in it or -1.
    /// </summary>
    static Transform Places => Find("Canvas/Gameplay/Parts").transform;
    static Transform Part(int slice) => AudioSlicer.instance.placingParts[slice].transform;

    // From the level select: solves the stage, takes the win window's OK and goes back.
    void Win(int level, int stage)
    {
        EnterStage(level, stage);
        // Dropping part i on place i is the right order, as the win in the order test shows.
        for (int i = 0; i < AudioSlicer.instance.sliceCount; i++)
        {
            Run("drag " + i + " " + i);
        }
        Run("wait 6", "tap Canvas/Gameplay/Win/OK", "tap Canvas/Stage Select/Back");
    }

    [Fact]
    public void AStageDealsTiltedPartsAndEmptyPlacesInARowWithAFullTimer()
    {
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Assert.Equal(3, Find("Canvas/Gameplay/Slices").transform.childCount);
        Assert.All(AudioSlicer.instance.placingParts, part => Assert.NotEqual(0, part.transform.rotation.eulerAngles.z));
        Assert.Equal(3, Places.childCount);
        Assert.Equal(3, Enumerable.Range(0, 3).Select(i => Places.GetChild(i).position.x).Distinct().Count());
        Assert.Single(Enumerable.Range(0, 3).Select(i => Places.GetChild(i).position.y).Distinct());
        Assert.Equal(new[] { -1, -1, -1 }, AudioSlicer.ans);
        Assert.Equal(400, TimeBarWidth(), 0);
        Assert.False(Find("Canvas/Gameplay/Win").activeSelf);
        Assert.False(Find("Canvas/Gameplay/Failed").activeSelf);
    }

    [Fact]
    public void PlayAllPlaysTheSongAndAPartPlaysOnlyItsSliceWithItsEffectLit()
    {
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Assert.Contains("play Song 1-1 from sample 0", Run("tap Canvas/Gameplay/Play All"));

        Transform part = Find("Canvas/Gameplay/Slices/1").transform;
        Assert.Contains("play Song 1-1 from sample 44100", Run("tap Canvas/Gameplay/Slices/1/Play"));
        Assert.True(part.Find("Effect").gameObject.activeSelf);
        string played = Run("wait 1.5");
        int stop = int.Parse(played.Split("at sample ")[1].Split('\n')[0]);
        // Slice 1 starts at sample 44100, so its end at 88200 is where the stop is expected, up to
        // 1470 samples later.
        Assert.InRange(stop, 88200, 88200 + 1470);
        Assert.False(part.Find("Effect").gameObject.activeSelf);
    }

    [Fact]
    public void APartDropsStraightIntoAnEmptyPlaceOnlyAndFreesItWhenLifted()
    {
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        Run("drag 0 1");
        Assert.Equal(Places.GetChild(1).position, Part(0).position);
        Assert.Equal(0, Part(0).rotation.eulerAngles.z);
        Assert.Equal(new[] { -1, 0, -1 }, AudioSlicer.ans);

        Run("drag 0 2");
        Assert.Equal(new[] { -1, -1, 0 }, AudioSlicer.ans);

        // Place 2 holds part 0, so part 1 lands on that spot but keeps its tilt and is not
        // recorded in ans.
        Run("drag 1 2");
        Assert.Equal(new[] { -1, -1, 0 }, AudioSlicer.ans);
        Assert.Equal(Places.GetChild(2).position, Part(1).position);
        Assert.NotEqual(0, Part(1).rotation.eulerAngles.z);

        Run("drag 1 500,400");
        Assert.Equal(new Vector3(500, 400), Part(1).position);
        Assert.InRange(Part(1).rotation.eulerAngles.z, -30, 30);
    }

    [Fact]
    public void ASpriteDragsWithTheCameraAndGoesBackToItsStart()
    {
        var sprite = new GameObject("Sprite", typeof(SpriteRenderer), typeof(DragObj));
        sprite.transform.position = new Vector3(100, 100);
        sprite.GetComponent<DragObj>().backToStartPos = true;
        Run("wait 0");

        Input.mousePosition = new Vector3(110, 100);
        sprite.SendMessage("OnMouseDown");
        Assert.Equal("Last", sprite.GetComponent<SpriteRenderer>().sortingLayerName);
        Input.mousePosition = new Vector3(310, 200);
        sprite.SendMessage("OnMouseDrag");
        Assert.Equal(new Vector3(300, 200), sprite.transform.position);
        sprite.SendMessage("OnMouseUp");
        Assert.Equal(new Vector3(100, 100), sprite.transform.position);
        Assert.False(sprite.GetComponent<DragObj>().dragging);
    }

    [Fact]
    public void AWrongOrderCostsAPointAndMarksThePlacesThenTheRightOrderWinsTwoStars()
    {
        Run("tap Canvas/Menu/Play");
        EnterStage(0, 0);
        // Places 0, 1 and 2 get slices 1, 2 and 0; the check plays the places in order, so slice
        // 2, from 88200, is heard before slice 0, from 0.
        Run("drag 1 0", "drag 2 1");
        string check = Run("drag 0 2", "wait 3.5");
        Assert.Contains("play Song 1-1 from sample 44100", check);
        Assert.True(check.IndexOf("from sample 88200") < check.IndexOf("from sample 0"));
        Assert.Equal("4", TextAt("Canvas/Score"));
        Assert.All(AudioSlicer.instance.signs, sign => Assert.Equal("Wrong", sign.sprite.name));
        Assert.False(Find("Canvas/Gameplay/Win").activeSelf);
        float bar = TimeBarWidth();
        Run("wait 1");
        Assert.True(TimeBarWidth() < bar);

        // Parts 1 and 2 are first lifted into open space, since a taken place refuses a drop; that
        // frees places 0 and 1 for the right order.
        Run("drag 1 600,400", "drag 2 700,400", "drag 0 0", "drag 1 1");
        string win = Run("drag 2 2", "wait 4.5");
        Assert.Equal("7", TextAt("Canvas/Score"));
        Assert.All(AudioSlicer.instance.signs, sign => Assert.Equal("Right", sign.sprite.name));
        Assert.True(Find("Canvas/Gameplay/Win").activeSelf);
        Assert.Equal(2, AudioSlicer.instance.stars.Count(star => star.activeSelf));
        Assert.Contains("Interstitial ad shown", win);

        Run("tap Canvas/Gameplay/Win/OK");
        Assert.Equal("2", TextAt("Canvas/Stage Select/Stages Layout/1/Text"));
        Example.Load();
        Run("tap Canvas/Menu/Play", "tap Canvas/Level Select/Levels Layout/0");
        Assert.Equal("2", TextAt("Canvas/Stage Select/Stages Layout/1/Text"));
    }

    [Fact]
    public void WinningAnEarlierLevelAgainKeepsTheNewestLevelsProgress()
    {
        // Saved progress is preset so that after the reload stage 2 of level 0 can be entered at
        // once.
        PlayerPrefs.SetInt("lastStage", 2);
        Example.Load();
        Run("tap Canvas/Menu/Play");
        Win(0, 2);
        Assert.Equal("Level 2", TextAt("Canvas/Level Select/Levels Layout/1/Text"));
        Win(1, 0);
        // Winning level 0's last stage again after level 1's first must not roll back level 1's
        // progress, checked after a reload on level 1's second stage button.
        Win(0, 2);
        Example.Load();
        Run("tap Canvas/Menu/Play", "tap Canvas/Level Select/Levels Layout/1");
        Assert.Equal("2", TextAt("Canvas/Stage Select/Stages Layout/1/Text"));
    }
}
