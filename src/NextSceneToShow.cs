/*
 * Switches to the MainMenu scene as soon as game time, in seconds since start, reaches t.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextSceneToShow : MonoBehaviour
{
    public float t;
    void Update()
    {
        if (Time.time >= t)
            SceneManager.LoadScene("MainMenu");
    }
}
