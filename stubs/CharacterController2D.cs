// Plain stand-in for the 2D character-controller asset that the player is built on: a character
// that falls until it stands on a collider, runs its ability modules each fixed step, and is put
// back on its spawn point by the level switcher. Only what src/ calls.
using UnityEngine;

public class ControlledCapsuleCollider : MonoBehaviour
{
    public float length = 2f;
    Vector3 velocity, previousVelocity;

    public Vector3 GetVelocity() => velocity;
    public Vector3 GetPreviousVelocity() => previousVelocity;
    public float GetLength() => length;
    public void SetVelocity(Vector3 v) => velocity = v;
    public void SetPosition(Vector3 position) => transform.position = position;
    public bool IsGrounded() => GroundBelow(out _, 0.05f);

    /// <summary>A short ray down from the middle onto a collider that is not a trigger.</summary>
    internal bool GroundBelow(out RaycastHit hit, float reach) =>
        Physics.Raycast(transform.position, Vector3.down, out hit, length / 2 + reach, ~4, QueryTriggerInteraction.Ignore);

    /// <summary>Moves by the velocity for one fixed step; a character that comes down stands on the ground, not in it.</summary>
    public void UpdateWithVelocity(Vector3 v)
    {
        previousVelocity = velocity;
        velocity = v;
        transform.position += v * Time.fixedDeltaTime;
        if (v.y <= 0 && GroundBelow(out RaycastHit hit, 0f))
            transform.position = new Vector3(transform.position.x, hit.point.y + length / 2, transform.position.z);
    }
}

public class GroundedCharacterController : MonoBehaviour
{
    public bool dash;
    public Vector3 scale = Vector3.one;
    public float gravity = 50f;
    ControlledCapsuleCollider body;
    GroundedControllerAbilityModule active;

    void Awake()
    {
        body = GetComponent<ControlledCapsuleCollider>();
    }

    public void SetPosition(Vector3 position) => body.SetPosition(position);

    public void TryAligningWithGround()
    {
        if (body.GroundBelow(out RaycastHit hit, 0.5f))
            body.SetPosition(new Vector3(transform.position.x, hit.point.y + body.GetLength() / 2, transform.position.z));
    }

    void FixedUpdate()
    {
        if (active != null)
        {
            if (!active.CanEnd())
            {
                active.FixedUpdateModule();
                return;
            }
            active.m_IsActive = false;
            active = null;
        }
        foreach (var module in GetComponents<GroundedControllerAbilityModule>())
            if (module.enabled && module.IsApplicable())
            {
                active = module;
                module.m_IsActive = true;
                return;
            }
        Vector3 v = body.IsGrounded() ? Vector3.zero : body.GetVelocity() + Vector3.down * gravity * Time.fixedDeltaTime;
        body.UpdateWithVelocity(v);
        // The character faces the way it moves.
        if (v.x != 0) scale.x = Mathf.Sign(v.x);
    }
}

public class GroundedControllerAbilityModule : MonoBehaviour
{
    protected GroundedCharacterController m_CharacterController;
    protected ControlledCapsuleCollider m_ControlledCollider;
    protected internal bool m_IsActive;

    void Awake()
    {
        m_CharacterController = GetComponent<GroundedCharacterController>();
        m_ControlledCollider = GetComponent<ControlledCapsuleCollider>();
    }

    public virtual bool IsApplicable() => false;
    public virtual void FixedUpdateModule() { }
    public virtual bool CanEnd() => !IsApplicable();
    public virtual string GetSpriteState() => "";
}

public class GroundedAnimatedAbilityModule : GroundedControllerAbilityModule { }

/// <summary>The dash's after-images: TrailSize of them, none at 0.</summary>
public class GhostSprites : MonoBehaviour
{
    public int TrailSize;
}

public class InSceneLevelSwitcher : MonoBehaviour
{
    static InSceneLevelSwitcher instance;
    ControlledCapsuleCollider character;
    Vector3 spawn;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        character = FindObjectOfType<ControlledCapsuleCollider>();
        spawn = character.transform.position;
    }

    public static InSceneLevelSwitcher Get() => instance;

    /// <summary>Puts the character back where it stood when the level began, at rest.</summary>
    public void Respawn()
    {
        character.SetPosition(spawn);
        character.SetVelocity(Vector3.zero);
    }
}
