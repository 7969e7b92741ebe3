using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does and plays it with the start's commands.</summary>
static class Play
{
    // A start with a new PlayerPrefs file holding the given lines, and fixed dice.
    public static Scene Start(params string[] prefs)
    {
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllLines(PlayerPrefs.path, prefs);
        Random.InitState(7);
        return new Scene();
    }

    // Plays the first search through and taps the monster, which shows the ball.
    public static Scene Found(params string[] prefs)
    {
        Scene s = Start(prefs);
        Run(s, "wait 11", "look go", "tap go");
        return s;
    }

    public static void Run(Scene s, params string[] commands)
    {
        foreach (string command in commands) s.Run(command);
    }

    // Catches monsters until the gift shows.
    public static void UntilGift(Scene s)
    {
        for (int i = 0; i < 100 && !s.mg.gift.activeSelf; i++)
        {
            if (s.mg.go.activeSelf) Run(s, "look go", "tap go", "swipe 0 250 0.3", "wait 3.5");
            else s.Run("wait 1");
        }
        Run(s, "look gift", "tap gift");
    }
}
