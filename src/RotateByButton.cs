/*
 * Rotates a platform, by default this object, to the next euler angle in Rotations each time
 * StartRotate runs. Move turns it at speed degrees per second, once per frame, until it matches
 * the target. It then advances IndexTarget and stops, so each call moves exactly one waypoint.
 * While Moving is set, further calls are ignored.
 */
using System.Collections;
using UnityEngine;

public class RotateByButton : MonoBehaviour
{
    public Vector3[] Rotations;
    public GameObject platform;
    public int IndexTarget;
    public bool Moving;
    public bool ReturnToFirstWhenFinished;
    public float speed = 2f;
    // Use this for initialization
    void Start()
    {
        if (platform == null)
            platform = this.gameObject;
    }

    public void StartRotate()
    {
        if (!Moving)
        {
            Moving = true;
            // The coroutine is started by name, so it must stay named Move.
            StartCoroutine("Move");

        }
    }

    public void StopRotate()
    {
    }

    public IEnumerator Move()
    {
        while (Moving)
        {
            Quaternion rot = platform.transform.rotation;
            // Only an exact match of euler angles counts as arrival; they come back normalised, so
            // the target is normalised the same way.
            if (rot.eulerAngles != Quaternion.Euler(Rotations[IndexTarget]).eulerAngles)
                platform.transform.rotation = Quaternion.RotateTowards(Quaternion.Euler(platform.transform.rotation.eulerAngles), Quaternion.Euler(Rotations[IndexTarget]), speed * Time.deltaTime);
            else
            {
                IndexTarget++;
                if (IndexTarget >= Rotations.Length)
                    IndexTarget = ReturnToFirstWhenFinished ? 0 : IndexTarget - 2;
                // With a single rotation, 0 becomes 1 and then -1, and this clamps it back to 0.
                if (IndexTarget < 0)
                    IndexTarget = 0;

                Moving = false;
                yield break;
            }
            yield return null;
        }
    }
}
