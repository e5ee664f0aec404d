/*
 * Player tests drive input through Game.Run commands and through Input.SetKey and Input.SetTouches
 * with single Engine.Frame steps. They check movement, jumping, round start, the joystick,
 * casting, healing, skill selection, mana regeneration and hit rules, using the numbers the game
 * gives: 10 mana a cast, 250 mana at most and a 0.4 s cooldown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void KeysMoveTheJumpComesBackAndEStartsTheNextRound()
    {
        Game.Start();
        Game.Run("wait 0.5");
        Transform player = Game.Player.transform;
        string[] keys = { "W", "A", "S", "D", "UpArrow", "LeftArrow", "DownArrow", "RightArrow" };
        // The arrow keys are expected to move the same way as W, A, S and D; 25 frames of a held
        // key plus the wait should cover 2.5 units.
        Vector3[] ways = { Vector3.forward, Vector3.left, -Vector3.forward, Vector3.right, Vector3.forward, Vector3.left, -Vector3.forward, Vector3.right };
        for (int i = 0; i < keys.Length; i++)
        {
            Vector3 before = player.position;
            Game.Run("key " + keys[i] + " 25", "wait 0.1");
            Assert.True(Vector3.Distance(player.position, before + ways[i] * 2.5f) < 0.05f, keys[i]);
        }

        for (int jump = 0; jump < 2; jump++)
        {
            float top = 0f;
            Game.Run("key Space");
            for (int frame = 0; frame < 100; frame++)
            {
                Game.Run("wait 0.02");
                // Clamp serves as a running maximum: the lower bound is the highest y seen so far,
                // so top only rises. For example, 1.2 followed by 0.9 keeps 1.2.
                top = Mathf.Clamp(player.position.y, top, 100f);
            }
            Assert.True(top > 1.5f);
            // The jump runs twice to show it works again after landing back at height 0.5.
            Assert.Equal(0.5f, player.position.y, 3);
        }

        Game.KillAll();
        Game.Run("wait 1", "key E", "wait 0.5");
        Assert.Equal(2, Game.Spawner.ZombieLogicClass.g_iRound);
        // Round 2 brings 27 zombies, against the 23 of round 1 in the pause-menu test.
        Assert.Equal(27, Game.Zombies.Length);
    }

    [Fact]
    public void TheJoystickTakesTheFingerOnMoveAndDragsThePlayer()
    {
        Game.Start();
        Game.Run("wait 0.5");
        Transform player = Game.Player.transform;
        Vector3 before = player.position;

        Game.Run("touch 250 200 350 300 50");
        Assert.Equal(0, GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID);
        Assert.True(player.position.x - before.x > 2f && player.position.z - before.z > 2f);

        Game.Run("wait 0.1");
        Vector3 lifted = player.position;
        Game.Run("wait 0.5");
        // Once the finger lifts, the player stays where it was.
        Assert.Equal(lifted, player.position);

        // A second finger casts while the first holds the joystick, and goes on casting once the
        // first lifts.
        Touch stick = new Touch { fingerId = 0, position = new Vector2(250f, 200f), phase = TouchPhase.Began };
        Touch aim = new Touch { fingerId = 1, position = new Vector2(1500f, 540f), phase = TouchPhase.Began };
        // Engine.Frame runs one frame with the touches set just before it. The aim finger is Began
        // only in the first of the ten frames and Stationary afterwards.
        Input.SetTouches(stick);
        Engine.Frame();
        stick.phase = TouchPhase.Moved;
        stick.position = new Vector2(350f, 200f);
        before = player.position;
        for (int frame = 0; frame < 10; frame++)
        {
            Input.SetTouches(stick, aim);
            Engine.Frame();
            aim.phase = TouchPhase.Stationary;
        }
        Assert.True(player.position.x - before.x > 0.5f);
        // 250 down to 240 is one cast of 10; a second cast after the stick lifts leaves 230.
        Assert.Equal(240, Game.Main.g_iMana);

        stick.phase = TouchPhase.Ended;
        Input.SetTouches(stick, aim);
        Engine.Frame();
        Input.SetTouches(aim);
        Game.Run("wait 0.6");
        Input.SetTouches();
        Assert.Equal(230, Game.Main.g_iMana);
    }

    [Fact]
    public void APressOffTheUiAimsAndCastsASpellThatPiercesWithFallingDamage()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main[] zombies = Game.Park();
        for (int i = 0; i < 4; i++)
        {
            // The zombies stand on a line to the right at x = 5, 7, 9 and 11.
            Game.Place(zombies[i], 5f + 2f * i, 0f, false);
        }

        Game.Run(Game.CastRight, "wait 0.1");
        Assert.True(Vector3.Distance(Game.Skills.GetComponent<Player_Movement>().m_TmBody.forward, Vector3.right) < 0.01f);
        Assert.Equal(240, Game.Main.g_iMana);
        Text cooldown = GameObject.Find("Spells_Case").transform.FindChild("1").FindChild("Text").GetComponent<Text>();
        Assert.True(cooldown.enabled);
        Assert.Equal("0.4", cooldown.text);
        Assert.Single(Object.FindObjectsOfType<Bullet_Main>());

        Game.Run("wait 1");
        // Each pierced zombie loses less: 50, 40, then 32, each 0.8 of the one before, and the
        // fourth is not reached. The second cast repeats those losses, and the first zombie, now
        // destroyed, reads as false and counts as 0.
        Assert.Equal(new[] { 50, 60, 68, 100 }, zombies.Take(4).Select(z => z.g_iHealth));
        Assert.False(cooldown.enabled);

        Game.Run("touch 1500 540 1500 540 1", "wait 1");
        Assert.Equal(new[] { 0, 20, 36, 100 }, zombies.Take(4).Select(z => z ? z.g_iHealth : 0));

        // The mouse still casts after a click on the joystick's region.
        int mana = Game.Main.g_iMana;
        Game.Run("mouse 250 200", Game.CastRight);
        // A click on the joystick's region doesn't stop the next cast from costing its 10 mana.
        Assert.Equal(mana - 10, Game.Main.g_iMana);
    }

    [Fact]
    public void TheHealSpellHealsUpToTheMaximumForItsManaCost()
    {
        Game.Start();
        Game.Run("wait 0.5");
        Game.Skills.g_iSkillpoints = 2;
        // B opens the menu, the Skill4 unlock is pressed, B closes it, Alpha4 selects the skill,
        // and the 2.1 s wait covers the cooldown.
        Game.Run("key B", "press Skill4Upgrade", "key B", "key Alpha4", "wait 2.1");
        Game.Main.DeductHealth(30);

        Game.Run(Game.CastRight);
        // Health of 70 gains 20 and mana 250 loses 25. The second cast reaches only the 100 cap
        // yet still costs 25.
        Assert.Equal(90, Game.Main.g_iHealth);
        Assert.Equal(225, Game.Main.g_iMana);
        Assert.Empty(Object.FindObjectsOfType<Bullet_Main>());

        Game.Run("wait 2.1", Game.CastRight);
        Assert.Equal(100, Game.Main.g_iHealth);
        Assert.Equal(200, Game.Main.g_iMana);
    }

    [Fact]
    public void KeysBarButtonsAndSlotsSelectUnlockedSkillsAndMoveTheFrame()
    {
        Game.Start();
        Game.Run("wait 0.5");
        Game.Skills.Skills[1].m_iUpgradeLvl = 1;
        Game.Skills.Skills[2].m_iUpgradeLvl = 1;
        Transform bar = GameObject.Find("Spells_Case").transform;

        Game.Run("key Alpha2");
        Assert.Equal(1, Game.Skills.g_iActualSkill);
        Game.Run("press 3");
        // Alpha2 picks index 1 and the button named 3 picks index 2; the selected slot shows its
        // Selected image instead of its Case image.
        Assert.Equal(2, Game.Skills.g_iActualSkill);
        Assert.True(bar.FindChild("3").FindChild("Selected").GetComponent<Image>().enabled);
        Assert.False(bar.FindChild("3").FindChild("Case").GetComponent<Image>().enabled);
        Assert.False(bar.FindChild("2").FindChild("Selected").GetComponent<Image>().enabled);

        Game.Run("mouse 810 80");
        Assert.Equal(0, Game.Skills.g_iActualSkill);
        // Clicking the bar at (810, 80) selects skill 0 without casting.
        Assert.Empty(Object.FindObjectsOfType<Bullet_Main>());
        Game.Run("key Alpha4", "touch 1110 80 1110 80 1");
        // Neither the locked fourth skill's key nor the touch at (1110, 80) moves the selection
        // away from 0.
        Assert.Equal(0, Game.Skills.g_iActualSkill);
        Assert.True(bar.FindChild("1").FindChild("Selected").GetComponent<Image>().enabled);
    }

    [Fact]
    public void ManaComesBackByTenAfterTwoAndAHalfSecondsUpToTheMaximum()
    {
        Game.Start();
        Game.Run("wait 1", Game.CastRight, "wait 0.6", Game.CastRight);
        Assert.Equal(230, Game.Main.g_iMana);

        Game.Run("wait 2.4");
        // Mana returns 10 at a time: nothing 2.4 s after the last cast, 240 by 2.8 s, then 250,
        // which it doesn't pass.
        Assert.Equal(230, Game.Main.g_iMana);
        Game.Run("wait 0.4");
        Assert.Equal(240, Game.Main.g_iMana);
        Game.Run("wait 3");
        Assert.Equal(250, Game.Main.g_iMana);
        Game.Run("wait 3");
        Assert.Equal(250, Game.Main.g_iMana);
    }

    [Fact]
    public void NothingIsCastWithoutManaBeforeTheCooldownOrOnTheUi()
    {
        Game.Start();
        Game.Run("wait 1", Game.CastRight, "wait 0.2", Game.CastRight);
        // The second cast comes 0.2 s after the first, inside the 0.4 s cooldown, so only one
        // bullet exists.
        Assert.Single(Object.FindObjectsOfType<Bullet_Main>());

        Game.Run("wait 0.5", "mouse 250 200", "mouse 1010 80", "touch 1800 80 1800 80 1");
        // A click on the joystick's region, a click on the bar and a touch at (1800, 80) cast
        // nothing.
        Assert.Single(Object.FindObjectsOfType<Bullet_Main>());

        Game.Main.g_iMana = 9;
        Game.Run("touch 1500 540 1500 540 1");
        Assert.Single(Object.FindObjectsOfType<Bullet_Main>());
        // 9 mana is below the cost of 10, so no cast happens and the mana is unchanged.
        Assert.Equal(9, Game.Main.g_iMana);
    }

    [Fact]
    public void ASpellHitsAZombieOnceAndAnImmuneOneForAFifth()
    {
        Game.Start();
        Game.Run("wait 1");
        Zombie_Main[] zombies = Game.Park();
        Zombie_Main immune = zombies.First(z => z.immunity == Zombie_Main.Immunity.Fire);
        Zombie_Main other = zombies.First(z => z.immunity == Zombie_Main.Immunity.None);
        Game.Place(other, 5f, 0f, false);

        Game.Run(Game.CastRight, "wait 0.5");
        Assert.Equal(50, other.g_iHealth);
        Game.Place(other, 12f, 0f, false);
        Game.Place(immune, 16f, 0f, false);
        Game.Run("wait 1");
        // Moved ahead into the spell's path again, the first zombie isn't hit a second time.
        Assert.Equal(50, other.g_iHealth);
        Assert.Equal(60, immune.g_iHealth);

        Game.Skills.Skills[1].m_iUpgradeLvl = 1;
        Game.Place(immune, 5f, 0f, false);
        Game.Run("key Alpha2", Game.CastRight, "wait 0.5");
        // Fire deals 60 at level 1, and the fire-immune zombie takes a fifth of it: 60 / 5 = 12,
        // so 60 falls to 48.
        Assert.Equal(48, immune.g_iHealth);
    }
}
