using System;

/// <summary>The start: builds the game and reads commands, one a line, until the input ends.</summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.WriteLine);
        string line;
        while (!host.Stopped && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            host.Run(line);
        }
        if (!host.Stopped) host.Run("quit");
    }
}
