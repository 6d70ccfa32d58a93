/*
 * Runs a sniper that shoots only while a SniperFinderActivatorArea has registered itself here and
 * that area's detection zone holds the player. Meanwhile a line is drawn from the sniper to the
 * player. At most once per shotDelay, the sniper faces the area's side, stops walking and triggers
 * the Shot animation. When the player leaves the zone, patrolling resumes and the line collapses
 * to the origin.
 */
using UnityEngine;

public class AI_EnemyFinderSniper : MonoBehaviour
{
    public Animator anim;
    public SniperFinderActivatorArea finderActivatorArea;
    public AI_Moving moving;

    public float shotDelay;
    public float timeNextShot;

    public LineRenderer line;
    public Transform lineRendereStartPoint;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        moving = GetComponent<AI_Moving>();
    }

    // Update is called once per frame
    void Update()
    {
        // The area sets and clears this field from its own triggers.
        if (finderActivatorArea != null && finderActivatorArea.isSniperTouching)
        {
            if (finderActivatorArea.detectionZone.isPlayerTouching)
            {
                line.SetPosition(0, lineRendereStartPoint.position);
                line.SetPosition(1, finderActivatorArea.detectionZone.playerPosition);
                if(Time.time >= timeNextShot)
                {
                    timeNextShot = Time.time + shotDelay;
                    transform.localScale = new Vector3(finderActivatorArea.scale,1,1) * 2.5f;
                    moving.isActivated = false;
                    anim.SetBool("Walking", false);
                    anim.SetTrigger("Shot");
                }
            }
            else
            {
                moving.isActivated = true;
                line.SetPosition(0, Vector3.zero);
                line.SetPosition(1,Vector3.zero);
            }
        }
    }

    public void Activated()
    {

    }
}
