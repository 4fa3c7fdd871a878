/*
 * Exit button logs a message, then quits the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    public void ExitGame()
    {
        print("вы вышли из игры");
        Application.Quit();
    }
}
