/*
 * Localizes the game's HUD, pause menu, upgrade panel and shop labels once at startup. Start
 * launches a coroutine that waits briefly. SearchAndBind then locates each Text by scene object
 * name and stores it in the public fields and arrays. SetAll fills those same references with
 * strings from the serialized language object. The two must run in that order, because SetAll
 * dereferences every slot SearchAndBind is meant to fill, and any reference assigned in the
 * Inspector is replaced by the lookup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SetLang : MonoBehaviour {
    [SerializeField]
    private Launguage launguageMain;
    [SerializeField]
    private Spawner_Main SpawnerMain;
    public Text m_TxtWaveTimer, m_TxtRound, m_TxtWave, m_TxtKilledZombies, m_TxtZombiesToKill, m_TxtNextRoundButton, m_TxtShopButton, m_TxtUpgradesButton, m_TxtMenuResume, m_TxtMenuReset, m_TxtMenuExit;    
    /// <summary>
    /// Array sizes set how many entries SearchAndBind and SetAll walk: three upgrade skills, five
    /// armor slots in the shop and two potion buttons.
    /// </summary>
    public Text[] m_TxtUpgradeName = new Text[3];
    public Text[] m_TxtUpgradeMain = new Text[3];
    public Text[] m_TxtUpgradeManaCost = new Text[3];
    public Text[] m_TxtUpgradeDelay = new Text[3];
    public Text[] m_TxtUpgradeCost = new Text[3];
    public Text m_TxtUpgradeSkillPoints;
    public Text[] m_txtShopUpgrade = new Text[5];
    public Text[] m_txtShopArmor = new Text[5];
    public Text[] m_txtShopCost = new Text[5];
    public Text[] m_txtShopBuy = new Text[2];
    public Text m_txtShopCoins, m_txtShopExit;
    void Start () 
	{
        // Start itself returns at once, and the binding happens a couple of frames later inside
        // Rungame.
        StartCoroutine(Rungame());
	}

    void SearchAndBind()
    {  
            // GameObject.Find only returns active objects, so each named object must exist and be
            // active at bind time, or GetComponent on the null result throws a
            // NullReferenceException.
            m_TxtWaveTimer = GameObject.Find("Wave_Timer_Text").GetComponent<Text>();
            m_TxtRound = GameObject.Find("Round_Text").GetComponent<Text>();
            m_TxtWave = GameObject.Find("Wave_Text").GetComponent<Text>();
            m_TxtKilledZombies = GameObject.Find("Killed_Zombies_Text").GetComponent<Text>();
            m_TxtZombiesToKill = GameObject.Find("Zombies_To_Kill_Text").GetComponent<Text>();
            m_TxtNextRoundButton = GameObject.Find("Next_Round_ButtonText").GetComponent<Text>();
            m_TxtShopButton = GameObject.Find("Shop_ButtonText").GetComponent<Text>();
            m_TxtUpgradesButton = GameObject.Find("Upgrade_ButtonText").GetComponent<Text>();
            m_TxtMenuResume = GameObject.Find("ResumeText").GetComponent<Text>();
            m_TxtMenuReset = GameObject.Find("ResetText").GetComponent<Text>();
            m_TxtMenuExit = GameObject.Find("ExitText").GetComponent<Text>();
            // Names are built 1-based from the 0-based index, so slot 0 looks for Skill1Upgrade
            // and slot 2 for Skill3Upgrade.
            for (int i = 0; i < m_TxtUpgradeName.Length; i++)
            {
                // If a skill object is absent, its five slots keep whatever they held before, and
                // SetAll writes to them regardless.
                if (GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade"))
                {
                    // The name label is the first child of the TextPanel child, while the other
                    // four labels are direct children named Main, Mana, Delay and Cost.
                    m_TxtUpgradeName[i] = GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade").GetComponent<RectTransform>().FindChild("TextPanel").GetChild(0).GetComponent<Text>();
                    m_TxtUpgradeMain[i] = GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade").GetComponent<RectTransform>().FindChild("Main").GetComponent<Text>();
                    m_TxtUpgradeManaCost[i] = GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade").GetComponent<RectTransform>().FindChild("Mana").GetComponent<Text>();
                    m_TxtUpgradeDelay[i] = GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade").GetComponent<RectTransform>().FindChild("Delay").GetComponent<Text>();
                    m_TxtUpgradeCost[i] = GameObject.Find("Skill" + (i + 1).ToString() + "Upgrade").GetComponent<RectTransform>().FindChild("Cost").GetComponent<Text>();                
                }
                
            }
            m_TxtUpgradeSkillPoints = GameObject.Find("Skill_PointsText").GetComponent<Text>();
            // GetComponentInChildren returns the first Text on the object or beneath it, so each
            // of these objects is expected to carry exactly the label meant here.
            m_txtShopUpgrade[0] = GameObject.Find("Upgrade_Slacks_Button").GetComponentInChildren<Text>();
            m_txtShopUpgrade[1] = GameObject.Find("Upgrade_Tunic_Button").GetComponentInChildren<Text>();
            m_txtShopUpgrade[2] = GameObject.Find("Upgrade_Helmet_Button").GetComponentInChildren<Text>();
            m_txtShopUpgrade[3] = GameObject.Find("Upgrade_Gloves_Button").GetComponentInChildren<Text>();
            m_txtShopUpgrade[4] = GameObject.Find("Upgrade_Bots_Button").GetComponentInChildren<Text>();
            m_txtShopArmor[0] = GameObject.Find("Upgrade_Info_Armor_Slacks").GetComponentInChildren<Text>();
            m_txtShopArmor[1] = GameObject.Find("Upgrade_Info_Armor_Tunic").GetComponentInChildren<Text>();
            m_txtShopArmor[2] = GameObject.Find("Upgrade_Info_Armor_Helmet").GetComponentInChildren<Text>();
            m_txtShopArmor[3] = GameObject.Find("Upgrade_Info_Armor_Gloves").GetComponentInChildren<Text>();
            m_txtShopArmor[4] = GameObject.Find("Upgrade_Info_Armor_Bots").GetComponentInChildren<Text>();
            m_txtShopCost[0] = GameObject.Find("Upgrade_Slacks_Cost").GetComponentInChildren<Text>();
            m_txtShopCost[1] = GameObject.Find("Upgrade_Tunic_Cost").GetComponentInChildren<Text>();
            m_txtShopCost[2] = GameObject.Find("Upgrade_Helmet_Cost").GetComponentInChildren<Text>();
            m_txtShopCost[3] = GameObject.Find("Upgrade_Gloves_Cost").GetComponentInChildren<Text>();
            m_txtShopCost[4] = GameObject.Find("Upgrade_Bots_Cost").GetComponentInChildren<Text>();
            m_txtShopBuy[0] = GameObject.Find("Buy_HealthPotion_Button").GetComponentInChildren<Text>();
            m_txtShopBuy[1] = GameObject.Find("Buy_ManaPotionButton").GetComponentInChildren<Text>();
            m_txtShopCoins = GameObject.Find("CoinsShopText").GetComponent<Text>();
            m_txtShopExit = GameObject.Find("ExitShopButtonText").GetComponent<Text>();
        
        
    }
    void SetAll()
    {        
        // The five HUD counters start blank rather than receiving localized text.
        m_TxtWaveTimer.text = string.Empty;
        m_TxtRound.text = string.Empty;
        m_TxtWave.text = string.Empty;
        m_TxtKilledZombies.text = string.Empty;
        m_TxtZombiesToKill.text = string.Empty;
        m_TxtNextRoundButton.text = launguageMain.g_GUI.g_sNextRound;
        m_TxtShopButton.text = launguageMain.g_GUI.g_sShop;
        m_TxtUpgradesButton.text = launguageMain.g_GUI.g_sUpgrades;
       //Pause Menu
        m_TxtMenuResume.text = launguageMain.g_GUI.g_sMenuResume;
        m_TxtMenuReset.text = launguageMain.g_GUI.g_sMenuReset;
        m_TxtMenuExit.text = launguageMain.g_GUI.g_sMenuExit;
        //Upgrade Menu
        for (int i = 0; i < m_TxtUpgradeName.Length; i++)
        {
            // Spell names are taken by index, so g_sUpgradeSpells needs at least as many entries
            // as m_TxtUpgradeName has.
            m_TxtUpgradeName[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeSpells[i];
            if (i != 3)
                m_TxtUpgradeMain[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeDamage;
            else
                m_TxtUpgradeMain[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeHeal;
            m_TxtUpgradeManaCost[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeManaCost;
            m_TxtUpgradeDelay[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeDelay;
            m_TxtUpgradeCost[i].text = launguageMain.g_ShopAndUpgrade.g_sUpgradeCost;
        }
        // The skill points label gets a colon and a space appended after the localized word.
        m_TxtUpgradeSkillPoints.text = launguageMain.g_GUI.g_sSkillPoints + ": ";
        //Shop Menu
        for(int i = 0; i < m_txtShopUpgrade.Length; i++) {
            // One loop fills three arrays by the length of m_txtShopUpgrade, so m_txtShopArmor and
            // m_txtShopCost must be at least that long.
            m_txtShopUpgrade[i].text = launguageMain.g_ShopAndUpgrade.g_sShopUpgrade;
            m_txtShopArmor[i].text = launguageMain.g_ShopAndUpgrade.g_sShopArmor;
            m_txtShopCost[i].text = launguageMain.g_ShopAndUpgrade.g_sShopCost;
        }
        for (int i = 0; i < m_txtShopBuy.Length; i++)
        {
            m_txtShopBuy[i].text = launguageMain.g_ShopAndUpgrade.g_sShopBuy;
        }
            m_txtShopCoins.text = launguageMain.g_ShopAndUpgrade.g_sShopMoney;
        m_txtShopExit.text = launguageMain.g_GUI.g_sMenuResume;        
    }
    IEnumerator Rungame()
    {

        // The counter makes two passes that each yield WaitForSeconds(0.001f), which resumes no
        // sooner than a later frame. On the third pass (i == 3), binding and text assignment run
        // once and the loop breaks, ending the coroutine.
        for (int i = 1; ; i++)
        {
            if (i > 2)
            {
                SearchAndBind();
                SetAll();
                break;

            }
            yield return new WaitForSeconds(0.001f);
        }
    }
}
