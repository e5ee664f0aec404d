/*
 * Spends Player_Main's money on potions and equipment upgrades, and redraws the shop menu after
 * every attempt, whether it succeeds or not.
 */
using UnityEngine;

public class Player_Shop_Main : MonoBehaviour
{
    private Player_Main playerMain;
    private Player_Draw_Ui drawUi;

    public void BuyPotion(int id)
    {
        // Buys only when the player can afford it and holds fewer than the potion's limit.
        if (this.playerMain.g_iMoney >= this.playerMain.Potions[id].iCost && this.playerMain.Potions[id].iCount < this.playerMain.Potions[id].iLimit)
        {
            this.playerMain.g_iMoney -= this.playerMain.Potions[id].iCost;
            this.playerMain.Potions[id].iCount++;
        }
        this.drawUi.DrawShopMenu();
    }

    private void Start()
    {
        this.playerMain = GetComponent<Player_Main>();
        this.drawUi = GetComponent<Player_Draw_Ui>();
    }

    public void UpgradeEquip(int id)
    {
        // The cost is read before EquipUpgrade raises it, and CalculateArmor then updates
        // Player_Main's total armour.
        if (this.playerMain.g_iMoney >= this.playerMain.Equipment[id].m_iUpgradeCost && !this.playerMain.Equipment[id].m_bMaxed)
        {
            this.playerMain.g_iMoney -= this.playerMain.Equipment[id].m_iUpgradeCost;
            this.playerMain.Equipment[id].EquipUpgrade();
            this.playerMain.CalculateArmor();
        }
        this.drawUi.DrawShopMenu();
    }
}
