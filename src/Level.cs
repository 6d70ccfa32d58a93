/*
 * A level button takes its id from the object's name when numeric and reads its best score from
 * prefs. Clicking it stores world, level, score and lives in GameController and loads that level's
 * scene.
 */
using KetosGames.SceneTransition;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{

    public int id;
    public World world;

    public Text UiText;

    public Text scoreText;
    public int Score;

    public void LoadLevelInfo()
    {
        int idFromName;
        // A name like "7" sets id to 7, and a non-numeric name keeps the id already set.
        if (int.TryParse(transform.name, out idFromName))
        {
            id = idFromName;
        }

        UiText.text = id.ToString();
        GetComponent<Button>().onClick.AddListener(()=>
        {
            Clicked();
        });

        Debug.Log("Score of a level  was loaded at: W" + world.WorldId + "L" + id);
        // Uses the same key format as EndLevelText, so world 1 level 3 reads "W1L3", with 0 when
        // nothing is saved.
        Score = PlayerPrefs.GetInt("W"  + world.WorldId + "L" + id, 0);
        scoreText.text = Score + "/20";


    }

    /// <summary>
    /// The click listener is added by LoadLevelInfo alone; Score stays as LoadLevelInfo set it.
    /// </summary>
    private void Start()
    {
        int idFromName;
        if (int.TryParse(transform.name, out idFromName))
        {
            id = idFromName;
        }

        UiText.text = id.ToString();

        scoreText.text = Score + "/20";
    }

    private void Clicked()
    {
        Debug.Log("Button Clicked!" + "W" + world.WorldId + "L" + id);
        GameController.instance.currentWorld = world.WorldId;
        // EndLevelUI.PlayNext compares against this count to choose between the next level and the
        // menu.
        GameController.instance.currentWorldNumberOfLevels = world.NumberOfLevels;
        GameController.instance.currentLevelId = id;
        GameController.instance.CurrentScore = 0;
        GameController.instance.lifes = 3;
        Time.timeScale = 1;
        SceneLoader.LoadScene("W" + world.WorldId + "L" + id);
    }
}
