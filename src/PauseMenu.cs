using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject[] hearts;

    /// <summary>
    /// Shows one heart for each life left.
    /// </summary>
    public void UpdateHeart(int lifes)
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].SetActive(i < lifes);
        }
    }
}
