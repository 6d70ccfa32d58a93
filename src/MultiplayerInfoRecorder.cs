using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the local player's run from the end of the countdown until the player crosses the end
/// line. Each race has a recorder of its own.
/// </summary>
public class MultiplayerInfoRecorder : MonoBehaviour {
    public GameObject endUI;
    public List<Vector3> run;

    private bool ended;
    private MultiplayerController mpc;
    private Transform player;

    void Start() {
        mpc = FindObjectOfType<MultiplayerController>();
        player = FindObjectOfType<GroundedCharacterController>().transform;
    }

    void FixedUpdate() {
        if (!ended && mpc.TimeToStart <= 0) {
            run.Add(player.position);
        }
    }

    /// <summary>
    /// The race is won when the other player's ghost had not crossed first.
    /// </summary>
    public void EndRun() {
        if (ended) {
            return;
        }
        ended = true;
        GameObject ui = Instantiate(endUI, Vector3.zero, Quaternion.identity);
        ui.GetComponent<EndMultiplayerUI>().victory = !mpc.hasOtherFinished;
    }
}
