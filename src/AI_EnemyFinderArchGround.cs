/*
 * Spawns an arrow at instPosition with this enemy as shooter, so the arrow flies the way the enemy
 * faces.
 */
using UnityEngine;

public class AI_EnemyFinderArchGround : AI_EnemyFinder
{
    public GameObject bullet;
    public Transform instPosition;

    public void ShotProjectile()
    {
        GameObject b = Instantiate(bullet, instPosition.position, Quaternion.identity);
        b.GetComponent<AIArrow>().Setup(transform);
    }
}
