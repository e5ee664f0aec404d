/*
 * Keeps the player's health, mana, experience, money, armour and potions, and drives them with
 * timed coroutines. Start fills health and mana, then launches a passive mana loop and a UI redraw
 * loop. Damage, spending and healing go through DeductHealth and DeductMana, and both redraw
 * through Player_Draw_Ui. Spending mana sets a cooldown that the passive loop counts down before
 * it refills, and the potion coroutines share the mana particle system with that loop through the
 * regeneration flags. Death sets g_bDead, which stops the passive mana loop, the potion coroutines
 * and further mana changes.
 */
using System.Collections;
using UnityEngine;

public class Player_Main : MonoBehaviour
{
    private Player_Draw_Ui DrawUi;
    [SerializeField]
    public Equipment[] Equipment = new Equipment[4];
    [SerializeField]
    public Potion[] Potions = new Potion[2];
    [SerializeField]
    private ParticleSystem particlesHeal;
    [SerializeField]
    private ParticleSystem particlesManaRegen;
    [SerializeField]
    private MeshRenderer[] MeshesToOff = new MeshRenderer[4];
    public bool g_bDead;
    public int g_iHealth;
    public int g_iMana;
    public int G_iMaxHealth = 100;
    public int G_iMaxMana = 250;
    /// <summary>
    /// Total damage reduction in percent, rebuilt from every Equipment entry by CalculateArmor.
    /// </summary>
    public float g_fEqPercent;
    public float g_fExp;
    /// <summary>
    /// Experience needed for the next level; AddXPAndDeductLvl raises it at each level-up.
    /// </summary>
    public float m_fExpToLvl;
    public int g_iLvl;
    public int g_iMoney;
    private float m_fLvlMultiplier = 1.25f;
    /// <summary>
    /// Seconds left before passive mana regeneration resumes; ManaRegen lowers it by 0.25 per tick.
    /// </summary>
    private float m_fRegenManaCooldown;
    private float m_fHealTimer;
    private bool m_bHeal;
    /// <summary>
    /// True while a health potion coroutine runs, so a second one cannot start.
    /// </summary>
    private bool bPlayerHealing;
    /// <summary>
    /// True while a mana potion coroutine runs, so a second one cannot start.
    /// </summary>
    private bool bPlayerRegeneration;
    /// <summary>
    /// Set after a regeneration step and cleared after spending; it decides whether the shared mana
    /// particles may be stopped.
    /// </summary>
    private bool bPlayerRegenAnimation;

    private void Start()
    {
        // Every Draw call below needs a Player_Draw_Ui on the same object.
        this.DrawUi = GetComponent<Player_Draw_Ui>();
        this.g_iHealth = this.G_iMaxHealth;
        this.g_iMana = this.G_iMaxMana;
        StartCoroutine(this.ManaRegen());
        StartCoroutine(this.DrawUiC());
    }

    public void DeductHealth(int count, bool heal = false)
    {
        if (!heal)
        {
            // Damage is cut by the armour percent and then rounded: 20 damage at 25 percent armour
            // removes 15 health.
            this.g_iHealth = this.g_iHealth - Mathf.RoundToInt(count - count * (this.g_fEqPercent / 100f));
            // At zero or below the player dies, and this branch draws the UI itself and returns.
            if (this.g_iHealth <= 0)
            {
                this.g_bDead = true;
                this.Dead();
                Debug.Log("Dead");
                this.DrawUi.Draw();
                return;
            }
        }
        else if (this.g_iHealth + count <= this.G_iMaxHealth)
        {
            this.g_iHealth = this.g_iHealth + count;
        }
        else
        {
            // Adds only the gap to the maximum, so healing clamps: 95 health with a maximum of 100
            // and a heal of 10 ends at 100.
            this.g_iHealth += this.G_iMaxHealth - this.g_iHealth;
        }
        this.DrawUi.Draw();
    }

