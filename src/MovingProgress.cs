/*
 * Moves the object between its start position and that position plus offset, in proportion to a
 * progress value that both methods accept.
 */
using System;
using UnityEngine;

public class MovingProgress : MonoBehaviour,IProgress
{
    
    public Vector3 offset;
    private Vector3 originalPosition;
    private Vector3 targetPosition;
    // Start is called before the first frame update
    void Start()
    {
        originalPosition = transform.position;
        targetPosition = originalPosition + offset;
    }
    public void Move(float progress)
    {
        Debug.Log("progress rec:" + progress);
        // Vector3.Lerp clamps progress to 0..1: 0 is the start, 0.5 halfway, and 1 or more is
        // start + offset.
        transform.position = Vector3.Lerp(originalPosition, targetPosition, progress);
    }
    public void OnProgress(float p)
    {
        Debug.Log("progressint  rec:" + p);
        transform.position = Vector3.Lerp(originalPosition, targetPosition, p);
    }
}
