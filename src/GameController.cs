/*
 * A singleton that persists across scenes holds world, level, score, lives, the paid flag and the
 * sound setting. On start it registers a virtual "Crouch" button, reads the saved sound flag and
 * opens the main menu.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    public int currentWorld;
    public int currentWorldNumberOfLevels;

    public int currentLevelId;

    public int CurrentScore;

    public bool Sound;

    public int lifes;

    public bool paid;

    // Start is called before the first frame update
    void Awake()
    {
        if (instance == null)
        {
            instance = new GameController();
        }

        // Each Awake assigns this object, so the last one to wake becomes the shared instance, and
        // it survives scene loads.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        VirtualButton crouch = new VirtualButton("Crouch");
        CnInputManager.RegisterVirtualButton(crouch);


        //load/set the sound configuration
        Sound = PlayerPrefs.GetInt("Sound", 1) == 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void ChangeSound()
    {
        Sound = !Sound;
        // Stored as 1 or 0, and a missing key reads as 1, so sound starts on.
        PlayerPrefs.SetInt("Sound", Sound == false ? 0 : 1);
        PlayerPrefs.Save();
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (var aud in audios)
        {
            aud.enabled = Sound;
        }
    }

    public void TakeLife()
    {
        lifes--;
        // lifes is not clamped and can go below zero; CanContinue only checks that it is above
        // zero.
        FindObjectOfType<PauseMenu>().UpdateHeart(lifes);
    }

    public bool CanContinue()
    {
        return lifes>0;
    }
}
