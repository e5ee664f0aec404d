/*
 * Finds the object tagged Player and calls Menu(0) on its Player_Skills to leave the main menu.
 */
using UnityEngine;

public class Close_MainMenu : MonoBehaviour {

    Transform m_TmPlayer;

    public void ExitMainMenu() {
        do {
            m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
            m_TmPlayer.GetComponent<Player_Skills>().Menu(0);
        } while (!m_TmPlayer);
    }
}
