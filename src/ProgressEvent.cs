/*
 * A serializable float UnityEvent, so listeners can be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ProgressEvent : UnityEvent<float> {}
