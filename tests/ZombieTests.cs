/*
 * Exercises single zombies through the Game helper. The tests cover kill rewards and levelling,
 * melee hits reduced by armour, player death, chained explosions, fleeing from spells, health bars
 * and counting each kill only once. Each test starts a new game, waits a second for the first
 * spawn, and then moves chosen zombies with Game.Place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests
{
    [Fact]
    public void AKillGivesExperienceMoneyManaAndAnXpBallAndLevelsRaiseThePlayer()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main zombie = Game.Place(Game.Park().First(z => z.G_iZombieType() == 0), 5f, 0f, false);

        Game.Run(Game.CastRight, "wait 0.6", Game.CastRight, "wait 0.6");
        Assert.False(zombie);
        Assert.Equal(1, Game.Spawner.ZombieLogicClass.g_KilledZombies);
        int money = Game.Main.g_iMoney;
        float exp = Game.Main.g_fExp;
        // A kill pays 1 or 2 money. Experience lies between the money paid and twice that amount.
        Assert.InRange(money, 1, 2);
        Assert.InRange(exp, money, 2 * money);
        // Mana is expected to equal 250 - 20 + 2 after the two casts.
        Assert.Equal(250 - 20 + 2, Game.Main.g_iMana);

        Xp_Ball ball = Object.FindObjectsOfType<Xp_Ball>().Single();
        // Holding D for 60 collects the xp ball, which adds 1 to 2 more experience.
        Game.Run("key D 60");
        Assert.False(ball);
        Assert.InRange(Game.Main.g_fExp, exp + 1, exp + 2);

        // Experience is set to 9 and health halved, so the next kill should reach level 1. The
        // level-up raises max health to 110, refills health from 50 to 110, sets max mana to 275
        // and grants one skill point.
        Game.Main.g_fExp = 9f;
        Game.Main.DeductHealth(50);
        Game.Place(Game.Zombies.First(z => z.G_iZombieType() == 0), 10f, 0f, false);
        Game.Run(Game.CastRight, "wait 0.6", Game.CastRight, "wait 0.6");
        Assert.Equal(1, Game.Main.g_iLvl);
        Assert.Equal(110, Game.Main.G_iMaxHealth);
        Assert.Equal(110, Game.Main.g_iHealth);
        Assert.Equal(275, Game.Main.G_iMaxMana);
        Assert.InRange(Game.Main.m_fExpToLvl, 13f, 22f);
        Assert.Equal(1, Game.Skills.g_iSkillpoints);
    }

    [Fact]
    public void ZombiesWalkUpHitThroughArmourAndKillThePlayer()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main zombie = Game.Place(Game.Park().First(z => z.G_iZombieType() == 0), 6f, 0f, true);
        Transform player = Game.Player.transform;

        // The loop polls in 0.02-second steps until the first hit, with a cap of 250 steps. The
        // zombie must then stand 1 to 1.75 units from the player.
        for (int i = 0; i < 250 && Game.Main.g_iHealth == 100; i++)
        {
            Game.Run("wait 0.02");
        }
        Assert.Equal(90, Game.Main.g_iHealth);
        Assert.InRange(Vector3.Distance(zombie.transform.position, player.position), 1f, 1.75f);
        // Each hit takes 10. No second hit lands within 0.9 s, but one has landed by 1.3 s.
        Game.Run("wait 0.9");
        Assert.Equal(90, Game.Main.g_iHealth);
        Game.Run("wait 0.4");
        Assert.Equal(80, Game.Main.g_iHealth);

        // With the first equipment piece at 50 percent, the next hit takes 5, so health goes from
        // 80 to 75.
        Game.Main.Equipment[0].m_fEqPercent = 50f;
        Game.Main.CalculateArmor();
        Game.Run("wait 1.25");
        Assert.Equal(75, Game.Main.g_iHealth);

        // At 5 health, the next hit kills the player. Death swaps the body material to "Dead",
        // shows the main menu and sets timeScale to 0.
        Game.Main.g_iHealth = 5;
        Game.Run("wait 1.25");
        Assert.True(Game.Main.g_bDead);
        Assert.Equal("Dead", Game.Player.transform.FindChild("Body").GetComponent<MeshRenderer>().materials[0].name);
        Assert.True(Game.Shown("Main_Menu"));
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = player.position;
        // While timeScale is 0, pressing Resume and holding W leaves the player where it stood.
        Game.Run("press Resume", "key W 20");
        Assert.Equal(at, player.position);
    }

    [Fact]
    public void AnExplodingZombieBlowsUpAtThePlayerAndSetsOffOthersInItsRadius()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main[] zombies = Game.Park();
        Zombie_Main[] exploding = zombies.Where(z => z.G_iZombieType() == 1).Take(2).ToArray();
        Zombie_Main standard = Game.Place(zombies.First(z => z.G_iZombieType() == 0), 4f, 2f, false);
        // The second exploding zombie sits 1 unit from the first, and the standard zombie sits 2
        // units to the side.
        Game.Place(exploding[0], 4f, 0f, true);
        Game.Place(exploding[1], 5f, 0f, false);

        for (int i = 0; i < 150 && exploding[0]; i++)
        {
            Game.Run("wait 0.02");
        }
        // The first blast takes both exploding zombies and 10 player health, and pushes the player
        // toward negative x. It leaves the standard zombie at 92.
        Assert.False(exploding[0]);
        Assert.False(exploding[1]);
        Assert.Equal(90, Game.Main.g_iHealth);
        Assert.True(Game.Player.GetComponent<Rigidbody>().velocity.x < -1f);
        Assert.Equal(92, standard.g_iHealth);
        // Each blast leaves one DestroyGo object, and both are gone within 1.1 seconds.
        Assert.Equal(2, Object.FindObjectsOfType<DestroyGo>().Length);
        Assert.Equal(2, Game.Spawner.ZombieLogicClass.g_KilledZombies);

        Game.Run("wait 1.1");
        Assert.Empty(Object.FindObjectsOfType<DestroyGo>());
    }

    [Fact]
    public void AZombieThatEscapesSpellsRunsToTheFarthestEscapePoint()
    {
        Game.Start();
        Game.Run("wait 1");
        Enemy_Movement zombie = Game.Place(Game.Park().First(z => z.GetComponent<Enemy_Movement>().bSpeelEscape), 10f, 3f, true).GetComponent<Enemy_Movement>();

        Game.Run(Game.CastRight);
        while (!zombie.bSpellInRange)
        {
            Game.Run("wait 0.02");
        }
        Vector3 at = zombie.transform.position;
        Vector3 spell = Object.FindObjectsOfType<Bullet_Main>().Single().transform.position;
        // The four escape points are fixed offsets from the spell's position. The zombie must head
        // for the one farthest from it.
        Vector3[] points = { spell + new Vector3(20f, 0f, -5f), spell + new Vector3(-5f, 0f, 20f), spell + new Vector3(-5f, 0f, -20f), spell + new Vector3(20f, 0f, 5f) };
        Vector3 farthest = points.OrderBy(p => -Vector3.Distance(at, p)).First();
        Game.Run("wait 0.02");
        Vector3 step = zombie.transform.position - at;
        Vector3 way = farthest - at;
        way.y = 0f;
        // Over one 0.02-second step, the zombie moves 2 units per second along the flat direction
        // to that point. The allowed error is 0.005.
        Assert.True(Vector3.Distance(step, way.normalized * 2f * 0.02f) < 0.005f);
    }

    [Fact]
    public void AHealthBarFollowsItsZombieShrinksWithItAndGoesWithIt()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main zombie = Game.Place(Game.Park().First(z => z.G_iZombieType() == 0), 5f, 0f, false);
        Enemy_Dynamic_Health_Bar bar = Object.FindObjectsOfType<Enemy_Dynamic_Health_Bar>().Single(b => b.m_mainTransform == zombie.transform);

        Game.Run(Game.CastRight, "wait 0.5");
        // The bar stays 2 units above its zombie. One cast halves its Health child's x scale.
        Assert.Equal(zombie.transform.position + Vector3.up * 2f, bar.transform.position);
        Assert.Equal(0.5f, bar.transform.FindChild("Health").localScale.x, 3);

        Game.Place(zombie, 8f, -3f, false);
        Game.Run("wait 0.02");
        Assert.Equal(zombie.transform.position + Vector3.up * 2f, bar.transform.position);

        // Removing the zombie's health destroys its bar within 0.04 s. This drops the HealthBars
        // children from 23 to 22.
        zombie.DeductHeal(50);
        Game.Run("wait 0.04");
        Assert.False(bar);
        Assert.Equal(22, Game.Spawner.transform.FindChild("HealthBars").childCount);
    }

    [Fact]
    public void AKillCountsOnceAndABlastHurtsAnImmuneZombieInFull()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main[] zombies = Game.Park();
        Zombie_Main immune = Game.Place(zombies.First(z => z.immunity == Zombie_Main.Immunity.Fire), 3f, 2f, false);
        Zombie_Main exploding = Game.Place(zombies.First(z => z.G_iZombieType() == 1), 0f, 0f, false);

        Game.Run("wait 0.5");
        // Half a second after placement, the exploding zombie at the origin is gone. The zombie
        // with fire immunity, 3 and 2 units off, is left at 96.
        Assert.False(exploding);
        Assert.Equal(96, immune.g_iHealth);
        Assert.Equal(1, Game.Spawner.ZombieLogicClass.g_KilledZombies);
        Assert.Equal(90, Game.Main.g_iHealth);

        // Two DeductDead calls and an overkill DeductHeal add only one kill, so the kill count is
        // 2. Zombies to kill drops from 23 to 21.
        immune.DeductDead();
        immune.DeductDead();
        immune.DeductHeal(200);
        Game.Run("wait 0.1");
        Assert.Equal(2, Game.Spawner.ZombieLogicClass.g_KilledZombies);
        Assert.Equal(21, Game.Spawner.ZombieLogicClass.m_iZombiesToKill);
    }
}
