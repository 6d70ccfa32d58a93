/*
 * A projectile gets one impulse from velocity when it starts, and removes itself when its lifetime
 * ends or on its first trigger contact after a short grace period.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    private Rigidbody rig;
    public float destructionTime;
    public Vector3 velocity;
    public float ignoreCollisionTime = 0.1f;

    private float _timeToDestroy;
    private float _timeSpawned;

    // Start is called before the first frame update
    void Start()
    {
        _timeSpawned = Time.time;

        rig = GetComponent<Rigidbody>();
        _timeToDestroy = Time.time + destructionTime;
        rig.AddForce(velocity, ForceMode.Impulse);
    }

    void FixedUpdate()
    {
        if (Time.time >= _timeToDestroy)
        {
            DestroyImmediate(gameObject);
        }
    }


    private void OnTriggerEnter(Collider coll)
    {
        // Contacts within ignoreCollisionTime of spawning are skipped; with the default 0.1 and a
        // spawn at 3.0, hits before 3.1 are ignored.
        if (Time.time < ignoreCollisionTime + _timeSpawned)
        {
            return;
        }
        transform.gameObject.layer = LayerMask.NameToLayer("IgnorePlayer");

        Destroy(gameObject);
    }
}
