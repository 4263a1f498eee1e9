/*
 * Plays the game through the host's typed commands, as a player would, at the points where the
 * host's scenes put their buttons and blocks. Every test boots a fresh game; the engine is one
 * per process, so tests run one at a time.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public const string PlayButton = "click 640 420", Tutorial = "click 640 340", Back = "click 640 120";
    public const string OnePlayer = "click 440 360", TwoPlayers = "click 840 360";
    public const string Dismiss = "click 640 360", Start = "click 1130 65", BackToCode = "click 130 680";
    // Toolbar blocks, pressed left of the "if" block's dropdown; placed rows are 50 high from the top.
    public const float ArrowY = 550, MagicY = 480, IfX = 1050, IfY = 340;

    private readonly Host host = new Host();

    public string Output { get; private set; }

    public Play()
    {
        Output = host.Boot();
    }

    public string Do(params string[] commands)
    {
        Output = string.Concat(commands.Select(host.Execute));
        Assert.DoesNotContain("Exception", Output);
        return Output;
    }

    public string Show()
    {
        return Do("show");
    }

    /// <summary>
    /// From the main menu to the coding screen at a level, with the tutorial message dismissed.
    /// </summary>
    public Play ToCodeScreen(int level = 1, bool twoPlayers = false)
    {
        Do("level " + level, PlayButton, twoPlayers ? TwoPlayers : OnePlayer);
        if (!twoPlayers)
            Do(Dismiss);
        return this;
    }

    public string Drag(float fromX, float fromY, float toX, float toY)
    {
        return Do(AtPoint("press", fromX, fromY), AtPoint("move", toX, toY), "release");
    }

    /// <summary>
    /// The screen centre of placed row n, counted from 0 at the top.
    /// </summary>
    public static float Row(int n)
    {
        return 695 - 50 * n;
    }

    public static string AtPoint(string command, float x, float y)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", command, x, y);
    }

    public static GameManager Game
    {
        get { return GameManager.instance; }
    }

    public static T[] All<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>();
    }
}
