/*
 * Drives an enemy arrow: it optionally aims at the player, gets one impulse along its local x axis
 * and destroys itself after 3.5 seconds. A trigger hit on the player costs a life and a point and
 * respawns them. Setup must run before Start, which reads the shooter's scale.
 */
using UnityEngine;

public class AIArrow : MonoBehaviour {
	public Transform target;
	public float speed;
	public Rigidbody rig;
    public float startDelay;

    public bool ground;

    public Transform shoter;

    public bool didHit;

    public void Setup(Transform shoter) {
        this.shoter = shoter;
    }
	// Use this for initialization
	void Start () {
        didHit = false;
        if (!ground)
        {
            target = FindObjectOfType<GroundedCharacterController>().transform;
            transform.right = (target.position - transform.position);
            
        }
        // The shooter's x-scale sign picks the direction: speed 10 with a shooter scaled -2.5
        // gives an impulse of -10 along local x.
        rig.AddRelativeForce(Mathf.Sign(shoter.localScale.x) * speed,0,0,ForceMode.Impulse);
        // Turns the relative delay into an absolute time to compare against Time.time.
        startDelay += Time.time;
        
        Destroy(gameObject, 3.5f);
    }

    private void OnTriggerEnter(Collider c)
    {
        // Keeps one arrow from costing more than one life.
        if (didHit) return;
        if(c.tag == "Player")
        {
            didHit = true;
            if (InSceneLevelSwitcher.Get())
            {
                if(GameController.instance != null)
                {
                    GameController.instance.TakeLife();
                    GameController.instance.CurrentScore--;
                    if (!GameController.instance.CanContinue())
                    {
                        InSceneLevelSwitcher.Get().Respawn();

                        //закінчилась гра печалбіда
                        Instantiate(Resources.Load<GameObject>("GameOver"), Vector3.zero, Quaternion.identity);
                        return;
                    }
                        
                }
                InSceneLevelSwitcher.Get().Respawn();                   
            }
        }
        // This runs for any trigger, not only the player, once the delay has passed.
        if (Time.time >= startDelay)
        {
            rig.velocity *= 0.05f;
            Destroy(rig);
            Destroy(gameObject, 1.0f);
        }

    }
}
