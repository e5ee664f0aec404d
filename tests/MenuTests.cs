/*
 * Acceptance tests for the game's menus, shops, potions, pause menu, language and FPS text, run
 * through Game.Run script commands such as wait, key, press, pref and show. Each test calls
 * Game.Start first. It then checks outcomes through Game.Shown, Game.Pressable, Game.Text,
 * Time.timeScale and the fields of Game.Skills and Game.Main. The numbers asserted are the game's
 * prices, damage and regeneration values, traced step by step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheUpgradeMenuStopsTheGameUnlocksAndRaisesSkillsAndPreviewsThem()
    {
        Game.Start();
        Game.Run("wait 0.5");
        // Three points are set directly so the menu has something to spend; unlocking Fire later
        // leaves 1, so the unlock costs 2.
        Game.Skills.g_iSkillpoints = 3;
        Game.Run("key B");
        Assert.True(Game.Shown("Upgrade_Canvas"));
        Assert.Equal(0f, Time.timeScale);
        // Before the unlock, the preview runs from level 0's damage of 0 to the 60 that level 1
        // gives.
        Assert.Equal("0 -> 60", Game.Text("Main_Value_Count_Text2").text);

        Game.Run("press Skill2Upgrade");
        SkillsClass fire = Game.Skills.Skills[1];
        Assert.Equal(1, fire.m_iUpgradeLvl);
        Assert.Equal(60, fire.m_iDamage);
        Assert.Equal(3, fire.m_iUpgradeCost);
        Assert.Equal(1, Game.Skills.g_iSkillpoints);
        // After the unlock the next cost is 3 against 1 point left, so the button turns gray and
        // can't be pressed, while the preview shows the next step of +5.
        Assert.Equal("60 -> 65", Game.Text("Main_Value_Count_Text2").text);
        Assert.Equal(Color.gray, GameObject.Find("Skill2Upgrade").GetComponent<Image>().color);
        Assert.False(Game.Pressable("Skill2Upgrade"));

        Game.Run("press Skill1Upgrade");
        SkillsClass electric = Game.Skills.Skills[0];
        // Electric is Skills[0] and Fire is Skills[1]; the previews show the next Electric level
        // as +10 damage and 0.1 s less delay.
        Assert.Equal(60, electric.m_iDamage);
        Assert.Equal(0.4f, electric.m_fDelay, 3);
        Assert.Equal(2, electric.m_iUpgradeCost);
        Assert.Equal(2, electric.m_iUpgradeMultiplierCost);
        Assert.Equal("60 -> 70", Game.Text("Main_Value_Count_Text1").text);
        Assert.Equal("0.4 -> 0.3", Game.Text("Delay_Count_Text1").text);

        // The same button that names the canvas closes it, and the time scale returns from 0 to 1.
        Game.Run("press Upgrade_Button");
        Assert.False(Game.Shown("Upgrade_Canvas"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheShopSellsArmourAndPotionsDuringThePause()
    {
        Game.Start();
        Game.Run("wait 1");
        // The round has to be cleared before V opens the shop; the third test shows V doing
        // nothing during a round.
        Game.KillAll();
        Game.Run("wait 1");
        Game.Main.g_iMoney = 100;
        Game.Run("key V");
        Assert.True(Game.Shown("Shop_Canvas"));
        Assert.Equal(0f, Time.timeScale);

        // Three purchases take the money from 100 to 5, so 95 is spent. The next price of 140 is
        // above 5, so it shows red and the button is disabled.
        Game.Run("press Upgrade_Bots_Button", "press Upgrade_Bots_Button", "press Upgrade_Bots_Button");
        Assert.Equal(5, Game.Main.g_iMoney);
        Assert.Equal(6f, Game.Main.g_fEqPercent);
        Assert.Equal("140", Game.Text("Upgrade_Cost_Bots_Text").text);
        Assert.Equal("6% => 8%", Game.Text("Upgrade_Info_Bots_Text").text);
        Assert.Equal(Color.red, Game.Text("Upgrade_Cost_Bots_Text").color);
        Assert.False(Game.Pressable("Upgrade_Bots_Button"));
        Assert.Equal(Color.green, Game.Text("Mana_Potion_Regen_Cost_Count_Text").color);

        Game.Run("press Buy_ManaPotionButton");
        // One purchase raises the count from 1 to 2. The mana potion's price then turns red, and
        // neither potion can be bought with what is left.
        Assert.Equal(2, Game.Main.Potions[1].iCount);
        Assert.Equal(Color.red, Game.Text("Mana_Potion_Regen_Cost_Count_Text").color);
        Assert.False(Game.Pressable("Buy_ManaPotionButton"));
        Assert.False(Game.Pressable("Buy_HealthPotion_Button"));

        Game.Run("press Exit_Shop_Button");
        Assert.False(Game.Shown("Shop_Canvas"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShortMoneyOrPointsLimitsAndTheRoundKeepTheShopsShut()
    {
        Game.Start();
        Game.Run("wait 1", "key V");
        Assert.False(Game.Shown("Shop_Canvas"));
        Assert.Equal(1f, Time.timeScale);

        Upgrade_Skills upgrades = GameObject.Find("Scripts").GetComponent<Upgrade_Skills>();
        // With no skill points, upgrading Fire leaves it at level 0.
        upgrades.UpgradeSkills(1);
        Assert.Equal(0, Game.Skills.Skills[1].m_iUpgradeLvl);

        Player_Shop_Main shop = Game.Player.GetComponent<Player_Shop_Main>();
        // 4 money buys neither an equipment level nor a potion, so both money and the potion count
        // stay as they were.
        Game.Main.g_iMoney = 4;
        shop.UpgradeEquip(0);
        shop.BuyPotion(0);
        Assert.Equal(4, Game.Main.g_iMoney);
        Assert.Equal(1, Game.Main.Potions[0].iCount);

        Game.Main.g_iMoney = 1000;
        Game.Main.Potions[0].iCount = 3;
        // At a count of 3 the purchase is refused even with 1000 money.
        shop.BuyPotion(0);
        Assert.Equal(3, Game.Main.Potions[0].iCount);
        Game.Main.Equipment[2].m_iUpgradeLvL = 14;
        // Level 14 plus one upgrade reaches the maximum. A further upgrade charges nothing, and
        // the info text shows only the current value, without an arrow.
        shop.UpgradeEquip(2);
        Assert.True(Game.Main.Equipment[2].m_bMaxed);
        int money = Game.Main.g_iMoney;
        shop.UpgradeEquip(2);
        Assert.Equal(money, Game.Main.g_iMoney);
        Assert.Equal("2%", Game.Text("Upgrade_Info_Tunic_Text").text);
    }

    [Fact]
    public void APotionIsSpentAndHealsOrRestoresOverItsTimer()
    {
        Game.Start();
        Game.Run("wait 1");
        // Health falls to 40, then reaches 44 after 0.1 s, 60 a second later and 100 three seconds
        // after that. With the last potion used, its image can't be pressed.
        Game.Main.DeductHealth(60);
        Game.Run("press Health_Potion_Image", "wait 0.1");
        Assert.Equal(0, Game.Main.Potions[0].iCount);
        Assert.Equal(44, Game.Main.g_iHealth);
        Game.Run("wait 1");
        Assert.Equal(60, Game.Main.g_iHealth);
        Game.Run("wait 3");
        Assert.Equal(100, Game.Main.g_iHealth);
        Assert.False(Game.Pressable("Health_Potion_Image"));

        Game.Main.Potions[1].iCount = 2;
        Game.Main.DeductMana(200);
        // The second press comes within 0.1 s of the first and spends no potion, so two presses
        // use only one of the two.
        Game.Run("press Mana_Potion_Image", "wait 0.1", "press Mana_Potion_Image");
        Assert.Equal(1, Game.Main.Potions[1].iCount);
        Assert.Equal(58, Game.Main.g_iMana);
        Game.Run("wait 4");
        Assert.Equal(178, Game.Main.g_iMana);
    }

    [Fact]
    public void EscapeOpensThePauseMenuWhoseButtonsResumeResetAndExit()
    {
        Game.Start();
        // The first Escape only closes the upgrade canvas; the second opens Main_Menu and sets the
        // time scale to 0.
        Game.Run("wait 1", "key B", "key Escape");
        Assert.False(Game.Shown("Upgrade_Canvas"));
        Assert.False(Game.Shown("Main_Menu"));

        Game.Run("key Escape");
        Assert.True(Game.Shown("Main_Menu"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("key Escape", "press Resume");
        Assert.False(Game.Shown("Main_Menu"));
        Assert.Equal(1f, Time.timeScale);

        Game.Main.DeductHealth(50);
        Game.KillAll();
        // Reset brings back full health, round 1 with its 23 zombies, and a time scale of 1, after
        // damage and a cleared round.
        Game.Run("wait 1", "key Escape", "press Reset", "wait 0.1");
        Assert.Equal(100, Game.Main.g_iHealth);
        Assert.Equal(1, Game.Spawner.ZombieLogicClass.g_iRound);
        Assert.Equal(23, Game.Zombies.Length);
        Assert.Equal(1f, Time.timeScale);

        Game.Run("key Escape", "press Exit");
        // Exit is observed through Engine.quitRequested.
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void ASavedLanguageOfOneShowsTheSecondLanguageAndZeroTheFirst()
    {
        Game.Start();
        // The preference is saved before the wait, and show returns the texts as name-and-value
        // lines that the asserts search.
        string polish = Game.Run("pref ActualLang 1", "wait 0.5", "show");
        Assert.Contains("Round_Text: Runda: 1", polish);
        Assert.Contains("Upgrade_ButtonText: Ulepszenia", polish);
        Assert.Equal("Wznów", Game.Text("ResumeText").text);
        Assert.Equal("Ogień", Game.Text("Skill2Name").text);

        Game.Start();
        Game.Run("pref ActualLang 0", "wait 0.5");
        Assert.Equal("Resume", Game.Text("ResumeText").text);
        Assert.Equal("Fire", Game.Text("Skill2Name").text);
    }

    [Fact]
    public void TheFpsTextShowsTheFrameRate()
    {
        Game.Start();
        // The label appears twice in the shown text; 50.0 frames per second is one frame every
        // 0.02 s (1 / 0.02 = 50).
        Assert.Contains("FPS: FPS: 50.0", Game.Run("wait 1", "show"));
    }
}
