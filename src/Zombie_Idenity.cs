/*
 * Names its object "Zombie" followed by the number the spawner passes in.
 */
using UnityEngine;

public class Zombie_Idenity : MonoBehaviour {
    public int g_iZombieIdenity;
    public string g_sZombieIdenity;
    public void SetIdenity(int idenity) {
        g_sZombieIdenity = "Zombie" + idenity;
        transform.name = g_sZombieIdenity;


    }
}
