using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host with fresh PlayerPrefs and keeps what it prints.
/// </summary>
public class Play : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly string prefs = Path.GetTempFileName();
    public Game Game;

    public Play()
    {
        PlayerPrefs.FilePath = prefs;
        Console.SetOut(output);
        Game = new Game();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
            Game.Run(command);
        return output.ToString();
    }

    /// <summary>Starts the program again on the same PlayerPrefs file.</summary>
    public void Restart()
    {
        PlayerPrefs.FilePath = prefs;
        Game = new Game();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
