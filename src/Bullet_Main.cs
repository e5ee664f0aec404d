/*
 * Moves a projectile straight ahead and lets it hit up to g_iCounter different zombies, each only
 * once, with damage shrinking after every hit. OnTriggerEnter records each struck zombie in a
 * fixed array indexed by m_iCounter and damages it. It calls DeductDestroy before and after the
 * hit, so the bullet goes once its quota is reached. Any collider not tagged Zombie, Bullet,
 * Player or Ground ends the bullet, and it removes itself after five seconds anyway.
 */
using UnityEngine;

public class Bullet_Main : MonoBehaviour
{
    public enum BulletType {
        Electric,
        Fire,
        Soul
    }
    public BulletType bulletType;
    public int g_iDamage;
    public int g_iCounter;
    public float fCost;
    public int m_iSpeed;
    int m_iCounter;
    Transform[] m_TmShootedZombies;
    float m_fTimer;

    void Start() {

        // One slot per allowed hit. A g_iCounter of 0 gives an empty array, so the first zombie
        // touched destroys the bullet without damaging it.
        m_TmShootedZombies = new Transform[g_iCounter];
        Destroy(gameObject, 5f);
        m_fTimer = Time.time + 4.9f;
    }

    void Update() {
        transform.Translate(Vector3.forward * Time.deltaTime * m_iSpeed);
    }

    void DeductDestroy() {

        if (m_TmShootedZombies.Length <= m_iCounter) {
            g_iDamage = 0;
            Destroy(gameObject);
        }

        if (g_iCounter <= m_iCounter) {
            g_iDamage = 0;
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider Col) {
        if (Col.transform.tag == "Zombie") {
            DeductDestroy();


            // Unused slots are null, so the duplicate scan only matters after the first hit. A
            // zombie already in the array is passed through without a second hit.
            if (m_iCounter != 0) {
                foreach (Transform tm in m_TmShootedZombies) {
                    if (Col.transform == tm) {
                        return;
                    }
                }
            }
            if (m_iCounter < m_TmShootedZombies.Length) {
                m_TmShootedZombies[m_iCounter] = Col.transform;

            }
            else {
                Destroy(gameObject);
                return;
            }
            Col.transform.GetComponent<Zombie_Main>().fManaRegen = -(fCost * 0.2f);
            Col.transform.GetComponent<Zombie_Main>().DeductHeal(g_iDamage, transform);
            // Each hit leaves 80% of the damage for the next one, rounded: 50 deals 50, then 40,
            // 32 and 26 (25.6 rounded).
            g_iDamage = Mathf.RoundToInt(g_iDamage * 0.8f);
            m_iCounter++;
            // Checked again after counting this hit, so the bullet is removed as soon as its last
            // allowed zombie has been struck.
            DeductDestroy();
        }
        else if (Col.transform.tag == "Bullet" || Col.transform.tag == "Player" || Col.transform.tag == "Ground") {
            return;
        }
        else {
            Destroy(gameObject);
        }

        return;
    }

    /// <summary>
    /// Maps the element to 0, 1 or 2. Zombie_Main.DeductHeal switches on this number to match the
    /// zombie's immunity.
    /// </summary>
    public int g_iBulletType() {

        int i = 0;
        switch (bulletType) {
            case BulletType.Electric:
            i = 0;
            break;

            case BulletType.Fire:
            i = 1;
            break;

            case BulletType.Soul:
            i = 2;
            break;

            default:
            break;
        }
        return i;
    }

    void debugThis() {

        string txt = string.Empty;

        foreach (Transform tm in m_TmShootedZombies) {
            if (tm) {

                txt += tm.name + "|" + g_iDamage + "|" + tm.GetComponent<Zombie_Main>().g_iHealth + "|" + m_iCounter + " |$| ";
            }
        }
        Debug.Log(txt);
    }
}
