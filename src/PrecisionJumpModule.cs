/*
 * Catches the character on a precision-jump spot and launches it after a timed input. IsApplicable
 * finds a spot under the character's feet, snaps the character onto it, stops it and spawns the
 * quick-time UI. FixedUpdateModule arms the jump when that UI reports input. CanEnd launches with
 * the spot's velocity, destroys the UI and blocks re-entry for safeTime.
 */
using UnityEngine;

public class PrecisionJumpModule : GroundedControllerAbilityModule
{
    public PrecisionJumpSpot spot;
    public LayerMask mask;
    public bool canEnd;
    public float jumpCacheTime = 0.15f;
    public float endTime;
    public JumpQuickTimeEvent quickEvent;
    public GameObject ui;
    public GameObject _instance;
    private float timeCanBeActive;
    public float safeTime = 0.15f;
    public override bool IsApplicable()
    {
        if(Time.time < timeCanBeActive)
        {
            return false;
        }
        // The sphere sits half the collider length below the character's position; for a length of
        // 2 that is 1 unit lower, with a radius of 0.35.
        Collider[] cColliders = Physics.OverlapSphere(m_CharacterController.transform.position - new Vector3(0, m_ControlledCollider.GetLength()/2, 0), 0.35f, mask, QueryTriggerInteraction.Collide);
        if (cColliders.Length > 0 && !m_IsActive)
        {
            spot = cColliders[0].transform.GetComponent<PrecisionJumpSpot>();
            // Adding half the length back puts the character's centre above the stand point, so
            // the feet rest on it.
            m_CharacterController.SetPosition(spot.standPosition.position + new Vector3(0, m_ControlledCollider.GetLength() / 2, 0));
            m_ControlledCollider.SetVelocity(Vector2.zero);
            canEnd = false;
            _instance = GameObject.Instantiate(ui, Vector3.zero, Quaternion.identity);
            quickEvent  = _instance.GetComponent<JumpQuickTimeEvent>();
            return true;
        }

        return false;
    }
    public override void FixedUpdateModule()
    {
        if (quickEvent.CheckInput() && m_IsActive)
        {
            // Each input pushes the launch back to jumpCacheTime after the latest press.
            endTime = Time.time + jumpCacheTime;
            canEnd = true;
        }
    }

    public override bool CanEnd()
    {
        if(canEnd && Time.time > endTime)
        {
            // Facing comes from the sign of scale.x, and converting the spot's Vector3 to Vector2
            // drops z. A zero velocity keeps the module active.
            Vector2 vel = m_CharacterController.scale.x > 0 ? spot.velocityRight : spot.velocityLeft;
            if(vel == Vector2.zero)
            {
                return false;
            }
            // A factor strictly between -0.45 and 0.45 (for example 0.3) gives 60% of the
            // velocity, while 0.5 gives the full velocity.
            m_ControlledCollider.UpdateWithVelocity(quickEvent.factor > -0.45f && quickEvent.factor<0.45f? vel * 0.6f : vel);
            Destroy(_instance);
            timeCanBeActive = Time.time + safeTime;
            return true;
        }
        return false;
    }
    public override string GetSpriteState()
    {
        return canEnd ? "PrecJump" : "PrecJumpIdle";
    }

}
