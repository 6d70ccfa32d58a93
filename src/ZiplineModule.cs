/*
 * Rides a zipline while the character is within radius of any collider on mask. On first contact,
 * the character snaps onto the zipline's collider, and each fixed step then moves it along the
 * line. The ride ends, and state resets, once nothing is in range.
 */
using UnityEngine;

public class ZiplineModule :GroundedControllerAbilityModule
{
    public LayerMask mask;
    public Zipline zipline;
    public float radius;
    public bool wasActive;
    public override bool IsApplicable()
    {
        Collider[] cColliders = Physics.OverlapSphere(m_CharacterController.transform.position, radius, mask, QueryTriggerInteraction.Collide);
        if (cColliders.Length > 0)
        {
            // The first overlapping collider decides which zipline is used, so this can switch
            // lines mid-ride.
            zipline = cColliders[0].GetComponent<Zipline>();
            // wasActive makes the snap happen once per ride; later checks only confirm the
            // character is still in range.
            if(!wasActive)
            {
                // The snap uses the closest point on the zipline's collider to the character, plus
                // the zipline's offset.
                m_ControlledCollider.SetPosition(zipline.collider.ClosestPoint(m_ControlledCollider.transform.position)+zipline.offset);
                wasActive = true;
            }
            return true;
        }
        return false;
    }
    public override void FixedUpdateModule()
    {
        // Already scaled by the step: with speedStep 10 and a fixed step of 0.02, the character
        // moves 0.2 units along dir.
        Vector3 vel = zipline.dir*zipline.speedStep*Time.fixedDeltaTime;
        m_ControlledCollider.UpdateWithVelocity(vel);
    }
    public override bool CanEnd()
    {
        Collider[] cColliders = Physics.OverlapSphere(m_CharacterController.transform.position, radius, mask, QueryTriggerInteraction.Collide);
        if (cColliders.Length == 0)
        {
            zipline = null;
            Debug.Log("ended");
            wasActive = false;
            return true;
        }
        return false;
    }
    public override string GetSpriteState()
    {
        return "Zipline";
    }
}
