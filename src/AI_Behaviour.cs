/*
 * Handles an enemy's death. die marks it dead once and removes its moving and finder components so
 * it stops patrolling and attacking. Shortly after, it picks a death animation from the side the
 * attacker stands on.
 */
using DG.Tweening;
using UnityEngine;

public class AI_Behaviour : MonoBehaviour
{
    public Animator anim;
    public AI_Moving moving;
    public AI_EnemyFinder finder;
    public bool dead;

    Vector3 attacker;

    // Update is called once per frame
    void Update()
    {
        if (dead)
        {
            return;
        }
    }

    public void die(Vector3 _attacker)
    {
        // Later calls are ignored.
        if (!dead)
        {
            dead = true;
            attacker = _attacker;
            if (moving != null)
            {
                Destroy(moving);
            }
            if (finder != null)
            {
                Destroy(finder);
            }

            Invoke("DieAnimation", 0.025f);
        }
    }

    void DieAnimation()
    {
        // If the attacker is to the left and the enemy faces right (positive x scale), DieBack
        // plays; equal x positions set no trigger.
        if(transform.position.x > attacker.x)
        {
            if(transform.localScale.x > 0)
            {
                anim.SetTrigger("DieBack");
            }
            else
            {
                anim.SetTrigger("DieFront");
            }
        }
         else if(transform.position.x < attacker.x)
        {
            if(transform.localScale.x > 0)
            {
                anim.SetTrigger("DieFront");
            }
            else
            {
                anim.SetTrigger("DieBack");
            }
        }
    }
}
