/*
 * Keeps a zombie's health bar two units above the zombie and destroys the bar once the zombie is
 * gone. Every frame it scales the fill to the health fraction and shifts it left as it shrinks.
 */
using UnityEngine;

public class Enemy_Dynamic_Health_Bar : MonoBehaviour {
    [SerializeField]
    Transform m_TmHealth;
    public Transform m_mainTransform;
    Zombie_Main zombieMain;
    // Use this for initialization
    void Start() {
        zombieMain = m_mainTransform.GetComponent<Zombie_Main>();
    }

    // Update is called once per frame
    void Update() {
        if (m_mainTransform) {
            transform.position = m_mainTransform.position + Vector3.up * 2f;
        }
        else {
            Destroy(gameObject);
        }
        SetBar();
    }

    void SetBar() {
        if (m_TmHealth) {
            m_TmHealth.localScale = new Vector3(BarWidthX(zombieMain.m_iMaxhealth, zombieMain.g_iHealth, 1), 1, 1);
            m_TmHealth.localPosition = new Vector3(BarPosX(m_TmHealth.localScale.x, m_TmHealth.localPosition.x), 0, -0.01f);
        }
    }
    /// <summary>
    /// The shift is 5 × (1 − scale) to the left: 40 of 100 health gives scale 0.4 and x −3, and
    /// full health gives 0.
    /// </summary>
    float BarPosX(float actualScale, float position) {
        float i = 0;

        if (actualScale < 1) {
            i = 5 - actualScale * 5;
        }
        return -i;
    }
    float BarWidthX(int max, float actual, int barwidth = 0) {
        // actual is a float, so this yields the health fraction without integer truncation: 40 of
        // 100 gives 0.4.
        float counter = actual * 100 / max * 0.01f;
        return barwidth * counter;
    }
}
