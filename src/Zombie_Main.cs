/*
 * Holds a zombie's health, immunity and type, takes damage through DeductHeal and runs its death
 * once through DeductDead. Death plays effects, pays XP and money to the player and reports the
 * kill to the spawner's Zombies_Logic. It then applies the type's effect: a standard zombie
 * adjusts the target's mana, while an exploding one first damages and pushes everything within
 * m_fBlastRadius, and either is then destroyed. Update also kills the zombie whenever the
 * spawner's killallZombies flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zombie_Main : MonoBehaviour {
    public enum Immunity {
        None,
        Electric,
        Fire,
        Soul
    }
    [SerializeField]
    enum ZombieType {
        Normal,
        Exploding,
    }
    [SerializeField]
    ZombieType zombieType;
    public Immunity immunity;
    Collider[] m_ColHitColliders;
    public int m_iMaxhealth = 100;
    public float m_fBlastRadius;
    public float m_fExplosionPower;

    public int g_iHealth;
    public int g_iDamage;
    public float g_iDamageTimer;
    /// <summary>
    /// Bullet_Main sets this on each hit to -(fCost × 0.2). It is passed, rounded up, to the
    /// target's DeductMana when this zombie dies.
    /// </summary>
    public float fManaRegen;
    [SerializeField]
    public Transform m_TmSpawner;

    [SerializeField]
    public Transform g_TmHealthBar;
    public bool m_bDie;
    [SerializeField]
    Animator m_AnimTThis;
    [SerializeField]
    GameObject m_GoXpBall;
    [SerializeField]
    ParticleSystem m_PtSystem;
    [SerializeField]
    GameObject GoToSpawn;
    NavMeshAgent navAgent;
    Rigidbody rigidbody;
    Enemy_Movement movement;
    bool explosion = false;

    void Awake() {
        // Awake runs before Start, so health is full before a health bar or bullet reads it.
        g_iHealth = m_iMaxhealth;
    }
    void Start() {
        movement = GetComponent<Enemy_Movement>();
        do {

            m_TmSpawner = GameObject.Find("Spawner").transform;
        } while (!m_TmSpawner);
        // Random.Range with ints excludes 10, so animation speeds run from 0.91 to 0.99.
        m_AnimTThis.speed = 0.9f + Random.Range(1, 10) * 0.01f;
        navAgent = GetComponent<NavMeshAgent>();
        rigidbody = GetComponent<Rigidbody>();

    }
    void Update() {
        if (m_TmSpawner.GetComponent<Spawner_Main>().killallZombies) {
            DeductDead();
        }
    }

    public void DeductHeal(int count, Transform dmgTransform = null) {

        if (dmgTransform && dmgTransform.GetComponent<Bullet_Main>()) {
            Bullet_Main bullet = dmgTransform.GetComponent<Bullet_Main>();

            // A matching immunity keeps 20% of the damage, rounded: 25 becomes 5. Damage without a
            // Bullet_Main source, such as a blast, is never reduced.
            switch (bullet.g_iBulletType()) {
                case 0:
                if (immunity == Immunity.Electric) {
                    count = Mathf.RoundToInt(count * 0.2f);
                }
                break;
                    
                case 1:
                if (immunity == Immunity.Fire) {
                    count = Mathf.RoundToInt(count * 0.2f);
                }
                break;
                    
                case 2:
                if (immunity == Immunity.Soul) {
                    count = Mathf.RoundToInt(count * 0.2f);
                }
                break;
                    
                default:

                break;
            }
        }
        // Health may drop below zero. DeductDead ignores every call after the first because of
        // m_bDie.
        g_iHealth -= count;
        if (g_iHealth <= 0) {
            DeductDead();
        }
    }

    public void DeductDead() {
        if (!m_bDie) {
            if (m_PtSystem) {
                m_PtSystem.Play();
            }
            if (GoToSpawn) {
                GameObject go = Instantiate(GoToSpawn, transform.position, transform.rotation);
                go.transform.name = go.transform.name + " | " + transform.name;
            }
            // Set before ZombieTypeEffects, so a neighbouring blast that hits this zombie again
            // cannot rerun its death.
            m_bDie = true;
            // Random.Range(1, 3) gives one or two reward rounds.
            SpawnExpBall(Random.Range(1, 3));
            m_TmSpawner.GetComponent<Spawner_Main>().ZombieLogicClass.KilledZombie();
            ZombieTypeEffects(G_iZombieType());

        }
    }
    void ZombieTypeEffects(int zombietype = 0) {
        switch (zombietype) {
            case 0:
            // Standard
            movement.TmTarget.GetComponent<Player_Main>().DeductMana(Mathf.CeilToInt(fManaRegen), false);
            Destroy();
            break;
            case 1:
            // Returns every collider in the radius, including this zombie's own, which the check
            // below skips.
            m_ColHitColliders = Physics.OverlapSphere(transform.position, m_fBlastRadius);

            foreach (Collider col in m_ColHitColliders) {
                if (col.transform != transform && col.transform.tag != "Bullet") {
                    if (col.transform.tag == "Zombie") {
                        // Other zombies take 35% of this one's damage, rounded up: 20 gives 7.
                        // Exploding zombies then take more than their remaining health, so blasts
                        // chain.
                        col.GetComponent<Zombie_Main>().DeductHeal(Mathf.CeilToInt(g_iDamage * 0.35f));
                        if (col.GetComponent<Zombie_Main>().zombieType == ZombieType.Exploding) {
                            col.GetComponent<Zombie_Main>().DeductHeal(col.GetComponent<Zombie_Main>().g_iHealth + 1);
                        }
                    }
                    else if (col.transform.tag == "Player") {
                        // The Rigidbody is made non-kinematic so AddExplosionForce can move the
                        // player; the 2 lifts the push upward.
                        col.GetComponent<Rigidbody>().isKinematic = false;
                        col.GetComponent<Player_Main>().DeductHealth(g_iDamage, false);
                        col.GetComponent<Rigidbody>().AddExplosionForce(m_fExplosionPower, transform.position, m_fBlastRadius, 2f, ForceMode.Impulse);
                        if (movement.TmTarget) {

                            movement.TmTarget.GetComponent<Player_Main>().DeductMana(Mathf.CeilToInt(fManaRegen), false);
                        }
                    }
                }
            }

            Destroy();


            break;
        }
    }
    void SpawnExpBall(int counter) {
        for (int i = 0; i < counter; i++) {
            // Each reward round gives 1 or 2 XP and 1 money directly to the player.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Main>().AddXPAndDeductLvl(Random.Range(1, 3));
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Main>().AddMoney(1);
        }
    }

    /// <summary>
    /// Removes the zombie without rewards or effects, and m_bDie stops any later DeductDead.
    /// NextWave uses this to clear leftover zombies.
    /// </summary>
    public void Destroy() {

        m_bDie = true;
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision Col) {
        if (Col.transform.tag == "Player") {
            // Only exploding zombies react: touching the player sets them off.
            int zombietype = G_iZombieType();
            switch (zombietype) {

                case 1:
                DeductDead();

                break;
            }
        }
    }
    /// <summary>
    /// Returns 0 for Normal and 1 for Exploding. Zombie_Movement and ZombieTypeEffects both switch
    /// on this number.
    /// </summary>
    public int G_iZombieType() {
        int i = 0;
        switch (zombieType) {

            case ZombieType.Normal:
            i = 0;
            break;

            case ZombieType.Exploding:
            i = 1;
            break;

            default:
            break;
        }
        return i;
    }
    public float g_fDmgProtect() {

        float i = 0.0f;



        return i;
    }

}
