/*
 * Escape toggles a pause panel; the static flag tracks which state is showing, and the menu button
 * clears it because static fields outlive scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseMenu : MonoBehaviour
{
    public static bool gameIsPaused;
    public GameObject pauseMenuUI;
    float timeScaleBeforePause = 1f;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)){
            if(gameIsPaused){
                resume();
            }
            else{
                pause();
            }
        }
    }

    void resume(){
        pauseMenuUI.SetActive(false);
        Time.timeScale = timeScaleBeforePause;
        gameIsPaused = false;
    }

    void pause(){
        pauseMenuUI.SetActive(true);
        // Saved before zeroing so that resuming restores the prior scale, which may already be 0
        // after a finish.
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0f;
        gameIsPaused = true;
    }

    public void menu(){
        SceneManager.LoadScene(0);
        Time.timeScale = 1f;
        gameIsPaused = false;
    }

    public void Continue(){
        resume();
    }
}
