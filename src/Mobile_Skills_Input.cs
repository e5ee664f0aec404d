/*
 * Passes a skill button's id to the Player_Skills on the object tagged Player. It finds the player
 * in Start and again on a press if the cached reference is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mobile_Skills_Input : MonoBehaviour {

	Transform m_TmPlayer;
	void Start() {
		while(true) {
			m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
			if(m_TmPlayer)
				break;
		}
	}
	public void SetSkill(int id)
	{
		if(!m_TmPlayer)
		{
			m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
		}
		m_TmPlayer.GetComponent<Player_Skills>().SetSkill(id);
	}
}
