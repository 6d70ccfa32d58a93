/*
 * Restart unpauses time, zeroes the score, resets lives to three and reloads the active scene,
 * trying an interstitial on 65 of 100 rolls. Cancel just hides this dialog.
 */
using KetosGames.SceneTransition;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfirmResetLevel : MonoBehaviour
{
    public void Restart()
    {
        Time.timeScale = 1;
        GameController.instance.CurrentScore = 0;
        if (FindObjectOfType<AdControl>() != null && Random.Range(0, 100) < 65)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }

        GameController.instance.lifes = 3;
        SceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }


    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
