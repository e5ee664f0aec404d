/*
 * Exposes quitting the application and loading a scene by its build index.
 */
using UnityEngine;

public class Scenes_Loader : MonoBehaviour {
    public void Exit()
    {
        Application.Quit();
    }
    public void LoadScene(int id)
    {
        Application.LoadLevel(id);
    }
}
