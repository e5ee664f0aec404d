/*
 * Connects on-screen buttons to the player and the spawner. Start launches two coroutines that
 * poll every 0.001 s until the object tagged Player and the object named Spawner exist, then cache
 * their components. The public handlers pass each press to Player_Skills, Player_Main or
 * Spawner_Main. A handler pressed before its target is found uses a null reference.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mobile_Input_Buttons_Other : MonoBehaviour {

	private Transform m_TmSpawner;
	private Transform m_TmPlayer;
	private Spawner_Main spawnerMain;
	private Player_Draw_Ui drawUi;

	private void Start() {
		StartCoroutine(SpawnerFind());
		StartCoroutine(findPlayer());
	}

	public void Upgrade_Menu() {
		// Menu takes 1 here and 2 for the shop menu.
		m_TmPlayer.GetComponent<Player_Skills>().Menu(1);
	}

	public void Shop_Menu()
	{
		m_TmPlayer.GetComponent<Player_Skills>().Menu(2);
	}

	public void Next_Round() {
		spawnerMain.g_bNextRound = true;
	}

	public void UsePotion(int id)
	{
		m_TmPlayer.GetComponent<Player_Main>().PotionUse(id);
	}

	public void ExitShop()
	{
		// Sends the same Menu(2) call as Shop_Menu.
		m_TmPlayer.GetComponent<Player_Skills>().Menu(2);
	}

	IEnumerator findPlayer() {
		while (true) {
			if (!m_TmPlayer) {
				if (GameObject.FindGameObjectWithTag("Player")) {
					m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
					drawUi = m_TmPlayer.GetComponent<Player_Draw_Ui>();
					break;
				}
				yield return new WaitForSeconds(0.001f);
			}
		}
	}

	IEnumerator SpawnerFind() {
		while (true) {
			if (!m_TmSpawner) {
				if (GameObject.Find("Spawner")) {
					m_TmSpawner = GameObject.Find("Spawner").transform;
					spawnerMain = m_TmSpawner.GetComponent<Spawner_Main>();
					break;
				}
				yield return new WaitForSeconds(0.001f);
			}
		}
	}
}
