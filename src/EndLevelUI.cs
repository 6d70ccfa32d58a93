/*
 * Buttons for the end-of-level panel. Each one unpauses time, zeroes the score and may try an
 * interstitial before loading a scene.
 */
using KetosGames.SceneTransition;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndLevelUI : MonoBehaviour
{
    public Text score;

    private void Start()
    {
        // Shows the score against a fixed maximum of 20, the same "/20" the level buttons show.
        score.text = GameController.instance.CurrentScore + "/20";
    }

    public void GoToMenu()
    {

        Time.timeScale = 1;
        GameController.instance.CurrentScore = 0;
        if (FindObjectOfType<AdControl>() != null)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }
        SceneLoader.LoadScene("MainMenu");
    }

    public void PlayNext()
    {
        GameController.instance.lifes = 3;
        
        Time.timeScale = 1;
        // The id is raised before the range check, so finishing level 10 of a 10-level world gives
        // 11, and the main menu loads instead.
        GameController.instance.currentLevelId++;
        GameController.instance.CurrentScore = 0;
        if (Random.Range(0, 100) < 65 && FindObjectOfType<AdControl>() != null)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }

        if (GameController.instance.currentLevelId <= GameController.instance.currentWorldNumberOfLevels)
        {
            SceneLoader.LoadScene("W" + GameController.instance.currentWorld + "L" + GameController.instance.currentLevelId);
        }
        else
        {
            SceneLoader.LoadScene("MainMenu");
        }


    }

    public void Restart()
    {

        GameController.instance.lifes = 3;
        
        Time.timeScale = 1;
        GameController.instance.CurrentScore = 0;
        // Restart tries an ad on 90 of 100 rolls, PlayNext on 65, and GoToMenu whenever an
        // AdControl exists.
        if (Random.Range(0, 100) < 90 && FindObjectOfType<AdControl>() != null)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }

        SceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }
}
