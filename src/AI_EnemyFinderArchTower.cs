using UnityEngine;

public class AI_EnemyFinderArchTower : AI_EnemyFinderSniper
{
    public GameObject bullet;
    public Transform instPosition;

    /// <summary>
    /// Spawns the arrow with no rotation at instPosition. The arrow turns to the player by itself,
    /// so it is its own shooter: the tower's facing would flip its aim.
    /// </summary>
    public void ShotProjectile()
    {
        GameObject b = Instantiate(bullet, instPosition.position, Quaternion.identity);
        b.GetComponent<AIArrow>().Setup(b.transform);
    }
}
