using System;
using UnityEngine;

/// <summary>
/// Does the host's part: loads scene 0 (the game) or the one named, then runs the commands read
/// from standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int scene = 0;
        if (args.Length > 1 || args.Length == 1 && !int.TryParse(args[0], out scene) || scene < 0 || scene > 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example [-- 0|1]   (0 the game, 1 the network prototype)");
            return 1;
        }
        Scenes.Start(scene);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line, Console.Out);
        }
        return 0;
    }
}
