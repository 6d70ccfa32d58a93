/*
 * Tracks whether the player is inside this trigger and where, for the sniper to aim at. The
 * position is refreshed on every physics step while inside and reset to zero on exit.
 */
using UnityEngine;

public class PlayerDetectionTrigger : MonoBehaviour
{
    public bool isPlayerTouching;
    public Vector3 playerPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Moves the zone to the negated z of its parent, keeping x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, -transform.parent.position.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            isPlayerTouching = true;
            playerPosition = other.transform.position;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayerTouching = false;
            playerPosition = Vector3.zero;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isPlayerTouching = true;
            playerPosition = other.transform.position;
        }
    }
}
