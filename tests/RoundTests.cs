/*
 * Drives the game through the shared Game helper to check the round cycle. Clearing a round pauses
 * the spawner, and a 15-second "Next round" countdown then leads into a larger round. The
 * Next_Round_Button skips that countdown. A round with a large spawn count is split into waves
 * with a 3-second countdown between them. Zombie counts for the first twelve rounds are pinned.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void TheLastKillStartsTheCountdownAndTheNextRoundComesWithMoreZombies()
    {
        Game.Start();
        Game.Run("wait 1");
        // Every zombie is moved in turn to 8 units out and takes two right casts. The pause flag
        // must stay false after each kill except the final one.
        foreach (Zombie_Main zombie in Game.Park())
        {
            Game.Place(zombie, 8f, 0f, false);
            // Mana is reset before each kill so that all 23 kills start from the same mana.
            Game.Main.g_iMana = 250;
            Game.Run(Game.CastRight, "wait 0.5", Game.CastRight, "wait 0.5");
            Assert.False(Game.Spawner.g_bPause);
        }
        // All 23 zombies of round one are counted as killed.
        Assert.Equal(23, Game.Spawner.ZombieLogicClass.g_KilledZombies);
        Game.WaitFor(() => Game.Text("Wave_Timer_Text").enabled);
        Assert.Equal("Next round: 15", Game.Text("Wave_Timer_Text").text);
        Assert.True(Game.Spawner.g_bPause);
        Assert.True(Game.Pressable("Next_Round_Button") && Game.Pressable("Shop_Button"));
        // The countdown text steps down by one each second, from 14 to 1.
        for (int second = 14; second >= 1; second--)
        {
            Game.Run("wait 1");
            Assert.Equal("Next round: " + second, Game.Text("Wave_Timer_Text").text);
        }
        // One more second ends the countdown and starts round 2 with 27 zombies.
        Game.Run("wait 1");
        Assert.False(Game.Text("Wave_Timer_Text").enabled);
        Assert.False(Game.Pressable("Next_Round_Button"));
        Assert.Equal(2, Game.Spawner.ZombieLogicClass.g_iRound);
        Assert.Equal(27, Game.Zombies.Length);

        Game.KillAll();
        // Pressing Next_Round_Button a second after the kills starts round 3 at once.
        Game.Run("wait 1", "press Next_Round_Button", "wait 0.5");
        Assert.Equal(3, Game.Spawner.ZombieLogicClass.g_iRound);
        Assert.Equal(32, Game.Zombies.Length);
        Assert.Contains("Round_Text: Round: 3", Game.Run("show"));
    }

    [Fact]
    public void ABigRoundComesInWavesWithACountdownBetween()
    {
        Game.Start();
        // With 151 to spawn, each wave holds 87 zombies, and the round shows two waves.
        Game.Spawner.m_iToSpawn = 151;
        Game.Run("wait 1");
        Assert.Equal(87, Game.Zombies.Length);
        Assert.Contains("Wave_Text: Wave: 1/2", Game.Run("show"));

        Game.KillAll();
        Game.WaitFor(() => Game.Text("Wave_Timer_Text").enabled);
        Assert.Equal("Next wave: 3", Game.Text("Wave_Timer_Text").text);
        Game.Run("wait 3");
        Assert.Equal(87, Game.Zombies.Length);
        Assert.Contains("Wave_Text: Wave: 2/2", Game.Run("show"));

        Game.KillAll();
        Game.Run("wait 0.5");
        Assert.Equal("Next round: 15", Game.Text("Wave_Timer_Text").text);
        // Two waves of 87 give the 174 kills.
        Assert.Equal(174, Game.Spawner.ZombieLogicClass.g_KilledZombies);
    }

    [Fact]
    public void AFallenZombieDiesAndRoundsGrowMoreSlowlyAfterTheTenth()
    {
        Game.Start();
        Game.Run("wait 1");
        // A zombie placed 70 units out is destroyed within two seconds and counted as a kill.
        Zombie_Main fallen = Game.Place(Game.Zombies[0], 70f, 0f, true);
        Game.Run("wait 2");
        Assert.False(fallen);
        Assert.Equal(1, Game.Spawner.ZombieLogicClass.g_KilledZombies);

        int[] counts = new int[12];
        for (int round = 1; round <= 12; round++)
        {
            // The spawn count is read before each round is cleared. The increments are 4, 5, 5, 6,
            // 7, 8, 9, 11, 12 and 14, then only 11 after round ten.
            counts[round - 1] = Game.Spawner.ZombieLogicClass.m_iSpawnedZombies;
            Game.KillAll();
            Game.Run("wait 1", "press Next_Round_Button", "wait 0.5");
        }
        Assert.Equal(new[] { 23, 27, 32, 37, 43, 50, 58, 67, 78, 90, 104, 115 }, counts);
    }
}
