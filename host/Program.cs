using System;

/// <summary>
/// Starts the game and feeds it the player's commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var game = new Game();
        string line;

        while (!game.HasEnded && (line = Console.ReadLine()) != null)
        {
            // Piped commands are echoed so that the output reads as a transcript.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            game.Run(line);
        }
    }
}
