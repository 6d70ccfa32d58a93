/*
 * The end-of-match panel for multiplayer counts a win on start when victory is set. Replay and
 * GoMenu both leave the room first.
 */
using UnityEngine;
using KetosGames.SceneTransition;
using UnityEngine.UI;

public class EndMultiplayerUI : MonoBehaviour {

    public bool victory;

    private bool showedAd;
    void Start() {
        if(victory) {
            addVictory();
        }
    }

    public void addVictory() {
            FindObjectOfType<MultiplayerController>().UpdateVictories();
        
    }

    public void Replay() {
        Destroy(FindObjectOfType<MultiplayerInfoRecorder>());
        FindObjectOfType<MultiplayerController>().ResetData();
        FindObjectOfType<MultiplayerController>().leaveRoom();
        // On the first Replay, a roll under 50 tries an ad and skips creating a room. After that,
        // showedAd sends every Replay to CreateRoom.
        if (!showedAd && Random.Range(0, 100) < 50)
        {
            if (FindObjectOfType<AdControl>() != null)
            {
                FindObjectOfType<AdControl>().TryShowAd();
            }
            showedAd = true;
        } else {
            FindObjectOfType<MultiplayerController>().CreateRoom();
        }
        
    }

    public void GoMenu(int adsChance) {
        FindObjectOfType<MultiplayerController>().leaveRoom();
        // adsChance is a percent, so 40 tries an ad on rolls 0 to 39.
        if (Random.Range(0, 100) < adsChance && FindObjectOfType<AdControl>() != null) {
            FindObjectOfType<AdControl>().TryShowAd();
        }
        SceneLoader.LoadScene("MenuMultiplayer");
    }

}
