using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in runs one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes as the program does and drives them with its typed commands.
/// </summary>
static class Game
{
    /// <summary>
    /// A press here aims and casts toward +x of the level.
    /// </summary>
    public const string CastRight = "mouse 1500 540";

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

    public static Player_Main Main
    {
        get { return Player.GetComponent<Player_Main>(); }
    }

    public static Player_Skills Skills
    {
        get { return Player.GetComponent<Player_Skills>(); }
    }

    public static Spawner_Main Spawner
    {
        get { return GameObject.Find("Spawner").GetComponent<Spawner_Main>(); }
    }

    public static Zombie_Main[] Zombies
    {
        get { return Object.FindObjectsOfType<Zombie_Main>(); }
    }

    public static Text Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    public static bool Shown(string canvas)
    {
        return GameObject.Find(canvas).GetComponent<Canvas>().enabled;
    }

    /// <summary>
    /// A zombie's place on the ground, x and z from the player's start.
    /// </summary>
    public static Vector3 At(float x, float z)
    {
        return Scenes.g_Level + new Vector3(x, 1f, z);
    }

    /// <summary>
    /// Stops every zombie at the far side of the level, so that a test puts the ones it needs in
    /// place.
    /// </summary>
    public static Zombie_Main[] Park()
    {
        Zombie_Main[] zombies = Zombies;
        for (int i = 0; i < zombies.Length; i++)
        {
            Place(zombies[i], -40f + 3.5f * i, 40f, false);
        }
        return zombies;
    }

    public static Zombie_Main Place(Zombie_Main zombie, float x, float z, bool walk)
    {
        zombie.transform.position = At(x, z);
        zombie.GetComponent<NavMeshAgent>().enabled = walk;
        return zombie;
    }

    /// <summary>
    /// The spawner's own switch: every zombie dies in the next frame.
    /// </summary>
    public static void KillAll()
    {
        Spawner.killallZombies = true;
        Run("wait 0.02");
        Spawner.killallZombies = false;
    }

    /// <summary>
    /// Runs frames until done holds, for at most the seconds given.
    /// </summary>
    public static void WaitFor(System.Func<bool> done, float seconds = 5f)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.02f)
        {
            Run("wait 0.02");
        }
    }

    /// <summary>
    /// Whether show lists the Button among those a player can press.
    /// </summary>
    public static bool Pressable(string button)
    {
        foreach (string line in Run("show").Split('\n'))
        {
            if (line.StartsWith("buttons: "))
            {
                return System.Array.IndexOf(line.Substring(9).Trim().Split(", "), button) >= 0;
            }
        }
        return false;
    }
}
