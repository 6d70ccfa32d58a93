/*
 * Describes a zipline. Start caches the unit direction from start to end and this object's
 * collider; ZiplineModule reads these along with offset and speedStep.
 */
using UnityEngine;

public class Zipline : MonoBehaviour
{

    public Transform start;
    public Transform end;
    public float speedStep;
    public float maxSpeed;
    public int direction;

    public Vector3 dir;
    public Vector3 offset;

    public Collider collider;

    // Use this for initialization
    void Start()
    {
        dir = end.position - start.position;
        // Dividing by the length gives a unit vector; for example, (3,4,0) becomes (0.6,0.8,0).
        dir = dir / dir.magnitude;
        collider = GetComponent<Collider>();
    }
}
