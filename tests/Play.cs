using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's scene is one per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player on an empty save folder of its own; frames are stepped without sleeping.</summary>
public abstract class Play : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
    protected TouchGold touchGold => One<TouchGold>();
    protected Level level => One<Level>();
    protected NewIconHandle nih => One<NewIconHandle>();
    protected CharHandle charHandle => One<CharHandle>();

    protected Play()
    {
        Player.realTime = false;
        Restart();
    }

    public void Dispose()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    protected void Restart() => Player.Start(folder);

    protected static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Player.Run(line);
    }

    /// <summary>What the commands print.</summary>
    protected static string Printed(params string[] lines)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(lines); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    /// <summary>One frame, in which the scripts' Update sees what a test has set.</summary>
    protected static void Frame() => Host.Step(Player.Frame);

    protected static bool Shown(string path) => GameObject.Find(path) != null;
    protected static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    protected static Button Button(string path) => GameObject.Find(path).GetComponent<Button>();

    /// <summary>
    /// Runs the election of that district from its menu button: the lead-in, then taps for the
    /// 10 s round (none to lose), then the result.
    /// </summary>
    protected static void Elect(int district, int taps)
    {
        Frame();
        Run("press VoteMenu_" + district + "/myButton", "press VoteWindowHandle/VoteWindow/okButton", "wait 4");
        Run(taps > 0 ? "tap " + taps : "wait 10", "wait 1.5");
    }
}
