/*
 * Moves a spike between its start position and the target's position, both captured in Start.
 * startMoving sends it out and schedules ReturnToCenter after returnTime. ReturnToCenter brings it
 * back and schedules ReadyToMove after moveAgainTime, which leaves it idle until started again.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    public Transform target;
    public float speed;
    public bool move;
    public bool returnToZero;
    public float returnTime;
    public float moveAgainTime;
    Vector3 initialPosition;
    Vector3 finalPosition;

    void Start()
    {
        initialPosition = this.transform.position;
        finalPosition = target.position;
    }

    void FixedUpdate()
    {
        // Returning is checked first, so it wins if both flags are set. At speed 4 and a fixed
        // step of 0.02, the spike moves 0.08 units per step.
        if (returnToZero)
            this.transform.position = Vector3.MoveTowards(this.transform.position, initialPosition, speed * Time.fixedDeltaTime);
        else if (move)
            this.transform.position = Vector3.MoveTowards(this.transform.position, finalPosition, speed * Time.fixedDeltaTime);
    }

    public void startMoving()
    {
        returnToZero = false;
        move = true;
        Invoke("ReturnToCenter", returnTime);
    }

    public void ReturnToCenter()
    {
        returnToZero = true;
        move = false;
        Invoke("ReadyToMove", moveAgainTime);
    }

    public void ReadyToMove()
    {
        returnToZero = false;
    }
}
