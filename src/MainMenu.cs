/*
 * PlayGame loads the scene after the active one in build order; QuitGame closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // load the current scene index + 1
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
