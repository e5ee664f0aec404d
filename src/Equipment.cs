/*
 * Holds one serialized equipment piece's armour percentage and upgrade pricing, which EquipUpgrade
 * advances one level at a time.
 */
using System;
[Serializable]
public class Equipment
{
    public int g_iEquipId;
    public float m_fEqPercent;
    public int m_iUpgradeCost;
    public int m_iUpgradeCostAdd;
    public int m_iUpgradeCostSmallAdd;
    public int m_iUpgradeLvL;
    public int m_iUpgradeCount;
    public bool m_bMaxed;

    /// <summary>
    /// Adds m_iUpgradeCount to the armour percent, doubles the cost and adds the add term, then
    /// doubles the add term: cost 100 with add 10 becomes 210 and 20, then 440 and 40. The piece
    /// counts as maxed only on reaching exactly level 15.
    /// </summary>
    public void EquipUpgrade()
    {
        this.m_fEqPercent += this.m_iUpgradeCount;
        this.m_iUpgradeLvL++;
        this.m_iUpgradeCost = 2 * this.m_iUpgradeCost + this.m_iUpgradeCostAdd;
        this.m_iUpgradeCostAdd += this.m_iUpgradeCostAdd;
        if (this.m_iUpgradeLvL == 15)
        {
            this.m_bMaxed = true;
        }
    }
}
