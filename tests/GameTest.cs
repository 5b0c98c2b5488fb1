using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene from empty PlayerPrefs and reads what it prints.
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        GoogleAd.bannerView = null;
        Example.Load();
    }

    // All that was printed since the test began.
    protected string Output => output.ToString();

    // Runs the example's commands; returns what was printed meanwhile.
    protected string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Example.Command(line);
        }
        return output.ToString().Substring(start);
    }

    // From the level select.
    protected void EnterStage(int level, int stage)
    {
        Run("tap Canvas/Level Select/Levels Layout/" + level, "tap Canvas/Stage Select/Stages Layout/" + stage);
    }

    protected static float TimeBarWidth() => Find("Canvas/Gameplay/Time Bar").GetComponent<RectTransform>().sizeDelta.x;

    protected static GameObject Find(string path) => Example.Find(path);

    protected static string TextAt(string path) => Find(path).GetComponent<Text>().text;

    protected static int Lives() => Enumerable.Range(0, 5).Count(i => Find("Canvas/Lives/" + i).activeSelf);

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Output);
    }
}
