/*
 * Button handlers for the end-of-level panel: each loads a scene (the next build index, or index
 * 0), then resets the time scale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endLevelMenu : MonoBehaviour
{
    void Update()
    {
        
    }

    public void nextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        Time.timeScale = 1f;
    }

    public void menu()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1f;
    }
}
