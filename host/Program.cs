using System;
using UnityEngine;

// Starts the game at MenuScene, or at the scene named on the command line, and runs the typed commands from
// standard input, one a line.
public static class Program
{
    public static void Main(string[] args)
    {
        Commands.Start(args.Length > 0 ? args[0] : "MenuScene");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            string output = Commands.Run(line);
            if (output != "")
            {
                Console.WriteLine(output);
            }
        }
    }
}
