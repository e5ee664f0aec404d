/*
 * Handles spell casting, skill selection, cooldowns and the pause, upgrade and shop menus.
 * DeductAndShoot checks the active skill's cooldown and mana, then either spawns a configured
 * projectile or heals, and restarts that skill's timer. TimerSet advances all timers and reports
 * them to Player_Draw_Ui. Menu lets only one overlay be open at a time and pauses the game with
 * Time.timeScale 0 while one is open. Update advances the timers only at time scale 1, so
 * cooldowns freeze in menus.
 */
using UnityEngine;

public class Player_Skills : MonoBehaviour
{
    /// <summary>
    /// Index into Skills of the skill that DeductAndShoot fires; SetSkill changes it only for
    /// unlocked skills.
    /// </summary>
    public int g_iActualSkill;
    public int g_iSkillpoints;
    [SerializeField]
    private Transform m_TmSpawner;
    private Player_Draw_Ui PlayerDraw;
    private Player_Main PlayerMain;
    /// <summary>
    /// Menu keeps at most one of these three overlay flags true.
    /// </summary>
    private bool m_bMainMenu;
    private bool m_bShowUpgradeMenu;
    private bool m_bShowShopMenu;
    public bool g_bShowUpgradeMenu;
    public bool g_bShowShopMenu;
    [SerializeField]
    public SkillsClass[] Skills = new SkillsClass[3];
    [SerializeField]
    public float[] m_fSkillsCd = new float[3];
    private RaycastHit m_RayHitUi;
    public bool G_bCanFire = true;

    /// <summary>
    /// Spawns the active skill's projectile at m_TmSpawner, charges its mana and copies damage,
    /// penetration count and cost onto the Bullet_Main component the prefab must carry. A skill
    /// without a prefab only logs a message with its index and costs no mana.
    /// </summary>
    private void CreateSpell()
    {
        if (!Skills[g_iActualSkill].m_GoSkill)
        {
            Debug.Log("Nie znaleziono obiektu umiejętności [" + this.g_iActualSkill + "]");
            return;
        }
        GameObject spell = Instantiate(Skills[this.g_iActualSkill].m_GoSkill, this.m_TmSpawner.position, this.m_TmSpawner.rotation);
        Bullet_Main bullet = spell.GetComponent<Bullet_Main>();
        this.PlayerMain.DeductMana(Skills[g_iActualSkill].m_iCost, false);
        bullet.g_iDamage = Skills[g_iActualSkill].m_iDamage;
        bullet.g_iCounter = Skills[g_iActualSkill].m_iPenetrationCounter;
        bullet.fCost = Skills[g_iActualSkill].m_iCost;
    }

    public void DeductAndShoot()
    {
        // Fires only when firing is enabled, the timer has strictly passed the delay and mana
        // would not drop below zero: 20 mana with a cost of 20 is enough.
        if (this.G_bCanFire && this.m_fSkillsCd[this.g_iActualSkill] > Skills[g_iActualSkill].m_fDelay && this.PlayerMain.g_iMana - Skills[g_iActualSkill].m_iCost >= 0)
        {
            if (!Skills[this.g_iActualSkill].m_bHeal)
            {
                this.CreateSpell();
            }
            else
            {
                this.HealPlayer();
            }
            this.m_fSkillsCd[this.g_iActualSkill] = 0f;
        }
    }

    /// <summary>
    /// Heals through DeductHealth's clamped path, then charges the mana cost.
    /// </summary>
    private void HealPlayer()
    {
        this.PlayerMain.DeductHealth(Skills[g_iActualSkill].m_iHeal, true);
        this.PlayerMain.DeductMana(Skills[g_iActualSkill].m_iCost, false);
    }

