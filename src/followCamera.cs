using UnityEngine;

public class followCamera : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        // Keeps a fixed world-space offset from the player; the player's rotation is ignored.
        transform.position = player.position + offset;
    }
}
