/*
 * Spends the player's skill points to buy an upgrade for one skill. It updates cost, level and
 * stats in Player_Skills, then redraws the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade_Skills : MonoBehaviour {

	Transform m_TmPlayer;
	Player_Skills PlayerSkills;

	public void UpgradeSkills(int skillId)
	{

		while(true) {
			m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
			if(m_TmPlayer)
				break;
		}
		PlayerSkills = m_TmPlayer.GetComponent<Player_Skills>();
		// Each purchase raises the cost by the multiplier, and the multiplier by one. For example,
		// cost 3 and multiplier 2 become 5 and 3, so the next purchase costs 5 and then 8.
		if(PlayerSkills.g_iSkillpoints >= PlayerSkills.Skills[skillId].m_iUpgradeCost)
		{
			PlayerSkills.g_iSkillpoints -= PlayerSkills.Skills[skillId].m_iUpgradeCost;
			PlayerSkills.Skills[skillId].m_iUpgradeCost += PlayerSkills.Skills[skillId].m_iUpgradeMultiplierCost;
			PlayerSkills.Skills[skillId].m_iUpgradeMultiplierCost ++;
			// Only an already learned skill gets a stat bump. Ids outside 0–3 get none.
			if(PlayerSkills.Skills[skillId].m_iUpgradeLvl > 0)
			{
				switch(skillId)
				{
				case 0:
					PlayerSkills.Skills[0].SetUpdateStats(10, 0, 0.1f, 0);
					break;
				case 1:
					PlayerSkills.Skills[1].SetUpdateStats(5, 0, 0.1f, 0);
					break;
					
				case 2:
					PlayerSkills.Skills[2].SetUpdateStats(15, 0, 0.1f, 0);
					break;
					
				case 3:
					PlayerSkills.Skills[3].SetUpdateStats(10, 0, 0.1f, 0);
					break;
				}
			}else
			{
				// The first purchase unlocks the skill at level 1 and redraws the spells instead
				// of raising stats.
				PlayerSkills.Skills[skillId].m_iUpgradeLvl = 1;
				m_TmPlayer.GetComponent<Player_Draw_Ui>().DrawOnSpells();
			}
			PlayerSkills.SendParametersToDrawUiUpgrade();
			
		}
		// Runs even when the purchase was refused for lack of points.
		m_TmPlayer.GetComponent<Player_Draw_Ui>().DrawSpellPoints();
	}
}
