/*
 * Marks a spot with a stand point and a launch velocity for each facing.
 */
using UnityEngine;

public class PrecisionJumpSpot : MonoBehaviour
{
    public Transform standPosition;
    public Vector3 velocityLeft;
    public Vector3 velocityRight;
    

}
