/*
 * Runs the zombie rounds. Each round multiplies the spawn count, splits counts over 150 into equal
 * waves, and instantiates zombies as children of this object, with their health bars under its
 * HealthBars child. The NextWave coroutine polls every half second and shares counters and flags
 * with the Zombies_Logic instance. When a batch is marked done, it clears leftover zombies and
 * counts down three seconds before each further wave and fifteen seconds between rounds, driving
 * Spawner_Draw and Player_Draw_Ui. Setting g_bNextRound ends the round pause early; PauseTimer
 * then raises the round and ShopPause spawns the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Spawner_Main : MonoBehaviour {

    public bool killallZombies;
    Player_Draw_Ui DrawUi;
    [SerializeField]
    public Transform TmTarget;
    [SerializeField]
    Transform[] m_TmSpawnPoints = new Transform[5];
    [SerializeField]
    GameObject m_GoZombieHealthBar;
    [SerializeField]
    public Zombies_Logic ZombieLogicClass = new Zombies_Logic();
    [SerializeField]
    GameObject[] m_GoStandardZombies = new GameObject[5];
    [SerializeField]
    GameObject[] m_GoExplodingZombies = new GameObject[2];
    public bool g_bPause;
    public bool g_bNextRound;
    bool g_bEndPause;
    float m_fPauseTimer;
    public float m_fMultiplier = 1.15f;
    public int m_iToSpawn;
    /// <summary>
    /// Per-batch number used in zombie and health bar names. SpawnZombies resets it to 1, so names
    /// repeat between batches.
    /// </summary>
    int m_iCounter = 1;
    int m_iToSpawnWithRounds;
    float m_fToSpawn;
    public int m_iWaves = 1;
    bool m_bWaves = false;
    public int m_iActualWave = 1;
    int g_iZombieIdenity = 0;

    void Start() {
        // Player_Draw_Ui must be found before anything is drawn, and the Zombies_Logic instance is
        // given the same reference.
        do { DrawUi = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Draw_Ui>(); } while (!DrawUi);
        ZombieLogicClass.DrawUi = DrawUi;
        // The first round is spawned at once from the Inspector value of m_iToSpawn.
        ZombieLogic();
        StartCoroutine(NextWave());
    }

    void CalculateZombieToSpawn() {
        // Uses the multiplier from before this round's checks, so a lowered rate only applies from
        // the next call. For example, 10 at 1.15 gives 11.5, stored below as 12.
        m_fToSpawn = m_iToSpawn * m_fMultiplier;

        if (ZombieLogicClass.g_iRound > 10) {
            m_fMultiplier = 1.1f;
        }

        if (ZombieLogicClass.g_iRound > 25) {
            m_fMultiplier = 1.05f;
        }

        // The split test uses the previous count, while the loop starts from the new one. Each
        // pass divides the new count by one more wave until a wave holds at most 150.
        if (m_iToSpawn > 150) {
            m_iWaves = 1;
            m_bWaves = true;

            // Example: 160 at 1.05 gives 168, which is above 150, so the loop settles on two waves
            // of 84.
            int intcounter = Mathf.RoundToInt(m_fToSpawn);
            bool end = true;
            do {
                if (intcounter > 150) {
                    m_iWaves++;
                    intcounter = Mathf.RoundToInt(m_fToSpawn / m_iWaves);
                }
                else {
                    end = false;
                }

            } while (end);
            // m_bWaves is only ever set to true here, so after the first split every later round
            // takes the wave path in SpawnZombies.
            m_iToSpawnWithRounds = intcounter;
        }

        // The round total is rounded up, while each wave's share above is rounded to the nearest
        // whole number.
        m_iToSpawn = Mathf.CeilToInt(m_fToSpawn);
    }

    void SpawnZombies() {

        m_iCounter = 1;

        // A batch spawns only while m_iActualWave is below m_iWaves. NextWave spawns before it
        // increments, so a round of n waves spawns n batches.
        if (m_bWaves) {
            if (m_iActualWave < m_iWaves) {
                for (int i = 0; i < m_iToSpawnWithRounds; i++) {
                    RandomZombieSpawn(Random.Range(0, 3));
                }
            }
        }
        else {
            for (int i = 0; i < m_iToSpawn; i++) {
                g_iZombieIdenity++;
                RandomZombieSpawn(Random.Range(0, 3));

            }
        }

    }
    void RandomZombieSpawn(int zombietype) {
        GameObject Go = null;
        GameObject healthBar = null;
        // RandomZombietype(20, 40) draws 0–49. Up to 20 gives a standard zombie, 21–40 an
        // exploding one, and 41–49 standard again because third is 0, so 30 of 50 draws are
        // standard. The position is a random spawn point plus whole-number offsets of −5 to 4 on x
        // and z.
        Go = Instantiate(ReturnZombieToSpawn(RandomZombietype(20, 40)), m_TmSpawnPoints[Random.Range(0, m_TmSpawnPoints.Length)].position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)), Quaternion.identity);
        healthBar = Instantiate(m_GoZombieHealthBar, Go.transform.position, Quaternion.identity);
        healthBar.name = "ZombieHealthBar" + m_iCounter;
        healthBar.GetComponent<Enemy_Dynamic_Health_Bar>().m_mainTransform = Go.transform;
        // Bars go under the HealthBars child rather than the spawner, so the spawner's direct
        // children are that child plus the zombies, which is what NextWave counts.
        healthBar.transform.SetParent(transform.FindChild("HealthBars"));
        Go.GetComponent<Zombie_Idenity>().SetIdenity(m_iCounter);
        Go.transform.GetComponent<Zombie_Main>().m_TmSpawner = transform;
        Go.GetComponent<Enemy_Movement>().TmTarget = TmTarget;
        Go.transform.SetParent(transform);
        m_iCounter++;
        // Each spawn raises the Zombies_Logic counts that NextWave compares against the child
        // count.
        ZombieLogicClass.m_iSpawnedZombies++;
        ZombieLogicClass.m_iZombiesToKill++;

    }

    /// <summary>
    /// Each threshold is an inclusive upper bound on the 0–49 draw; a draw above every threshold
    /// returns 0.
    /// </summary>
    int RandomZombietype(int first = 0, int second = 0, int third = 0) {
        int numbertoreturn = Random.Range(0, 50);

        if (numbertoreturn <= first) return 0;
        if (numbertoreturn > first && numbertoreturn <= second) return 1;
        if (numbertoreturn > second && numbertoreturn <= third) return 2;

        return 0;

    }

    GameObject ReturnZombieToSpawn(int zombieType) {
        switch (zombieType) {
            case 0:
                return m_GoStandardZombies[Random.Range(0, m_GoStandardZombies.Length)];
            case 1:
                return m_GoExplodingZombies[Random.Range(0, m_GoExplodingZombies.Length)];
            default:
                Debug.Log("ERROR CANT RETURN ZOMBIE TO SPAWN!");
                return null;
        }
    }

    void ZombieLogic() {
        // The count is computed before spawning, and the UI is redrawn only after the new zombies
        // are counted.
        CalculateZombieToSpawn();
        SpawnZombies();
        DrawUi.Draw();
    }
    void ShopPause() {
        // Runs the next round once: PauseTimer sets the flag, and this clears it before spawning.
        if (g_bEndPause) {

            g_bEndPause = false;
            ZombieLogic();
        }
    }
    IEnumerator NextWave() {
        float timer = 0.0f;
        while (true) {
            // The -1 leaves out the HealthBars child. Any mismatch between the to-kill count and
            // that child count marks the batch as done.
            if (ZombieLogicClass.m_iZombiesToKill != transform.childCount - 1) {
                ZombieLogicClass.g_bZombiesKilled = true;
            }
            if (!g_bEndPause && ZombieLogicClass.g_bZombiesKilled) {
                // Leftover zombies go through Zombie_Main.Destroy, which skips DeductDead, so they
                // give no rewards and trigger no explosions.
                if (transform.childCount != 1) {
                    for (int i = 0; i < transform.childCount; i++) {
                        Debug.Log(transform.GetChild(i).transform.name);
                        if (transform.GetChild(i).tag == "Zombie") {
                            transform.GetChild(i).GetComponent<Zombie_Main>().Destroy();
                        }
                    }
                }
                DrawUi.Draw();

                if (m_bWaves) {
                    if (m_iWaves == m_iActualWave) {
                        PauseTimer();
                    }
                    else {
                        // Advances 0.5 per tick. It shows 3 at 0.5, 2 at 1.0–1.5 and 1 at 2.0–2.5,
                        // then spawns the next batch at 3.0, three seconds after the last one
                        // ended.
                        timer += 0.5f;
                        if (timer < 4.0f && timer >= 3.0f) {
                            timer = 0;
                            ZombieLogicClass.g_bZombiesKilled = false;
                            SpawnZombies();
                            m_iActualWave++;
                            GetComponent<Spawner_Draw>().WaveTimerShow(0, false);
                        }
                        else if (timer < 3.0f && timer >= 2.0f) {
                            GetComponent<Spawner_Draw>().WaveTimerShow(1, false);
                        }
                        else if (timer < 2.0f && timer >= 1.0f) {
                            GetComponent<Spawner_Draw>().WaveTimerShow(2, false);
                        }
                        else if (timer < 1.0f && timer >= 0.0f) {
                            GetComponent<Spawner_Draw>().WaveTimerShow(3, false);
                        }
                    }
                }
                else {
                    PauseTimer();
                }
            }
            yield return new WaitForSeconds(0.5f);

        }
    }

    void PauseTimer() {
        // Each tick adds 0.5 s. The first tick shows 15, opens the pause and shows the round and
        // shop buttons. Each later number stays for two ticks, down to 1 at 14.0–14.5. The next
        // round starts at 15.0 (thirty ticks) or as soon as g_bNextRound is set.
        m_fPauseTimer += 0.5f;
        if (m_fPauseTimer >= 15.0f || g_bNextRound) {
            g_bPause = false;
            g_bNextRound = false;
            m_iActualWave = 1;
            m_fPauseTimer = 0.0f;
            ZombieLogicClass.g_iRound++;
            ZombieLogicClass.g_bZombiesKilled = false;
            // Must be set before ShopPause, which otherwise does nothing; ShopPause then runs
            // ZombieLogic for the new round.
            g_bEndPause = true;
            ShopPause();
            GetComponent<Spawner_Draw>().WaveTimerShow(0, true);
            DrawUi.ShowRoundAndShopButtons(false);
        }
        else if (m_fPauseTimer < 15.0f && m_fPauseTimer >= 14.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(1, true);
        }
        else if (m_fPauseTimer < 14.0f && m_fPauseTimer >= 13.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(2, true);
        }
        else if (m_fPauseTimer < 13.0f && m_fPauseTimer >= 12.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(3, true);
        }
        else if (m_fPauseTimer < 12.0f && m_fPauseTimer >= 11.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(4, true);
        }
        else if (m_fPauseTimer < 11.0f && m_fPauseTimer >= 10.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(5, true);
        }
        else if (m_fPauseTimer < 10.0f && m_fPauseTimer >= 9.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(6, true);
        }
        else if (m_fPauseTimer < 9.0f && m_fPauseTimer >= 8.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(7, true);
        }
        else if (m_fPauseTimer < 8.0f && m_fPauseTimer >= 7.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(8, true);
        }
        else if (m_fPauseTimer < 7.0f && m_fPauseTimer >= 6.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(9, true);
        }
        else if (m_fPauseTimer < 6.0f && m_fPauseTimer >= 5.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(10, true);
        }
        else if (m_fPauseTimer < 5.0f && m_fPauseTimer >= 4.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(11, true);
        }
        else if (m_fPauseTimer < 4.0f && m_fPauseTimer >= 3.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(12, true);
        }
        else if (m_fPauseTimer < 3.0f && m_fPauseTimer >= 2.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(13, true);
        }
        else if (m_fPauseTimer < 2.0f && m_fPauseTimer >= 1.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(14, true);
        }
        else if (m_fPauseTimer < 1.0f && m_fPauseTimer >= 0.0f) {
            GetComponent<Spawner_Draw>().WaveTimerShow(15, true);
            g_bPause = true;
            DrawUi.ShowRoundAndShopButtons(true);
        }
    }
}
