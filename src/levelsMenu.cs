/*
 * Level-select buttons, each loading a fixed build index from 1 to 5; index 0 is the scene the
 * other menus return to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelsMenu : MonoBehaviour
{
    public void PlayLevel1()
    {
        SceneManager.LoadScene(1);
    }

    public void PlayLevel2()
    {
        SceneManager.LoadScene(2);
    }

    public void PlayLevel3()
    {
        SceneManager.LoadScene(3);
    }

    public void PlayLevel4()
    {
        SceneManager.LoadScene(4);
    }

    public void PlayLevel5()
    {
        SceneManager.LoadScene(5);
    }
}
