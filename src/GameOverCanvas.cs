/*
 * The revive button is hidden unless an AdControl exists with a rewarded video loaded. Revive
 * plays that video, and AdControl calls DoRevive when the reward is granted.
 */
using UnityEngine;
using KetosGames.SceneTransition;
using UnityEngine.SceneManagement;

public class GameOverCanvas : MonoBehaviour
{
    public GameObject rewButton;
    private void Start() {
        if (FindObjectOfType<AdControl>() != null) {


            if (!FindObjectOfType<AdControl>().isRewardedLoaded()) {
                rewButton.SetActive(false);
            }
        } else {
            rewButton.SetActive(false);
        }
    }

    public void Menu()
    {
        if (FindObjectOfType<AdControl>() != null)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }
        
        SceneLoader.LoadScene("MainMenu");
    }

    public void Restart()
    {
        // Restart tries an ad on 80 of 100 rolls, while Menu tries one whenever an AdControl
        // exists.
        if (Random.Range(0, 100) < 80 && FindObjectOfType<AdControl>() != null)
        {
            FindObjectOfType<AdControl>().TryShowAd();
        }

        GameController.instance.CurrentScore = 0;
        GameController.instance.lifes = 3;
        SceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Revive() {
        FindObjectOfType<AdControl>().ShowRewarded();
    }

    private void Hide() {
        Destroy(gameObject);
    }

    public void DoRevive()
    {
        // A revive sets two lives, not the three a restart gives, and removes the panel one second
        // later.
        GameController.instance.lifes = 2;
        FindObjectOfType<PauseMenu>().UpdateHeart(2);
        Invoke("Hide", 1f);

    }
}
