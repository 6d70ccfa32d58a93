/*
 * Swings every object in toBeRotated through the waypoints in rotations, all aiming at the shared
 * rotations[index] at that waypoint's speed in degrees per second. When an object reaches it, that
 * object waits timeToWait seconds and the shared index moves on, bouncing between the ends. With
 * three waypoints the order is 0, 1, 2, 1, 0, 1.
 */
using UnityEngine;
using System.Collections;

public class SwayingAxe : MonoBehaviour
{

    public int index;
    public int direction;
    public SwayingStructure[] rotations;
    public GameObject[] toBeRotated;
    public int[] indexes;
    public bool[] canRotate;
    // Use this for initialization
    void Start()
    {
        direction = 1;
        canRotate = new bool[toBeRotated.Length];
        for (int i = 0; i < canRotate.Length; i++)
        {
            canRotate[i] = true;
            // Every object starts at waypoint 0, so with index 0 the first step registers an
            // arrival at once and moves on to 1.
            toBeRotated[i].transform.rotation = Quaternion.Euler(rotations[0].euler);
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < toBeRotated.Length; i++)
        {
            if (canRotate[i])
                toBeRotated[i].transform.rotation = Quaternion.RotateTowards(toBeRotated[i].transform.rotation, Quaternion.Euler(rotations[index].euler), rotations[index].Speed * Time.fixedDeltaTime);
            // Arrival means the exact euler angles match; they come back normalised, so the stop is
            // normalised the same way.
            if (toBeRotated[i].transform.rotation.eulerAngles == Quaternion.Euler(rotations[index].euler).eulerAngles)
            {
                canRotate[i] = false;
                StartCoroutine(SetRotate(i));
                // At either end, the method returns at once, so later objects are not moved or
                // checked until the next step.
                if (index == rotations.Length - 1)
                {
                    direction = -1;
                    index += direction;
                    return;
                }
                else if (index == 0)
                {
                    direction = 1;
                    index += direction;
                    return;
                }
                else
                    index += direction;

            }

        }
    }
    IEnumerator SetRotate(int i)
    {
        // The wait is read when the coroutine starts, before index changes, so it uses the pause
        // of the waypoint just reached.
        yield return new WaitForSeconds(rotations[index].timeToWait);
        canRotate[i] = true;
    }
}


[System.Serializable]
public class SwayingStructure
{
    public Vector3 euler;
    public float timeToWait;
    public float Speed;
    public bool canRotate;
}
