using UnityEngine;

/// <summary>
/// Runs the ghost race: joins a two-player room, counts down to the start and keeps what the race
/// needs to know, whether the other player's ghost has finished and how many races were won.
/// </summary>
public class MultiplayerController : MonoBehaviour {
    public float TimeToStart;
    public bool hasOtherFinished;
    public float countdownTime = 3f;
    public GameObject countdown;
    public GameObject recorder;

    private Room room;

    void Update() {
        if (room != null && TimeToStart > 0) {
            TimeToStart = Mathf.Max(0, TimeToStart - Time.deltaTime);
        }
    }

    public void CreateRoom() {
        Room.Join(2, StartRace);
    }

    /// <summary>
    /// Every race starts from the spawn point, with a countdown and a recorder of its own.
    /// </summary>
    void StartRace(Room joined) {
        room = joined;
        ResetData();
        EndMultiplayerUI lastRace = FindObjectOfType<EndMultiplayerUI>();
        if (lastRace != null) {
            Destroy(lastRace.gameObject);
        }
        if (InSceneLevelSwitcher.Get()) {
            InSceneLevelSwitcher.Get().Respawn();
        }
        Instantiate(countdown, Vector3.zero, Quaternion.identity);
        Instantiate(recorder, Vector3.zero, Quaternion.identity);
    }

    public void ResetData() {
        TimeToStart = countdownTime;
        hasOtherFinished = false;
    }

    public void leaveRoom() {
        if (room != null) {
            room.Leave();
            room = null;
        }
    }

    public void UpdateVictories() {
        PlayerPrefs.SetInt("Victories", PlayerPrefs.GetInt("Victories", 0) + 1);
        PlayerPrefs.Save();
    }
}