    /// <summary>
    /// Menu 0 is the pause menu: if an overlay is open it closes that overlay and resumes,
    /// otherwise it toggles itself. Menu 1 toggles the upgrade menu and menu 2 the shop, each only
    /// while the other overlays are closed, and the shop also needs the Spawner's g_bPause to be
    /// set.
    /// </summary>
    public void Menu(int menu)
    {
        switch (menu)
        {
            case 0:
                {
                    if (!this.m_bShowUpgradeMenu && !this.m_bShowShopMenu)
                    {
                        this.m_bMainMenu = !this.m_bMainMenu;
                    }
                    else
                    {
                        this.m_bMainMenu = false;
                        this.PlayerDraw.ShowHud(true);
                        if (!this.m_bShowUpgradeMenu)
                        {
                            if (this.m_bShowShopMenu)
                            {
                                this.m_bShowShopMenu = false;
                                this.PlayerDraw.ShowShopMenu(false);
                            }
                        }
                        else
                        {
                            this.m_bShowUpgradeMenu = false;
                            this.PlayerDraw.ShowUpgradeMenu(false);
                        }
                    }
                    if (!this.m_bMainMenu)
                    {
                        this.PlayerDraw.ShowMainMenu(false);
                        Time.timeScale = 1f;
                        break;
                    }
                    else
                    {
                        this.PlayerDraw.ShowMainMenu(true);
                        Time.timeScale = 0f;
                        break;
                    }
                }
            case 1:
                {
                    if (!this.m_bMainMenu && !this.m_bShowShopMenu)
                    {
                        this.m_bShowUpgradeMenu = !this.m_bShowUpgradeMenu;
                    }
                    else
                    {
                        break;
                    }
                    if (!this.m_bShowUpgradeMenu)
                    {
                        this.PlayerDraw.ShowUpgradeMenu(false);
                        Time.timeScale = 1f;
                        break;
                    }
                    else
                    {
                        // Upgrade values are sent to the UI before the menu is shown.
                        this.SendParametersToDrawUiUpgrade();
                        this.PlayerDraw.ShowUpgradeMenu(true);
                        Time.timeScale = 0f;
                        break;
                    }
                }
            case 2:
                {
                    if (!GameObject.Find("Spawner").GetComponent<Spawner_Main>().g_bPause)
                    {
                        break;
                    }
                    if (!this.m_bMainMenu && !this.m_bShowUpgradeMenu)
                    {
                        this.m_bShowShopMenu = !this.m_bShowShopMenu;
                    }
                    else
                    {
                        break;
                    }
                    if (!this.m_bShowShopMenu)
                    {
                        this.PlayerDraw.ShowShopMenu(false);
                        Time.timeScale = 1f;
                        break;
                    }
                    else
                    {
                        this.PlayerDraw.ShowShopMenu(true);
                        Time.timeScale = 0f;
                        break;
                    }
                }
        }
    }

    /// <summary>
    /// Passes fixed per-slot values for slots 0 to 3, together with each skill's current upgrade
    /// cost.
    /// </summary>
    public void SendParametersToDrawUiUpgrade()
    {
        this.PlayerDraw.DrawUpgradeMenu(0, 10, 0, -0.1f, Skills[0].m_iUpgradeCost);
        this.PlayerDraw.DrawUpgradeMenu(1, 5, 0, -0.1f, Skills[1].m_iUpgradeCost);
        this.PlayerDraw.DrawUpgradeMenu(2, 15, 0, -0.1f, Skills[2].m_iUpgradeCost);
        this.PlayerDraw.DrawUpgradeMenu(3, 10, 0, -1f, Skills[3].m_iUpgradeCost);
    }

    private void Start()
    {
        // Starts unpaused, whatever time scale was set before.
        Time.timeScale = 1f;
        this.PlayerDraw = GetComponent<Player_Draw_Ui>();
        this.PlayerMain = GetComponent<Player_Main>();
    }

    /// <summary>
    /// Adds the frame time to every timer and shows the remaining cooldown while the timer is at or
    /// below the delay: a delay of 1.5 with 0.5 elapsed shows 1.0. After that the display is
    /// cleared.
    /// </summary>
    public void TimerSet()
    {
        int i = 0;
        while (i < this.Skills.Length)
        {
            this.m_fSkillsCd[i] += Time.deltaTime;
            if (this.m_fSkillsCd[i] <= Skills[i].m_fDelay)
            {
                this.PlayerDraw.DrawSpellCD(i, Skills[i].m_fDelay - this.m_fSkillsCd[i], true);
            }
            else
            {
                this.PlayerDraw.DrawSpellCD(i, 0f, false);
            }
            i++;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.Menu(0);
        }
        // Once the player is dead, the pause menu is opened and kept open, and no other input is
        // read.
        if (this.PlayerMain.g_bDead)
        {
            if (!this.m_bMainMenu)
            {
                this.Menu(0);
            }
            return;
        }
        if (Time.timeScale == 1f)
        {
            // Number keys select only skills that have been upgraded at least once.
            if (Input.GetKey(KeyCode.Alpha1) && Skills[0].m_iUpgradeLvl > 0)
            {
                this.SetSkill(0);
            }
            else if (Input.GetKey(KeyCode.Alpha2) && Skills[1].m_iUpgradeLvl > 0)
            {
                this.SetSkill(1);
            }
            else if (Input.GetKey(KeyCode.Alpha3) && Skills[2].m_iUpgradeLvl > 0)
            {
                this.SetSkill(2);
            }
            else if (Input.GetKey(KeyCode.Alpha4) && Skills[3].m_iUpgradeLvl > 0)
            {
                this.SetSkill(3);
            }
            this.TimerSet();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            // Returning here stops B and V from both acting in the same frame.
            this.Menu(1);
            return;
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            this.Menu(2);
        }
    }

    /// <summary>
    /// A locked skill is ignored, but the spell icons are redrawn either way.
    /// </summary>
    public void SetSkill(int id)
    {
        if (Skills[id].m_iUpgradeLvl > 0)
        {
            this.g_iActualSkill = id;
        }
        this.PlayerDraw.DrawOnSpells();
    }
}
