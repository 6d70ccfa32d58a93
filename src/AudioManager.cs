/*
 * Picks a random clip from the Music resources folder and plays it at 0.7 volume on this object's
 * AudioSource, adding one if absent. It then enables or disables the source to match the saved
 * sound setting.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] musics;
    private AudioSource audioSource;


    void Start()
    {
        musics = Resources.LoadAll<AudioClip>("Music");

        audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.clip = musics[Random.Range(0, musics.Length)];

        audioSource.volume = 0.7f;

        audioSource.Play();

        audioSource.enabled = GameController.instance.Sound;
    }


}
