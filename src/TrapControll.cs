/*
 * Spins a trap about z on each physics step when enabled; a positive speed flips its y scale at
 * start, mirroring it.
 */
using UnityEngine;

public class TrapControll : MonoBehaviour
{
    public bool rotationInStart;
    public float speed_rotation = -5.0f;

    void Start()
    {
        if (speed_rotation > 0) {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, -gameObject.transform.localScale.y, 1); }
    }
    void FixedUpdate()
    {
        if (rotationInStart) gameObject.transform.Rotate(0.0f, 0.0f, speed_rotation);
    }
}
