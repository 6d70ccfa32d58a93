/*
 * On start, fills every level button with its saved score and sets the sound icon. Its buttons
 * switch among the main, about and world panels, toggle sound, open fixed web pages, sign in to
 * Play Games and load the multiplayer menu.
 */
using GooglePlayGames;
using KetosGames.SceneTransition;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject Main;

    public GameObject About;

    public GameObject Worlds;

    public Image soundImage;
    public  Sprite soundOn;
    public Sprite soundOff;

    public Text text;

    void Start()
    {
        SetAllLevels();
        SoundButtonSpriteUpdate();
    }

    void SetAllLevels()
    {
        Debug.Log("Levels found is ...");
        // Resources.FindObjectsOfTypeAll also returns inactive objects, so buttons on hidden world
        // panels are filled too.
        var levels = Resources.FindObjectsOfTypeAll<Level>();
        Debug.Log("Levels found: " + levels.Length);
        //loops all the levels changing the text of the level
        for (var i = 0; i < levels.Length; i++)
        {
            levels[i].LoadLevelInfo();
        }
    }
    public void ShowWorlds()
    {
        Worlds.SetActive(true);
        Main.SetActive(false);
    }

    public void ShowAbout()
    {
        About.SetActive(true);
        Main.SetActive(false);
    }

    public void ReturnToMain()
    {
        About.SetActive(false);
        Worlds.SetActive(false);
        Main.SetActive(true);
    }

    public void ReturnToWorlds()
    {
        FindObjectOfType<ReturnToWorlds>().ReturnToWorldSelection();
        About.SetActive(false);
        Worlds.SetActive(true);
        Main.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void SoundButton()
    {
        // GameController saves the flipped flag and enables or disables every AudioSource, and the
        // icon is redrawn from the new value afterwards.
        GameController.instance.ChangeSound();
        SoundButtonSpriteUpdate();
    }

    void SoundButtonSpriteUpdate()
    {
        soundImage.sprite = GameController.instance.Sound ? soundOn : soundOff;
    }

    public void AWP1()
    {
        // Each of these link buttons opens one fixed web address through the platform.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.soccergame");
    }

    public void AWP2()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snipergame");
    }
    public void AWP3()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.archergame");
    }
    public void SwipeSouls()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.speargame");
    }

    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }

    public void NoAds()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.runnergame");
    }

    public void SignIn()
    {
        // Play Games is made the Social platform before Authenticate is called. The result shows
        // in text as "True" or "False".
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            text.text = success.ToString();
        });
    }

    public void Achievements()
    {
        Social.ShowAchievementsUI();
    }

    public void goToMP() {
        SceneLoader.LoadScene("MenuMultiplayer");
    }
}
