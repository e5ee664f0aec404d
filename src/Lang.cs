/*
 * Holds per-language UI text tables filled in the Inspector. Launguage picks one entry of each at
 * start, using the language id saved in PlayerPrefs under "ActualLang". Other scripts read the
 * chosen text through g_GUI and g_ShopAndUpgrade. The same id indexes both arrays, so their
 * entries must line up language by language.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuLang {


}

[System.Serializable]
public class GUILang {
    public string g_sName;
    public int g_iLangId;
    public string g_sSkipRound;
    public string g_sToNextRound;
    public string g_sRound;
    public string g_sWave;
    public string g_sSkillPoints;
    public string g_sKilledZombies;
    public string g_sZombiesToKill;
    public string g_sUpgrades;
    public string g_sNextRound;
    public string g_sShop;
    public string g_sMenuResume;
    public string g_sMenuReset;
    public string g_sMenuExit;

}

[System.Serializable]
public class ShopAndUpgradeLang {
    public string g_sName;
    public int g_iLangId;
    public string g_sUpgradeDamage;
    public string g_sUpgradeHeal;
    public string g_sUpgradeManaCost;
    public string g_sUpgradeDelay;
    public string g_sUpgradeCost;
    public string[] g_sUpgradeSpells = new string[4];
    public string g_sShopUpgrade;
    public string g_sShopBuy;
    public string g_sShopArmor;
    public string g_sShopCost;
    public string g_sShopMoney;
    public string g_sShopBackButton;
    public string g_sShopHealHP;
    public string g_sShopRegenMP;

}

public class Launguage : MonoBehaviour {
    [SerializeField]
    GUILang[] gui = new GUILang[2];
    [SerializeField]
    ShopAndUpgradeLang[] shopAndUpgrade = new ShopAndUpgradeLang[2];

    public GUILang g_GUI = new GUILang();
    public ShopAndUpgradeLang g_ShopAndUpgrade = new ShopAndUpgradeLang();
    /// <summary>
    /// -1 is not a valid index, so the first SetActualLang call always applies a language.
    /// </summary>
    int m_iActualLang = -1;

    void Start() {
        SetActualLang(LoadLang());
        // Applying the same id again does no harm: the NEWLINE markers in the shared entry were
        // already replaced.
        SetLang(m_iActualLang);

    }

    void SetActualLang(int id) {
        if (id != m_iActualLang) {

            m_iActualLang = id;
            SetLang(id);
        }
    }

    int LoadLang() {
        int idlang = 0;
        if (PlayerPrefs.HasKey("ActualLang")) {
            // Negative stored ids fall back to 0. Any other id must fit both arrays, or SetLang
            // throws.
            int i = PlayerPrefs.GetInt("ActualLang");
            if (i != m_iActualLang) {
                if (i >= 0) {
                    idlang = i;

                }
            }
        }
        return idlang;
    }
    void SetLang(int id) {
        // These fields now refer to the array entries themselves, so the Replace below rewrites
        // the stored entry too.
        g_GUI = gui[id];
        g_ShopAndUpgrade = shopAndUpgrade[id];

        g_GUI.g_sNextRound = g_GUI.g_sNextRound.Replace("NEWLINE", "\n");
    }

}
