/*
 * Shows or hides the wave countdown text and its skip hint. Start hides both, and WaveTimerShow
 * toggles them from the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;
 
    public class Spawner_Draw: MonoBehaviour
    {
        private Text m_TxtWaveTimer;

        void Start()
        {
            // Found by object name, so these objects must exist in the scene. Start must also run
            // before WaveTimerShow.
            m_TxtWaveTimer = GameObject.Find("Wave_Timer_Text").GetComponent<Text>();
            m_TxtWaveTimer.enabled = false;
            GameObject.Find("Wave_Timer_Skip_Text").GetComponent<Text>().enabled = false;
        }

        #region Wave Timer

        public void WaveTimerShow(float m_fWaveTimer, bool round = true)
        {
            // A positive time shows the raw float with a round or wave label; for example, 3.5
            // with round false reads "Next wave: 3.5". Zero or below hides both texts.
            if (m_fWaveTimer > 0)
            {
                m_TxtWaveTimer.enabled = true;
                GameObject.Find("Wave_Timer_Skip_Text").GetComponent<Text>().enabled = true;
                if(round) m_TxtWaveTimer.text = "Next round: " + m_fWaveTimer;
                else m_TxtWaveTimer.text = "Next wave: " + m_fWaveTimer;
            }
            else
            {
                m_TxtWaveTimer.text = "Powodzenia!";
                m_TxtWaveTimer.enabled = false;
                GameObject.Find("Wave_Timer_Skip_Text").GetComponent<Text>().enabled = false;
            }
        }
             
        #endregion
    }
