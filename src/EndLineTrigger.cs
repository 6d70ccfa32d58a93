/*
 * At the finish line, a collider tagged "Ghost" marks the opponent as finished, and any other
 * collider ends the local recorded run.
 */
using UnityEngine;

public class EndLineTrigger : MonoBehaviour {
    MultiplayerController mpc;
    void Start() {
        mpc = FindObjectOfType<MultiplayerController>();
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag == "Ghost") {
            Debug.Log("ghost finished!");
            mpc.hasOtherFinished = true;
            
        } else {
            FindObjectOfType<MultiplayerInfoRecorder>().EndRun();
        }
    }
}
