/*
 * Passes shop button presses to the player's Player_Shop_Main. A coroutine started in Start finds
 * that component by polling for the Player tag every 0.001 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shop_Skills : MonoBehaviour {

	Transform m_TmPlayer;
	Player_Shop_Main playerShop;
	void Start() {
		StartCoroutine(findPlayer());
	}

	public void UpgradeSkill(int id)
	{
		// playerShop stays null until findPlayer has found the player.
		playerShop.UpgradeEquip(id);
	}

	public void BuyPotion(int id)
	{
		playerShop.BuyPotion(id);
	}

	IEnumerator findPlayer() {
		while (true) {
			if (!m_TmPlayer) {
				if (GameObject.FindGameObjectWithTag("Player")) {
					m_TmPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
					playerShop = m_TmPlayer.GetComponent<Player_Shop_Main>();
					break;
				}
				yield return new WaitForSeconds(0.001f);
			}
		}
	}
}
