/*
 * Every quarter second, checks whether the zombie fell out of the world, copies the spawner's
 * navigation flag and handles attacks by distance. A standard zombie within fStopDistance plus
 * 0.05 hits after a short delay, then again on its g_iDamageTimer cooldown. An exploding zombie
 * detonates through DeductDead as soon as it is in range. A dead player is dropped, and a live one
 * is found again by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Zombie_Movement : MonoBehaviour
{
    [SerializeField]
    public Transform tm;
    [SerializeField]
    Animator m_AnimTrThis;
    bool m_bLookAtPlayer;
    float timerAttack;
    public Transform m_TmPlayer;
    float m_fTimerCollision;
    Zombie_Main zombieMain;
    RaycastHit hit;
    Enemy_Movement movement;

    public bool m_BNavMashOpt;

    void Start() {
        zombieMain = gameObject.GetComponent<Zombie_Main>();
        movement = GetComponent<Enemy_Movement>();
        m_TmPlayer = movement.TmTarget;
        StartCoroutine(SetNav());
    }

    IEnumerator SetNav() {
        float inRangeTimer = 1;
        while (true) {
            // Below y −5 the zombie counts as fallen and is killed, rewards included.
            if (transform.position.y < -5) {
                zombieMain.DeductDead();
            }
            if (GetComponent<Zombie_Main>().m_TmSpawner) {
                m_BNavMashOpt = GetComponent<Zombie_Main>().m_TmSpawner.GetComponent<Spawner_Main>().ZombieLogicClass.g_bZombieNavOptymalization;
            }
            if (m_TmPlayer) {
                if (!m_TmPlayer.GetComponent<Player_Main>().g_bDead) {

                    if (!transform) {
                        GetComponent<Zombie_Main>().DeductDead();
                        yield return new WaitForSeconds(0);
                    }
                    if (Vector3.Distance(transform.position, m_TmPlayer.position) < movement.fStopDistance + 0.05f) {
                        // The delay drops by 0.25 per tick from 1, so a standard zombie first
                        // attacks on its fifth tick in range, about 1.25 s. Leaving range resets
                        // the delay.
                        if (inRangeTimer <= 0 || zombieMain.G_iZombieType() == 1) {
                            AttackPlayer();
                        }
                        else {
                            inRangeTimer -= 0.25f;
                        }
                        m_AnimTrThis.SetBool("AttackDistance", true);

                    }
                    else {
                        inRangeTimer = 1;
                        m_AnimTrThis.SetBool("AttackDistance", false);
                    }
                }
                else {
                    m_TmPlayer = null;
                }
            }
            else if (GameObject.FindGameObjectWithTag("Player") && !GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Main>().g_bDead) {
                m_TmPlayer = GameObject.FindGameObjectWithTag("Player").transform;
            }
            yield return new WaitForSeconds(0.25f);
        }
    }
    void AttackPlayer() {

        ZombieTypeSet(zombieMain.G_iZombieType());


    }

    void ZombieTypeSet(int zombietype) {
        switch (zombietype) {
            case 0:
            // Standard
            if (timerAttack < Time.time) {
                m_TmPlayer.GetComponent<Player_Main>().DeductHealth(zombieMain.g_iDamage, false);
                timerAttack = Time.time + zombieMain.g_iDamageTimer;
            }
            break;
            case 1:
            zombieMain.DeductDead();

            break;

            default:
            break;
        }

    }
}
