/*
 * Serializable stats for one skill, which SetUpdateStats raises by one upgrade level.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillsClass
{
    public int m_iCost;
    public int m_iMinCost;
    public float m_fDelay;
    public float m_fMinDelay;
    public bool m_bHeal;
    public int m_iHeal;
    public int m_iDamage;
    public int m_iPenetrationCounter;
    public int g_iUnlockAt;
    public int m_iUpgradeLvl;
    public int m_iUpgradeCost;
    public int m_iUpgradeMultiplierCost;
    public GameObject m_GoSkill;

    /// <summary>
    /// Raises the level and adds the main value to damage, or to heal for healing skills. Cost and
    /// delay drop by the given amounts but never below their minimums: cost 20 with minimum 15 and
    /// a decrement of 10 gives 15. Penetration is simply added.
    /// </summary>
    public void SetUpdateStats(int increment_main_value, int decriment_cost = 0, float decriment_delay = 0, int penetration = 0)
    {
        this.m_iUpgradeLvl++;
        if (!this.m_bHeal)
        {
            this.m_iDamage += increment_main_value;
        }
        else
        {
            this.m_iHeal += increment_main_value;
        }
        if (this.m_iCost - decriment_cost >= this.m_iMinCost)
        {
            this.m_iCost -= decriment_cost;
        }
        else
        {
            this.m_iCost = this.m_iMinCost;
        }
        if (this.m_fDelay - decriment_delay >= this.m_fMinDelay)
        {
            this.m_fDelay -= decriment_delay;
        }
        else
        {
            this.m_fDelay = this.m_fMinDelay;
        }
        this.m_iPenetrationCounter += penetration;
    }
}
