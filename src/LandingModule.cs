/*
 * Plays a front roll when the character lands after a fast fall. IsApplicable compares the
 * grounded state with the previous call's and fires when the previous velocity exceeds 25,
 * recording the start time and the horizontal direction. CanEnd then drives the roll, pushing the
 * collider sideways until the roll time has passed.
 */
using UnityEngine;

public class LandingModule : GroundedAnimatedAbilityModule
{
    public Vector3 vNow;
    public Vector3 vPrevious;
    public Vector3 vLate;
    public float moveDirection;
    public float time;
    public float timeStarted;
    public float timeStartMoving;
    public float speed = 0.05f;
    public bool wasGrounded;
    public float direction;
    void Start()
    {
        wasGrounded = true;

        time = 0.54f;
        timeStartMoving = 0.05f;
    }
    public override bool IsApplicable()
    {
        vPrevious = m_ControlledCollider.GetPreviousVelocity();
        vNow = m_ControlledCollider.GetVelocity();
        // Fires on the first grounded call after an airborne one. Returning early leaves
        // wasGrounded false; the next call, which m_IsActive blocks, refreshes it.
        if (!m_IsActive && m_ControlledCollider.IsGrounded() && !wasGrounded && vPrevious.magnitude>25f)
        {
            timeStarted = Time.time;
            // Mathf.Sign returns 1 for zero, so a purely vertical landing rolls toward positive x.
            direction = Mathf.Sign(vPrevious.x);
            return true;
        }
        wasGrounded = m_ControlledCollider.IsGrounded();
        return false;

    }
    public override bool CanEnd()
    {
        // With the defaults, a roll started at t = 10 pushes by direction * 2.2 on each call
        // between 10.05 and 10.54, then ends on the first call after 10.54.
        if (Time.time < timeStarted + time)
        {
            if(Time.time > timeStarted + timeStartMoving)
            {
                m_CharacterController.TryAligningWithGround();
                m_ControlledCollider.UpdateWithVelocity(new Vector3(direction * 2.2f, 0, 0));
                m_CharacterController.TryAligningWithGround();
            }
            return false;
        }
        return true;
    }
    public override string GetSpriteState()
    {
        return "FrontRoll";
    }

    public Vector3 landingVelocity()
    {
        return Vector3.zero;
    }
}
