/*
 * Patrols between the left and right points in FixedUpdate while activated. On reaching the target
 * it waits timeToWait seconds, then swaps the target and walks on with the Walking animation.
 * Finders turn isActivated off to stop it during attacks.
 */
using UnityEngine;

public class AI_Moving : MonoBehaviour
{
    Animator anim;
    public bool isActivated;
    public bool needChangeTarget;
    public Transform left, right;
    public float speed;
    public float timeToWait;
    public float timeCanMove;

    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (isActivated)
        {
            // Exact equality works because MoveTowards lands exactly on the target;
            // needChangeTarget keeps the wait timer from restarting each step.
            if (transform.position == target.position && !needChangeTarget)
            {
                needChangeTarget = true;
                timeCanMove = Time.time + timeToWait;
            }

            if (Time.time >= timeCanMove)
            {
                if (needChangeTarget)
                {
                    target = (target == left) ? right : left;
                    needChangeTarget = false;
                }
                transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.fixedDeltaTime);
                transform.localScale = new Vector3(Mathf.Sign(target.position.x - transform.position.x), 1, 1) * 2.5f;
                anim.SetBool("Walking", true);
            }
            else
            {
                // While waiting, it faces left when heading to the left point and right otherwise.
                transform.localScale = new Vector3((target == left) ? -1 : 1, 1, 1) * 2.5f;
                anim.SetBool("Walking", false);
            }
        }
    }

    /// <summary>
    /// Swaps the target at once if a swap is pending and faces the new target without waiting out
    /// the timer.
    /// </summary>
    public void CheckFlip()
    {
        if (needChangeTarget)
        {
            target = (target == left) ? right : left;
            needChangeTarget = false;
            transform.localScale = new Vector3((target == left) ? -1 : 1, 1, 1) * 2.5f;
        }
    }
}
