/*
 * Builds and refreshes the player's on-screen interface from the player, skill and spawner
 * components. Start caches the sibling components and starts a coroutine that polls until the
 * "Spawner" and "Scripts" objects exist. Once both are found, it looks up every HUD, upgrade-menu
 * and shop element by its scene name and draws everything once. It then sets g_bLoaded. After
 * that, other scripts call Draw, or one of the narrower Draw and Show methods, to copy the current
 * game values into texts, bar sizes, button states and colours. Health, mana and experience bars
 * are sized with BarSize and positioned with BarPos.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Player_Draw_Ui : MonoBehaviour
{
    //Skill
    RectTransform[] Spells = new RectTransform[5]; // 0 = litle spell 1 = circle 2 = rect spell 3 = target spell 4 = lighnting
    /// <summary>
    /// Per-skill upgrade-menu labels, indexed like ThisSkills.Skills and filled by
    /// SearchUpgradeMenu.
    /// </summary>
    Text[] m_TxtUpgradeMain = new Text[5];
    Text[] m_TxtUpgradeMana = new Text[5];
    Text[] m_TxtUpgradeDelay = new Text[5];
    Text[] m_TxtUpgradeCost = new Text[5];

    //Hud
    public bool g_bShowMainMenu;
    /// <summary>
    /// Becomes true only after findScripts has cached every UI reference and drawn once;
    /// DrawSpellCD ignores calls until then.
    /// </summary>
    public bool g_bLoaded;
    RectTransform m_RTmMainMenu;
    RectTransform m_RTmHealth;
    RectTransform m_RTmMana;
    Text m_TxtHealth;
    Text m_TxtMana;
    Text m_TxtRound;
    Text m_TxtWave;
    Text m_TxtKilledZombies;
    Text m_TxtZombiesToKill;
    Player_Main PlayerMain;
    Spawner_Main SpawnerMain;

    //SkillUpgrade
    Text m_TxtUpgradeSkillPoints;

    //Potions
    RectTransform RtmHealPotion;
    RectTransform RtmManaRegenPotion;

    //Shop
    Text m_TxtShopInfoBots;
    Text m_TxtShopInfoSlacks;
    Text m_TxtShopInfoTunic;
    Text m_TxtShopInfoHelmet;
    Text m_TxtShopInfoGloves;
    Text m_TxtShopUpgradeBots;
    Text m_TxtShopUpgradeSlacks;
    Text m_TxtShopUpgradeTunic;
    Text m_TxtShopUpgradeHelmet;
    Text m_TxtShopUpgradeGloves;
    Text m_TxtShopCoins;
    RectTransform RtmManaPotionShop;
    RectTransform RtmHealthPotionShop;
    /// <summary>
    /// Upgrade buttons in the same order as PlayerMain.Equipment: 0 boots, 1 slacks, 2 tunic, 3
    /// helmet, 4 gloves.
    /// </summary>
    RectTransform[] m_RTmShop = new RectTransform[5];

    //Misc
    RectTransform m_RTmNextRoundButton;
    RectTransform m_RTmShopButton;

    RectTransform m_RTmExpBar;
    Player_Skills ThisSkills;
    /// <summary>
    /// Can be assigned in the Inspector; findScripts only searches the "Scripts" object when it is
    /// still empty.
    /// </summary>
    [SerializeField]
    Launguage Lang;

    /// <summary>
    /// Player_Main and Player_Skills are expected on the same GameObject; the scene-wide lookups
    /// are deferred to the coroutine because those objects may not exist yet.
    /// </summary>
    void Start()
    {
        if (!PlayerMain)
        {
            PlayerMain = GetComponent<Player_Main>();
        }

        if (!ThisSkills)
        {
            ThisSkills = GetComponent<Player_Skills>();
        }

        StartCoroutine(findScripts());
    }

    /// <summary>
    /// Retries roughly once per frame, since the wait is far shorter than a frame, until both
    /// SpawnerMain and Lang are set. The UI lookups and the first draw then happen exactly once
    /// before the loop exits.
    /// </summary>
    IEnumerator findScripts() //Alles suchen und den HUd malen
    {
        while (true)
        {
            // GameObject.Find is guarded by its own result, so a missing object leaves the field
            // null and the loop tries again on the next pass.
            if (!SpawnerMain && GameObject.Find("Spawner"))
            {
                SpawnerMain = GameObject.Find("Spawner").GetComponent<Spawner_Main>();
            }
            if (!Lang && GameObject.Find("Scripts"))
            {
                Lang = GameObject.Find("Scripts").GetComponent<Launguage>();
            }
            if (SpawnerMain && Lang)
            {
                Search();
                DrawOnStart();
                g_bLoaded = true;
                break;
            }
            yield return new WaitForSeconds(0.0001f); //immer wieder prüfen
        }
    }

    /// <summary>
    /// Order matters only in that SearchRoundAndShopButtons must run before DrawOnStart, which
    /// hides those buttons.
    /// </summary>
    void Search()
    {
        SearchHud();
        SearchUpgradeMenu();
        SearchShopMenu();
        SearchRoundAndShopButtons();
    }

    void SearchHud()
    {
        // Each spell slot is a child of "Spells_Case" named by its one-based number, so skill 0
        // maps to child "1".
        for (int i = 0; i < ThisSkills.Skills.Length; i++)
        {
            // The case object is stored temporarily and then replaced by its numbered child on the
            // next line.
            Spells[i] = GameObject.Find("Spells_Case").GetComponent<RectTransform>();
            Spells[i] = Spells[i].FindChild((i + 1).ToString()).GetComponent<RectTransform>();
        }

        m_RTmMainMenu = GameObject.Find("Main_Menu").GetComponent<RectTransform>();
        m_RTmHealth = GameObject.Find("Player_Health_Image_Ground").GetComponent<RectTransform>();
        m_RTmMana = GameObject.Find("Player_Mana_Image_Ground").GetComponent<RectTransform>();

        m_TxtZombiesToKill = GameObject.Find("Zombies_To_Kill_Text").GetComponent<Text>();
        m_TxtKilledZombies = GameObject.Find("Killed_Zombies_Text").GetComponent<Text>();
        m_TxtRound = GameObject.Find("Round_Text").GetComponent<Text>();
        m_TxtWave = GameObject.Find("Wave_Text").GetComponent<Text>();

        m_RTmExpBar = GameObject.Find("Exp_Bar").GetComponent<RectTransform>();

        RtmHealPotion = GameObject.Find("Health_Potion_Image").GetComponent<RectTransform>();
        RtmManaRegenPotion = GameObject.Find("Mana_Potion_Image").GetComponent<RectTransform>();

    }

    void SearchUpgradeMenu()
    {
        // Labels are named with a one-based suffix, for example "Mana_Cost_Text3" for skill index
        // 2; a missing object makes GetComponent throw NullReferenceException.
        for (int i = 0; i < ThisSkills.Skills.Length; i++)
        {
            m_TxtUpgradeMain[i] = GameObject.Find("Main_Value_Count_Text" + (1 + i)).GetComponent<Text>();
            m_TxtUpgradeMana[i] = GameObject.Find("Mana_Cost_Text" + (1 + i)).GetComponent<Text>();
            m_TxtUpgradeDelay[i] = GameObject.Find("Delay_Count_Text" + (1 + i)).GetComponent<Text>();
            m_TxtUpgradeCost[i] = GameObject.Find("Cost_Count_Text" + (1 + i)).GetComponent<Text>();
        }

        m_TxtUpgradeSkillPoints = GameObject.Find("Skill_Points_Text").GetComponent<Text>();
    }

    void SearchShopMenu()
    {
        m_TxtShopInfoBots = GameObject.Find("Upgrade_Info_Bots_Text").GetComponent<Text>();
        m_TxtShopInfoSlacks = GameObject.Find("Upgrade_Info_Slacks_Text").GetComponent<Text>();
        m_TxtShopInfoTunic = GameObject.Find("Upgrade_Info_Tunic_Text").GetComponent<Text>();
        m_TxtShopInfoHelmet = GameObject.Find("Upgrade_Info_Helmet_Text").GetComponent<Text>();
        m_TxtShopInfoGloves = GameObject.Find("Upgrade_Info_Gloves_Text").GetComponent<Text>();
        m_TxtShopUpgradeBots = GameObject.Find("Upgrade_Cost_Bots_Text").GetComponent<Text>();
        m_TxtShopUpgradeSlacks = GameObject.Find("Upgrade_Cost_Slacks_Text").GetComponent<Text>();
        m_TxtShopUpgradeTunic = GameObject.Find("Upgrade_Cost_Tunic_Text").GetComponent<Text>();
        m_TxtShopUpgradeHelmet = GameObject.Find("Upgrade_Cost_Helmet_Text").GetComponent<Text>();
        m_TxtShopUpgradeGloves = GameObject.Find("Upgrade_Cost_Gloves_Text").GetComponent<Text>();
        m_TxtShopCoins = GameObject.Find("Money_Shop_Text").GetComponent<Text>();

        m_RTmShop[0] = GameObject.Find("Upgrade_Bots_Button").GetComponent<RectTransform>();
        m_RTmShop[1] = GameObject.Find("Upgrade_Slacks_Button").GetComponent<RectTransform>();
        m_RTmShop[2] = GameObject.Find("Upgrade_Tunic_Button").GetComponent<RectTransform>();
        m_RTmShop[3] = GameObject.Find("Upgrade_Helmet_Button").GetComponent<RectTransform>();
        m_RTmShop[4] = GameObject.Find("Upgrade_Gloves_Button").GetComponent<RectTransform>();

        RtmManaPotionShop = GameObject.Find("Mana_Potion_Info").GetComponent<RectTransform>();
        RtmHealthPotionShop = GameObject.Find("Health_Potion_Info").GetComponent<RectTransform>();
    }

    void SearchRoundAndShopButtons()
    {
        m_RTmNextRoundButton = GameObject.Find("Next_Round_Button").GetComponent<RectTransform>();
        m_RTmShopButton = GameObject.Find("Shop_Button").GetComponent<RectTransform>();
    }

    /// <summary>
    /// Runs once from findScripts: the round and shop buttons start hidden, and every HUD value is
    /// drawn from the current state.
    /// </summary>
    void DrawOnStart() // beim start
    {
        ShowRoundAndShopButtons(false);
        Draw();
    }

    /// <summary>
    /// Returns without drawing while SpawnerMain is unset, so calls made before loading finishes
    /// change nothing.
    /// </summary>
    public void Draw() // dynamic draws
    {
        if (!SpawnerMain)
            return;

        // The remaining count is only written when it is not negative; otherwise the label keeps
        // its previous text. Example: 10 spawned and 3 killed this round gives "…: 7".
        if (SpawnerMain.ZombieLogicClass.m_iSpawnedZombies - SpawnerMain.ZombieLogicClass.m_iKilledZombiesInThisRound >= 0)
            m_TxtZombiesToKill.text = Lang.g_GUI.g_sZombiesToKill + ": " + (SpawnerMain.ZombieLogicClass.m_iSpawnedZombies - SpawnerMain.ZombieLogicClass.m_iKilledZombiesInThisRound);

        m_TxtKilledZombies.text = Lang.g_GUI.g_sKilledZombies + ": " + SpawnerMain.ZombieLogicClass.g_KilledZombies;
        m_TxtRound.text = Lang.g_GUI.g_sRound + ": " + SpawnerMain.ZombieLogicClass.g_iRound;
        // Shows the current wave over the total, for example "Wave: 2/5" when the localized word
        // is "Wave".
        m_TxtWave.text = Lang.g_GUI.g_sWave + ": " + SpawnerMain.m_iActualWave + "/" + SpawnerMain.m_iWaves;

        // Both bars are 155 units tall at full value; see SetBar for how the fill is scaled.
        SetBar(155, PlayerMain.G_iMaxHealth, PlayerMain.g_iHealth, m_RTmHealth);
        SetBar(155, PlayerMain.G_iMaxMana, PlayerMain.g_iMana, m_RTmMana);

        DrawSpellPoints();
        DrawShopMenu();
        DrawExpBar();
        DrawOnSpells();
        DrawPotions();
    }

    /// <summary>
    /// Index 0 is the heal potion and index 1 the mana regeneration potion. Each button is
    /// clickable only when at least one potion is owned, and its first child Text shows the count.
    /// </summary>
    public void DrawPotions()
    {
        if (PlayerMain.Potions[0].iCount > 0)
            RtmHealPotion.GetComponent<Button>().interactable = true;
        else
            RtmHealPotion.GetComponent<Button>().interactable = false;

        RtmHealPotion.GetComponentInChildren<Text>().text = PlayerMain.Potions[0].iCount.ToString();

        if (PlayerMain.Potions[1].iCount > 0)
            RtmManaRegenPotion.GetComponent<Button>().interactable = true;
        else
            RtmManaRegenPotion.GetComponent<Button>().interactable = false;

        RtmManaRegenPotion.GetComponentInChildren<Text>().text = PlayerMain.Potions[1].iCount.ToString();
    }

    /// <summary>
    /// A skill with upgrade level 0 is shown grey and its Button component disabled. The Selected
    /// and Case overlays are left as they were for that skill.
    /// </summary>
    public void DrawOnSpells() // erste Spalshkreine malen
    {
        if (!ThisSkills) //zum sichergehen :D
        {
            ThisSkills = GetComponent<Player_Skills>();
        }

        for (int i = 0; i < ThisSkills.Skills.Length; i++)
        {
            if (Spells[i])
            {
                if (ThisSkills.Skills[i].m_iUpgradeLvl > 0)
                {
                    Spells[i].GetComponent<Button>().enabled = true;
                    Spells[i].GetComponent<Image>().color = Color.white;

                    // Only the skill at g_iActualSkill shows the "Selected" overlay instead of the
                    // plain "Case" frame.
                    if (i == ThisSkills.g_iActualSkill)
                    {
                        Spells[i].FindChild("Selected").GetComponent<Image>().enabled = true;
                        Spells[i].FindChild("Case").GetComponent<Image>().enabled = false;
                    }
                    else
                    {
                        Spells[i].FindChild("Case").GetComponent<Image>().enabled = true;
                        Spells[i].FindChild("Selected").GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    Spells[i].GetComponent<Button>().enabled = false;
                    Spells[i].GetComponent<Image>().color = Color.gray;
                }
            }
        }
    }

    /// <summary>
    /// Shows the remaining cooldown on the slot's "Text" child with one decimal, for example 2.34
    /// becomes "2.3". Calling it with enabled false hides the number. actualSpell must be a valid
    /// index into Spells.
    /// </summary>
    public void DrawSpellCD(int actualSpell, float cd = 0, bool enabled = true) // skill wird gecastet, CD in HUD malen
    {
        if (!g_bLoaded)
        {
            return;
        }

        if (enabled)
        {
            Spells[actualSpell].FindChild("Text").GetComponent<Text>().enabled = true;
            Spells[actualSpell].FindChild("Text").GetComponent<Text>().text = cd.ToString("0.0");
        }
        else
        {
            Spells[actualSpell].FindChild("Text").GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// Toggles only the Canvas component, so the menu objects stay active while hidden.
    /// </summary>
    public void ShowMainMenu(bool status) //zeig MainMenu
    {
        m_RTmMainMenu.GetComponent<Canvas>().enabled = status;
    }

    /// <summary>
    /// Looks the canvas up by name on every call instead of caching it.
    /// </summary>
    public void ShowHud(bool status) // zeig Heldenbalken
    {
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = status;
    }

    public void ShowUpgradeMenu(bool status) // zeig UpgradeMenu
    {
        GameObject.Find("Upgrade_Canvas").GetComponent<Canvas>().enabled = status;
    }

    public void ShowShopMenu(bool status) // zeigt Shopmenu
    {
        GameObject.Find("Shop_Canvas").GetComponent<Canvas>().enabled = status;
    }

    /// <summary>
    /// Image, Button, BoxCollider and the first child's label are all switched together, so a
    /// hidden button can neither be seen nor clicked.
    /// </summary>
    public void ShowRoundAndShopButtons(bool status) // zeig Next Round und Shop Button
    {
        m_RTmNextRoundButton.GetComponent<Image>().enabled = status;
        m_RTmNextRoundButton.GetComponent<Button>().enabled = status;
        m_RTmNextRoundButton.GetComponent<BoxCollider>().enabled = status;
        m_RTmNextRoundButton.GetChild(0).GetComponent<Text>().enabled = status;

        m_RTmShopButton.GetComponent<Image>().enabled = status;
        m_RTmShopButton.GetComponent<Button>().enabled = status;
        m_RTmShopButton.GetComponent<BoxCollider>().enabled = status;
        m_RTmShopButton.GetChild(0).GetComponent<Text>().enabled = status;
    }

    /// <summary>
    /// i is the skill index. main, mana and delay are the changes the next upgrade would apply, and
    /// cost is the value shown as the price. The upgrade button is greyed by comparing skill points
    /// with the skill's own m_iUpgradeCost, not with the cost parameter.
    /// </summary>
    public void DrawUpgradeMenu(int i, int main, int mana, float delay, int cost) // Spells upgraden
    {
        if (ThisSkills.g_iSkillpoints < ThisSkills.Skills[i].m_iUpgradeCost)
        {
            GameObject.Find("Skill" + (i + 1) + "Upgrade").GetComponent<Button>().enabled = false;
            GameObject.Find("Skill" + (i + 1) + "Upgrade").GetComponent<Image>().color = Color.gray;
        }
        else
        {
            GameObject.Find("Skill" + (i + 1) + "Upgrade").GetComponent<Button>().enabled = true;
            GameObject.Find("Skill" + (i + 1) + "Upgrade").GetComponent<Image>().color = Color.white;
        }

        // A skill already learned shows "current -> after upgrade"; an unlearned one shows "0 ->
        // base value".
        if (ThisSkills.Skills[i].m_iUpgradeLvl > 0)
        {
            if (ThisSkills.Skills[i].m_bHeal)
            {
                // Heal skills preview their heal amount and all others their damage. Example:
                // damage 12 with main 3 shows "12 -> 15".
                m_TxtUpgradeMain[i].text = ThisSkills.Skills[i].m_iHeal + " -> " + (ThisSkills.Skills[i].m_iHeal + main);
            }
            else
            {
                m_TxtUpgradeMain[i].text = ThisSkills.Skills[i].m_iDamage + " -> " + (ThisSkills.Skills[i].m_iDamage + main);
            }

            // The new mana cost is only previewed when it stays at or above m_iMinCost and the
            // change is nonzero. Example: cost 20, mana -5, minimum 10 shows "20 -> 15"; mana -15
            // would give 5, so only "20" is shown.
            if (ThisSkills.Skills[i].m_iCost + mana >= ThisSkills.Skills[i].m_iMinCost && mana != 0)
            {
                m_TxtUpgradeMana[i].text = ThisSkills.Skills[i].m_iCost + " -> " + (ThisSkills.Skills[i].m_iCost + mana);
            }
            else
            {
                m_TxtUpgradeMana[i].text = ThisSkills.Skills[i].m_iCost.ToString("0");
            }

            // Delay uses the same rule against m_fMinDelay, formatted with one decimal. Example:
            // 1.5 with delay -0.5 and minimum 0.5 shows "1.5 -> 1.0".
            if (ThisSkills.Skills[i].m_fDelay + delay >= ThisSkills.Skills[i].m_fMinDelay && delay != 0)
            {
                m_TxtUpgradeDelay[i].text = ThisSkills.Skills[i].m_fDelay.ToString("0.0") + " -> " + (ThisSkills.Skills[i].m_fDelay + delay).ToString("0.0");
            }
            else
            {
                m_TxtUpgradeDelay[i].text = ThisSkills.Skills[i].m_fDelay.ToString("0.0");
            }
        }
        else
        {
            if (ThisSkills.Skills[i].m_bHeal)
            {
                m_TxtUpgradeMain[i].text = 0 + " -> " + ThisSkills.Skills[i].m_iHeal;
            }
            else
            {
                m_TxtUpgradeMain[i].text = 0 + " -> " + ThisSkills.Skills[i].m_iDamage;
            }

            // For an unlearned skill the mana preview already includes the mana change, while the
            // main value shows the base heal or damage without main added.
            m_TxtUpgradeMana[i].text = 0 + " -> " + (ThisSkills.Skills[i].m_iCost + mana);
            m_TxtUpgradeDelay[i].text = 0 + " -> " + ThisSkills.Skills[i].m_fDelay.ToString("0.0");
        }
        m_TxtUpgradeCost[i].text = cost.ToString();
        m_TxtUpgradeSkillPoints.text = ThisSkills.g_iSkillpoints.ToString();
    }

    /// <summary>
    /// Each equipment slot shows its current percentage and, unless maxed, the value after one
    /// upgrade. Example: 10 percent with m_iUpgradeCount 5 shows "10% =&gt; 15%". A maxed slot
    /// shows only "10%".
    /// </summary>
    public void DrawShopMenu() // Shop
    {
        if (!PlayerMain.Equipment[0].m_bMaxed)
            m_TxtShopInfoBots.text = PlayerMain.Equipment[0].m_fEqPercent + "%" + " => " + (PlayerMain.Equipment[0].m_fEqPercent + PlayerMain.Equipment[0].m_iUpgradeCount) + "%";
        else
            m_TxtShopInfoBots.text = PlayerMain.Equipment[0].m_fEqPercent.ToString() + "%";

        if (!PlayerMain.Equipment[1].m_bMaxed)
            m_TxtShopInfoSlacks.text = PlayerMain.Equipment[1].m_fEqPercent + "%" + " => " + (PlayerMain.Equipment[1].m_fEqPercent + PlayerMain.Equipment[1].m_iUpgradeCount) + "%";
        else
            m_TxtShopInfoSlacks.text = PlayerMain.Equipment[1].m_fEqPercent.ToString() + "%";

        if (!PlayerMain.Equipment[2].m_bMaxed)
            m_TxtShopInfoTunic.text = PlayerMain.Equipment[2].m_fEqPercent + "%" + " => " + (PlayerMain.Equipment[2].m_fEqPercent + PlayerMain.Equipment[2].m_iUpgradeCount) + "%";
        else
            m_TxtShopInfoTunic.text = PlayerMain.Equipment[2].m_fEqPercent.ToString() + "%";

        if (!PlayerMain.Equipment[3].m_bMaxed)
            m_TxtShopInfoHelmet.text = PlayerMain.Equipment[3].m_fEqPercent + "%" + " => " + (PlayerMain.Equipment[3].m_fEqPercent + PlayerMain.Equipment[3].m_iUpgradeCount) + "%";
        else
            m_TxtShopInfoHelmet.text = PlayerMain.Equipment[3].m_fEqPercent.ToString() + "%";

        if (!PlayerMain.Equipment[4].m_bMaxed)
            m_TxtShopInfoGloves.text = PlayerMain.Equipment[4].m_fEqPercent + "%" + " => " + (PlayerMain.Equipment[4].m_fEqPercent + PlayerMain.Equipment[4].m_iUpgradeCount) + "%";
        else
            m_TxtShopInfoGloves.text = PlayerMain.Equipment[4].m_fEqPercent.ToString() + "%";

        m_TxtShopUpgradeBots.text = PlayerMain.Equipment[0].m_iUpgradeCost.ToString();
        m_TxtShopUpgradeSlacks.text = PlayerMain.Equipment[1].m_iUpgradeCost.ToString();
        m_TxtShopUpgradeTunic.text = PlayerMain.Equipment[2].m_iUpgradeCost.ToString();
        m_TxtShopUpgradeHelmet.text = PlayerMain.Equipment[3].m_iUpgradeCost.ToString();
        m_TxtShopUpgradeGloves.text = PlayerMain.Equipment[4].m_iUpgradeCost.ToString();

        // The loop runs over Equipment.Length but indexes m_RTmShop, which has five entries, so
        // the equipment list must not be longer than five.
        for (int i = 0; i < PlayerMain.Equipment.Length; i++)
        {
            // A slot is buyable only when the player has enough money and the item is not maxed.
            // Buyable slots get a white, enabled button and a green price; otherwise the button is
            // grey and disabled and the price is red.
            if (PlayerMain.g_iMoney >= PlayerMain.Equipment[i].m_iUpgradeCost && !PlayerMain.Equipment[i].m_bMaxed)
            {
                m_RTmShop[i].GetComponent<Button>().enabled = true;
                m_RTmShop[i].GetComponent<Image>().color = Color.white;

                switch (i)
                {
                    case 0:
                        m_TxtShopUpgradeBots.color = Color.green;
                        break;

                    case 1:
                        m_TxtShopUpgradeSlacks.color = Color.green;
                        break;

                    case 2:
                        m_TxtShopUpgradeTunic.color = Color.green;
                        break;

                    case 3:
                        m_TxtShopUpgradeHelmet.color = Color.green;
                        break;

                    case 4:
                        m_TxtShopUpgradeGloves.color = Color.green;
                        break;
                }
            }
            else
            {
                m_RTmShop[i].GetComponent<Button>().enabled = false;
                m_RTmShop[i].GetComponent<Image>().color = Color.gray;

                switch (i)
                {
                    case 0:
                        m_TxtShopUpgradeBots.color = Color.red;
                        break;

                    case 1:
                        m_TxtShopUpgradeSlacks.color = Color.red;
                        break;

                    case 2:
                        m_TxtShopUpgradeTunic.color = Color.red;
                        break;

                    case 3:
                        m_TxtShopUpgradeHelmet.color = Color.red;
                        break;

                    case 4:
                        m_TxtShopUpgradeGloves.color = Color.red;
                        break;
                }
            }

            // Potion purchase buttons depend only on money against each potion's iCost, with index
            // 0 for health and 1 for mana, as in DrawPotions.
            if (PlayerMain.g_iMoney >= PlayerMain.Potions[0].iCost)
            {
                RtmHealthPotionShop.FindChild("Buy_HealthPotion_Button").GetComponent<Button>().interactable = true;
                RtmHealthPotionShop.FindChild("Health_Potion_Regen_Cost_Text").FindChild("Health_Potion_Regen_Cost_Count_Text").GetComponent<Text>().color = Color.green;
            }
            else
            {
                RtmHealthPotionShop.FindChild("Buy_HealthPotion_Button").GetComponent<Button>().interactable = false;
                RtmHealthPotionShop.FindChild("Health_Potion_Regen_Cost_Text").FindChild("Health_Potion_Regen_Cost_Count_Text").GetComponent<Text>().color = Color.red;
            }

            if (PlayerMain.g_iMoney >= PlayerMain.Potions[1].iCost)
            {
                RtmManaPotionShop.FindChild("Buy_ManaPotionButton").GetComponent<Button>().interactable = true;
                RtmManaPotionShop.FindChild("Mana_Potion_Regen_Cost_Text").FindChild("Mana_Potion_Regen_Cost_Count_Text").GetComponent<Text>().color = Color.green;
            }
            else
            {
                RtmManaPotionShop.FindChild("Buy_ManaPotionButton").GetComponent<Button>().interactable = false;
                RtmManaPotionShop.FindChild("Mana_Potion_Regen_Cost_Text").FindChild("Mana_Potion_Regen_Cost_Count_Text").GetComponent<Text>().color = Color.red;
            }
        }

        // The coin label is written last, after all affordability checks against the same g_iMoney
        // value.
        m_TxtShopCoins.text = PlayerMain.g_iMoney.ToString();
    }

    /// <summary>
    /// The skill point label is hidden entirely when no points are left, rather than showing zero.
    /// </summary>
    public void DrawSpellPoints()
    {
        if (ThisSkills.g_iSkillpoints > 0)
        {
            GameObject.Find("Spell_Points_Text").GetComponent<Text>().enabled = true;
            GameObject.Find("Spell_Points_Text").GetComponent<Text>().text = Lang.g_GUI.g_sSkillPoints + ": " + ThisSkills.g_iSkillpoints;
        }
        else
        {
            GameObject.Find("Spell_Points_Text").GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// The first child is the fill image. Its height is the value's share of barHeightMax, and it
    /// is moved down by half of the empty part plus a small offset. Example: 50 of 200 health with
    /// height 155 gives a height of 38.75. The empty part is 116.25, so y = -(116.25 + 1.55) / 2 =
    /// -58.9.
    /// </summary>
    void SetBar(int barHeightMax, int playerStatsMax, int playerStatsActual, RectTransform ImageRect) //health + MAna
    {
        ImageRect.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(ImageRect.sizeDelta.x, BarSize(playerStatsMax, playerStatsActual, barHeightMax));
        ImageRect.GetChild(0).localPosition = new Vector2(0, BarPos(barHeightMax, barHeightMax - barHeightMax * BarSize(playerStatsMax, playerStatsActual, 1)) * -1);
        // The grandchild is reset to the frame's world position so it stays fixed while the fill
        // moves.
        ImageRect.GetChild(0).GetChild(0).position = ImageRect.position;
    }

    /// <summary>
    /// The same scaling is applied horizontally across 1920 units. Example: 30 of 120 experience
    /// gives a width of 480 and x = -(1440 + 19.2) / 2 = -729.6, which shifts the shortened bar
    /// left.
    /// </summary>
    public void DrawExpBar()
    {
        m_RTmExpBar.sizeDelta = new Vector2(BarSize(PlayerMain.m_fExpToLvl, PlayerMain.g_fExp, 1920), m_RTmExpBar.sizeDelta.y);
        m_RTmExpBar.localPosition = new Vector2(BarPos(1920, 1920 - 1920 * BarSize(PlayerMain.m_fExpToLvl, PlayerMain.g_fExp, 1)) * -1, 0);
    }

    /// <summary>
    /// Returns actual as a percentage of max, for example 25 of 200 gives 12.5; a max of zero
    /// yields infinity or NaN.
    /// </summary>
    float Percent(float max, float actual) //Get in % 
    {
        float Percent = actual * 100 / max;
        return Percent;
    }

    /// <summary>
    /// Returns half of actual plus one percent of max. SetBar and DrawExpBar pass the empty part of
    /// the bar and negate the result to offset the fill.
    /// </summary>
    float BarPos(int max, float actual) //x+y Pos
    {
        float BarPosXY = (actual + (max * 0.01f)) / 2;
        return BarPosXY;
    }

    /// <summary>
    /// Computes actual / max scaled by barwidth, going through a percentage and back, for example
    /// 50 of 200 with width 155 gives 38.75. Integer arguments are converted to float first, so no
    /// integer division occurs, and a max of zero produces infinity or NaN.
    /// </summary>
    float BarSize(float max, float actual, int barwidth = 1) //x+y Groeßee (; "bar width" für nicht heigth Images
    {
        float BarSizeXY = (actual) * 100 / max;
        BarSizeXY = BarSizeXY * 0.01f;
        return barwidth * BarSizeXY;
    }
}
