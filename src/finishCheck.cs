/*
 * Touching a Finish-tagged object shows the end-level panel and freezes time until a menu button
 * restores it.
 */
using UnityEngine;

public class finishCheck : MonoBehaviour
{
    public GameObject endLevelMenu;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Finish"){
            endLevelMenu.SetActive(true);
            Time.timeScale = 0f;
        }
    }
}
