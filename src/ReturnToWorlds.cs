using UnityEngine;

public class ReturnToWorlds : MonoBehaviour
{
    public GameObject WorldSelection;

    /// <summary>
    /// Hides the open world's level panel and shows the choice of worlds again.
    /// </summary>
    public void ReturnToWorldSelection()
    {
        foreach (World world in FindObjectsOfType<World>())
        {
            world.gameObject.SetActive(false);
        }
        WorldSelection.SetActive(true);
    }
}
