using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, runs its frames and takes the player's commands, one a line, from
/// standard input. The saved game is kept in the folder named by the first argument ("save").
/// </summary>
public static class Player
{
    public const double Frame = 1.0 / 60;
    /// <summary>Whether wait keeps pace with the clock; tests step frames without sleeping.</summary>
    public static bool realTime = true;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "save");
        Console.WriteLine("commands: tap N, wait S, press NAME, back, show [NAME]");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start(string folder)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        PlayerPrefs.folder = folder;
        Scene.Build();
        Host.Step(Frame);
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                for (int n = int.Parse(arg); n > 0; n--) Tap();
                break;
            case "wait":
                Wait(double.Parse(arg));
                break;
            case "press":
                Press(arg);
                break;
            case "back":
                Input.keyDown = KeyCode.Escape;
                Host.Step(Frame);
                break;
            case "show":
                Show(arg);
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>A tap goes to the open mini-game window, else to the main screen.</summary>
    static void Tap()
    {
        var games = UnityEngine.Object.FindObjectsOfType<MiniGame>();
        if (games.Length > 0) games[0].CheckFinger();
        else UnityEngine.Object.FindObjectsOfType<TouchGold>()[0].CheckFinger();
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Host.Step(Frame);
    }

    static void Wait(double seconds)
    {
        var start = DateTime.UtcNow;
        for (int k = 1; k <= Math.Round(seconds / Frame); k++)
        {
            Host.Step(Frame);
            var ahead = start.AddSeconds(k * Frame) - DateTime.UtcNow;
            if (realTime && ahead > TimeSpan.Zero) Thread.Sleep(ahead);
        }
    }

    static void Press(string name)
    {
        var go = GameObject.Find(name);
        var button = go == null ? null : go.GetComponent<Button>();
        if (button == null) Console.WriteLine(name + ": no such button on the screen");
        else if (!button.interactable) Console.WriteLine(name + ": not interactable");
        else
        {
            button.onClick.Invoke();
            Host.Step(Frame);
        }
    }

    /// <summary>Prints each active text, image's sprite (in brackets) and button, one object a line.</summary>
    static void Show(string under)
    {
        foreach (var go in Host.Active())
        {
            var path = Host.PathOf(go);
            if (under != "" && path != under && !path.StartsWith(under + "/")) continue;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var button = go.GetComponent<Button>();
            var line = (text != null ? " " + text.text : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "")
                + (button != null ? (button.interactable ? " <button>" : " <button, locked>") : "");
            if (line != "") Console.WriteLine(path + ":" + line);
        }
    }
}
