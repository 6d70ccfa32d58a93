/*
 * Casts a ray each frame along the way the enemy faces while active. When the ray hits an object
 * tagged Player and an IAttack component exists, the enemy turns toward the player, stops
 * patrolling, deactivates itself and starts the attack. The attack reports back through
 * isPlayerStillOnTarget and ReturnToMove, which resumes both the search and AI_Moving.
 */
using DG.Tweening;
using UnityEngine;

public class AI_EnemyFinder : MonoBehaviour
{
    public AI_Moving moving;
    public bool isActive;
    public float distance;
    public LayerMask layer;

    Ray ray;
    RaycastHit info;

    public IAttack attack;
    public Animator anim;

    public float isAttacking;


    private void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        attack = GetComponent<IAttack>();
    }

    private void Update()
    {
        if (isActive)
        {
            Debug.DrawRay(transform.position, Mathf.Sign(transform.localScale.x) * transform.right);

            if (Physics.Raycast(transform.position, Mathf.Sign(transform.localScale.x) * transform.right, out info, distance)
                && info.transform.gameObject.tag == "Player"
                && attack != null)
            {
                // The x-scale sign is the facing, with 2.5 as the fixed scale; a player at larger
                // x gives scale (2.5, 2.5, 2.5).
                transform.localScale = new Vector3(Mathf.Sign(info.transform.position.x - transform.position.x), 1, 1) * 2.5f;
                moving.isActivated = false;
                isActive = false;
                attack.PerformAttack();
            }
        }

    }

    public bool isPlayerStillOnTarget()
    {
        if (Physics.Raycast(transform.position, Mathf.Sign(transform.localScale.x) * transform.right, out info, distance)
                && info.transform.tag == "Player")
        {
            Debug.Log("player still on target!");
            return true;
        }
        Debug.Log("player not on target!");
        return false;
    }

    public void ReturnToMove()
    {
        isActive = true;
        moving.isActivated = true;
    }
}
