/*
 * A pickup that gives the player 1 or 2 XP on contact. It destroys itself after 30 seconds, or
 * when its height leaves the allowed band.
 */
using UnityEngine;

public class Xp_Ball: MonoBehaviour {

	float m_fXp;
	float m_fTimer;
	public float m_fMaxXp = 5;
	public float m_fMaxYDeep = -50;
	void Start() {
		m_fXp = Random.Range (1,m_fMaxXp);
		m_fTimer = Time.time + 30;
	}

	void FixedUpdate() {
		
		// The band runs from m_fMaxYDeep (default -50) up to 19. Between that floor and 0, the orb
		// is lifted back to y 0.5.
		if (transform.position.y < m_fMaxYDeep || transform.position.y > 19) {
			Destroy(gameObject);
		}
		if (transform.position.y < 0) {
			transform.position = new Vector3 (transform.position.x, 0.5f, transform.position.z);
		}
		if (m_fTimer < Time.time) {
			transform.position = Vector3.zero + Vector3.up * 50;
			Destroy(gameObject);
		}
	}
	
	private void OnTriggerEnter(Collider Col) {
		if (Col.transform.tag == "Player") {
			// Random.Range with ints excludes the upper bound, so the award is 1 or 2.
			Col.transform.GetComponent<Player_Main>().AddXPAndDeductLvl(Random.Range(1, 3));
			Debug.Log(m_fXp);
			Destroy(gameObject);
		}
	}
}
