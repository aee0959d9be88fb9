using System;
using UnityEngine;

// Starts the game at MenuScene and runs the typed commands from standard input, one a line.
public static class Program
{
    public static void Main()
    {
        Commands.Start();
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
