using System;

/// <summary>
/// The example host: starts the game as the engine would (menu, one frame, then the game scene)
/// and plays the user's part from typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine(Commands.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Console.WriteLine(Commands.Run(line));
        }
    }
}
