/*
 * Starts the linked spikes sequence whenever any collider enters this trigger.
 */
using UnityEngine;

public class SpikeTrigger : MonoBehaviour
{

    public SpikesController controller;
    void OnTriggerEnter(Collider coll)
    {
        controller.StartMoving();
    }
}
