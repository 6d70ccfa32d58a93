/*
 * On a trigger entry, adds one to the score and saves it as this level's best when higher, then
 * spawns the end-level UI.
 */
using UnityEngine;

public class EndLevelText : MonoBehaviour
{
    public GameObject Ui;
    
    void OnTriggerEnter(Collider coll)
    {
        GameController.instance.CurrentScore++;
        Debug.Log("current score: " + GameController.instance.CurrentScore);
        Debug.Log("saved score atW" +  GameController.instance.currentWorld + "L" + GameController.instance.currentLevelId + " :" + PlayerPrefs.GetInt("W" +  GameController.instance.currentWorld + "L" + GameController.instance.currentLevelId, 0));
        // The key joins world and level, so world 2 level 5 gives "W2L5". A missing key reads as
        // 0, so the first finish always stores a score of at least 1.
        if (GameController.instance.CurrentScore > PlayerPrefs.GetInt("W" +  GameController.instance.currentWorld + "L" + GameController.instance.currentLevelId, 0)) {
            PlayerPrefs.SetInt("W" +  GameController.instance.currentWorld + "L" + GameController.instance.currentLevelId, GameController.instance.CurrentScore);
            PlayerPrefs.Save();
            Debug.Log("Score Saved!");
        }


        Instantiate(Ui, Vector3.zero, Quaternion.identity);
        // Removing only this component stops later trigger entries from counting the finish again.
        Destroy(this);

    }
}
