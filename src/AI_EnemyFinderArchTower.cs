using UnityEngine;

public class AI_EnemyFinderArchTower : AI_EnemyFinderSniper
{
    public GameObject bullet;
    public Transform instPosition;

    /// <summary>
    /// Spawns the arrow with no rotation at instPosition.
    /// </summary>
    public void ShotProjectile()
    {
        Instantiate(bullet, instPosition.position, Quaternion.identity);
    }
}
