using UnityEngine;

/// <summary>
/// The quick-time UI of a precision jump: factor swings between -1 and 1 while it is up, and the
/// jump is timed by pressing "Jump".
/// </summary>
public class JumpQuickTimeEvent : MonoBehaviour
{
    public float factor;
    public float speed = 4f;
    private float timeShown;

    void Start()
    {
        timeShown = Time.time;
    }

    void Update()
    {
        factor = Mathf.Sin((Time.time - timeShown) * speed);
    }

    public bool CheckInput()
    {
        return CnControls.CnInputManager.GetButtonDown("Jump");
    }
}
