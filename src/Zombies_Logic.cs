    /// <summary>
    /// Keeps the round's zombie counters. Each KilledZombie call updates the kill tallies, redraws
    /// the UI through DrawUi, and checks whether the round is over.
    /// </summary>
    [System.Serializable]
    public class Zombies_Logic
    {
        public int g_KilledZombies;
        public bool g_bZombieNavOptymalization;
        public bool g_bZombiesKilled = false;

        public Player_Draw_Ui DrawUi;

        public int m_iSpawnedZombies;
        public int m_iZombiesToKill;
        public int m_iKilledZombiesInThisRound;

        public int g_iRound = 1;

        public void KilledZombie()
        {
            m_iZombiesToKill--;
            m_iKilledZombiesInThisRound++;
            g_KilledZombies++;
            DeductZombies();
            DrawUi.Draw();
        }

        void DeductZombies()
        {
            // Example: 30 spawned and 20 killed leaves 10, which sets the flag. This class never
            // clears it.
            if (m_iSpawnedZombies > 25 && (m_iSpawnedZombies - m_iKilledZombiesInThisRound) <= 10)
            {
                g_bZombieNavOptymalization = true;
            }

            // When kills equal spawns, the round is marked cleared and both counters reset.
            // m_iZombiesToKill is not reset here.
            if (m_iKilledZombiesInThisRound == m_iSpawnedZombies)
            {
                g_bZombiesKilled = true;
                m_iSpawnedZombies = 0;
                m_iKilledZombiesInThisRound = 0;
            }
        }
    }
