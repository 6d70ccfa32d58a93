using UnityEngine;

/// <summary>
/// Sits on the panel that holds a world's level buttons; each Level reads its world from here.
/// </summary>
public class World : MonoBehaviour
{
    public int WorldId;
    public int NumberOfLevels;
}