    public void DeductMana(int count, bool regen = false)
    {
        // Once the player is dead, mana no longer changes.
        if (this.g_bDead)
        {
            return;
        }
        if (!regen)
        {
            this.g_iMana = this.g_iMana - count;
            // Spending delays passive regeneration by 2.5 seconds, which is ten ManaRegen ticks,
            // and lets its particles stop.
            this.m_fRegenManaCooldown = 2.5f;
            this.bPlayerRegenAnimation = false;
        }
        else if (this.g_iMana + count <= this.G_iMaxMana)
        {
            this.g_iMana = this.g_iMana + count;
            // After each regeneration step the next passive one waits 1 second. With 0.25 s ticks,
            // ManaRegen counts down for four ticks and refills 10 mana on the fifth, so once every
            // 1.25 s.
            this.m_fRegenManaCooldown = 1f;
            this.bPlayerRegenAnimation = true;
        }
        else
        {
            // Tops mana up to exactly the maximum instead of passing it.
            this.g_iMana += this.G_iMaxMana - this.g_iMana;
            this.m_fRegenManaCooldown = 1f;
            this.bPlayerRegenAnimation = true;
        }
        this.DrawUi.Draw();
    }

    /// <summary>
    /// Allows at most one level per call, and any surplus above the threshold is lost because
    /// experience resets to zero.
    /// </summary>
    public void AddXPAndDeductLvl(float xp)
    {
        this.g_fExp += xp;
        if (this.g_fExp >= this.m_fExpToLvl)
        {
            this.G_iMaxHealth += 10;
            this.G_iMaxMana += 25;
            this.g_iHealth = this.G_iMaxHealth;
            this.g_iMana = this.G_iMaxMana;
            // The next threshold is 1.25 times the old one plus an integer from 0 to 9, rounded
            // up: 100 becomes a value from 125 to 134.
            this.m_fExpToLvl = Mathf.Ceil(this.m_fLvlMultiplier * this.m_fExpToLvl + Random.Range(0, 10));
            this.g_iLvl++;
            // The skill points gained equal the current round number, read from the object named
            // Spawner.
            GetComponent<Player_Skills>().g_iSkillpoints = GetComponent<Player_Skills>().g_iSkillpoints + GameObject.Find("Spawner").GetComponent<Spawner_Main>().ZombieLogicClass.g_iRound;
            this.DrawUi.DrawSpellPoints();
            this.g_fExp = 0f;
        }
        this.DrawUi.DrawExpBar();
    }

    public void AddMoney(int coins)
    {
        this.g_iMoney += coins;
        this.DrawUi.DrawSpellPoints();
    }

    /// <summary>
    /// Freezes movement and swaps the first two materials on every assigned renderer.
    /// </summary>
    private void Dead()
    {
        GetComponent<Player_Movement>().g_bCanMove = false;
        for (int i = 0; i < this.MeshesToOff.Length; i++)
        {
            if (this.MeshesToOff[i] != null)
            {
                MeshRenderer meshesToOff = this.MeshesToOff[i];
                // Renderer.materials returns a copy, so the swapped array has to be assigned back.
                // Reading index 1 needs at least two materials on the renderer.
                meshesToOff.materials = new Material[] { meshesToOff.materials[1], meshesToOff.materials[0] };
            }
        }
    }

    /// <summary>
    /// Sums the armour percent of every Equipment entry, so all slots must be non-null;
    /// Player_Shop_Main calls this after each upgrade.
    /// </summary>
    public void CalculateArmor()
    {
        this.g_fEqPercent = 0f;
        for (int i = 0; i < this.Equipment.Length; i++)
        {
            this.g_fEqPercent += this.Equipment[i].m_fEqPercent;
        }
    }

    /// <summary>
    /// Id 0 is the health potion and id 1 the mana potion, and any other id does nothing. A potion
    /// is used only when its effect is not already running and the stat is not full.
    /// </summary>
    public void PotionUse(int id)
    {
        switch (id)
        {
            case 0:
                if (!this.bPlayerHealing && this.G_iMaxHealth != this.g_iHealth)
                {
                    this.Potions[id].iCount--;
                    // The total restored is fRegen times the maximum, spread over iTimer seconds:
                    // fRegen 0.5 with a maximum health of 100 gives 50.
                    StartCoroutine(this.PlayerHeal(this.Potions[id].fRegen * this.G_iMaxHealth, this.Potions[id].iTimer));
                }
                break;
            case 1:
                if (!this.bPlayerRegeneration && this.G_iMaxMana != this.g_iMana)
                {
                    this.Potions[id].iCount--;
                    StartCoroutine(this.PlayerManaRegen(this.Potions[id].fRegen * this.G_iMaxMana, this.Potions[id].iTimer));
                }
                break;
            default:
                return;
        }
    }

