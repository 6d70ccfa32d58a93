/*
 * Hides this object's mesh renderer whenever any collider enters its trigger; nothing here
 * re-enables it.
 */
using UnityEngine;

public class SecretTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider coll)
    {
        GetComponent<MeshRenderer>().enabled = false;
    }
}
