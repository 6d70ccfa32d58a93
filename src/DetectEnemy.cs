/*
 * Makes the player's dash lethal. enableCollision turns on damage, the dash flag and a long ghost
 * trail for offset seconds. During that window, any Enemy-tagged trigger it touches dies with this
 * position as the attacker.
 */
using UnityEngine;

public class DetectEnemy : MonoBehaviour
{
    public bool canDamage;
    public float timeEnd;
    public float offset;
    public GroundedCharacterController cont;
    public GhostSprites ghost;

    void Start()
    {
        cont = FindObjectOfType<GroundedCharacterController>();
    }

    public void enableCollision()
    {
        ghost.TrailSize = 15;
        canDamage = true;
        cont.dash = true;
        timeEnd = Time.time + offset;
        Invoke("reset", offset + 0.03f);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (canDamage && coll.tag == "Enemy")
        {
            coll.transform.gameObject.GetComponent<AI_Behaviour>().die(transform.position);
        }
    }

    void reset()
    {
        // A dash started after this Invoke pushes timeEnd later, so the stale reset leaves that
        // dash running.
        if (timeEnd <= Time.time)
        {
            Invoke("resetTrail", 0.2f);
            canDamage = false;
            cont.dash = false;
        }
    }
    void resetTrail()
    {
        // A dash begun since then keeps its trail.
        if (timeEnd <= Time.time)
            ghost.TrailSize = 0;
    }
}