    private IEnumerator PlayerHeal(float toHeal, int timerEnd = 4)
    {
        if (!this.bPlayerHealing)
        {
            Debug.Log(toHeal + " | " + timerEnd);
            this.bPlayerHealing = true;
            // Ticks last 0.25 s, so timerEnd 4 gives 16 ticks. Healing 50 then gives ceil(3.125) =
            // 4 per tick, and DeductHealth clamps the result at the maximum.
            int heal = Mathf.CeilToInt(toHeal / (timerEnd / 0.25f));
            float timer = 0f;
            this.particlesHeal.Play();
            while (true)
            {
                if (!this.g_bDead)
                {
                    // WaitForSeconds uses scaled time, so while the game is paused at time scale 0
                    // the coroutine does not advance.
                    if (timer < timerEnd)
                    {
                        if (this.G_iMaxHealth != this.g_iHealth)
                        {
                            this.DeductHealth(heal, true);
                        }
                        timer += 0.25f;
                        yield return new WaitForSeconds(0.25f);
                    }
                    else
                    {
                        this.particlesHeal.Stop();
                        this.bPlayerHealing = false;
                        break;
                    }
                }
                else
                {
                    // Death ends the coroutine immediately.
                    yield break;
                }
            }
        }
    }

    private IEnumerator PlayerManaRegen(float toRegen, int timerEnd = 4)
    {
        if (!this.bPlayerRegeneration)
        {
            this.bPlayerRegeneration = true;
            // Uses the same per-tick split as PlayerHeal: a 4 second timer gives 16 ticks.
            int regen = Mathf.CeilToInt(toRegen / (timerEnd / 0.25f));
            float timer = 0f;
            this.particlesManaRegen.Play();
            while (true)
            {
                if (!this.g_bDead)
                {
                    if (timer < timerEnd)
                    {
                        if (this.G_iMaxMana != this.g_iMana)
                        {
                            // Each step also resets the passive cooldown to 1 second through
                            // DeductMana.
                            this.DeductMana(regen, true);
                        }
                        timer += 0.25f;
                        yield return new WaitForSeconds(0.25f);
                    }
                    else
                    {
                        // ManaRegen uses the same particle system, so the particles keep playing
                        // while the passive refill is still animating.
                        if (!this.bPlayerRegenAnimation)
                        {
                            this.particlesManaRegen.Stop();
                        }
                        this.bPlayerRegeneration = false;
                        break;
                    }
                }
                else
                {
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Passive loop started once in Start that ends for good when the player dies. On each 0.25 s
    /// tick it either counts the cooldown down, adds 10 mana, or, at full mana with no potion
    /// running, stops the particles.
    /// </summary>
    private IEnumerator ManaRegen()
    {
        while (true)
        {
            if (!this.g_bDead)
            {
                if (this.m_fRegenManaCooldown > 0f)
                {
                    this.m_fRegenManaCooldown = this.m_fRegenManaCooldown - 0.25f;
                    // During the cooldown the particles stop only if neither a potion nor a
                    // regeneration animation is active.
                    if (!this.bPlayerRegeneration && !this.bPlayerRegenAnimation)
                    {
                        this.particlesManaRegen.Stop();
                    }
                }
                else if (this.G_iMaxMana != this.g_iMana)
                {
                    this.DeductMana(10, true);
                    if (!this.particlesManaRegen.isPlaying)
                    {
                        this.particlesManaRegen.Play();
                    }
                }
                else if (!this.bPlayerRegeneration)
                {
                    this.bPlayerRegenAnimation = false;
                    this.particlesManaRegen.Stop();
                }
                yield return new WaitForSeconds(0.25f);
            }
            else
            {
                break;
            }
        }
        yield break;
    }

    /// <summary>
    /// Redraws the whole UI every 0.1 s once Player_Draw_Ui reports it has loaded.
    /// </summary>
    private IEnumerator DrawUiC()
    {
        while (true)
        {
            if (this.DrawUi.g_bLoaded)
            {
                this.DrawUi.Draw();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
