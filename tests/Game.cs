using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in runs one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes as the program does and drives them with its typed commands.
/// </summary>
static class Game
{
    public static void Start(int scene = 0)
    {
        Random.InitState(1);
        Scenes.Start(scene);
    }

    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Commands.Run(command, output);
        }
        return output.ToString();
    }

    public static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    public static Spawner_Main Spawner
    {
        get { return GameObject.Find("Spawner").GetComponent<Spawner_Main>(); }
    }

    public static Zombie_Main[] Zombies
    {
        get { return Object.FindObjectsOfType<Zombie_Main>(); }
    }
}
