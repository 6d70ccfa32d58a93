/*
 * Implements an attack loop for AI_EnemyFinder. PerformAttack plays the Shot animation, and after
 * timeFinish seconds it checks whether the player is still in the ray. If so it shoots again;
 * otherwise it hands control back to the finder. CheckHitbox does the damage: it costs the player
 * a life and a point and respawns them, or shows the GameOver prefab when no continue is left.
 */
using UnityEngine;

public class SimpleShot : MonoBehaviour, IAttack
{
    public AI_EnemyFinder finder;
    public float timeFinish;
    public void PerformAttack()
    {
        Debug.Log("attack performed!");
        finder.anim.SetBool("Walking", false);
        finder.anim.SetTrigger("Shot");
        // Invoke finds AttackEnded by name, so renaming that method breaks the loop.
        Invoke("AttackEnded",timeFinish);
    }

    public void AttackEnded()
    {
        if (finder.isPlayerStillOnTarget())
        {
            Debug.Log("shot again!");
            PerformAttack();
        }
        else
        {
            finder.ReturnToMove();
        }
    }

    /// <summary>
    /// The ray goes the way the shooter faces, as the finder's does.
    /// </summary>
    public void CheckHitbox(float distance)
    {
        RaycastHit info;

        if (Physics.Raycast(transform.position, Mathf.Sign(transform.localScale.x) * transform.right, out info, distance)
       && info.transform.tag == "Player")
        {
            Debug.Log("hited player!");

            if (InSceneLevelSwitcher.Get())
            {
                if (GameController.instance != null)
                {
                    GameController.instance.TakeLife();
                    GameController.instance.CurrentScore--;
                    if (!GameController.instance.CanContinue())
                    {
                        InSceneLevelSwitcher.Get().Respawn();

                        //закінчилась гра печалбіда
                        Instantiate(Resources.Load<GameObject>("GameOver"), Vector3.zero, Quaternion.identity);
                        // Returns so the respawn below does not run a second time.
                        return;
                    }

                }
                InSceneLevelSwitcher.Get().Respawn();

            }
        }
    }
}
