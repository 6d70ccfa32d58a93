/*
 * Each frame, shows the multiplayer TimeToStart with one decimal, and destroys this object once it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownController : MonoBehaviour {
    public Text text;

    void Update() {
        text.text = FindObjectOfType<MultiplayerController>().TimeToStart.ToString("F1");
        if (FindObjectOfType<MultiplayerController>().TimeToStart <= 0) {
            Destroy(gameObject);
        }
    }
}
