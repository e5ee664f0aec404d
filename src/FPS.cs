/*
 * Every half second writes an FPS figure to the Text on the same object. The figure is 1 /
 * Time.deltaTime of the single frame in which the coroutine resumes, not an average.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {
    Text fps;
    // Use this for initialization
    void Start() {
        fps = GetComponent<Text>();
        StartCoroutine(showFps());
    }

    IEnumerator showFps() {
        while (true) {
            fps.text = "FPS: " + (1 / Time.deltaTime).ToString("0.0");
            yield return new WaitForSeconds(0.5f);
        }
    }
}
