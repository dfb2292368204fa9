/*
 * Plays or stops the AudioSource on its own GameObject to match the saved musicOn flag, which
 * counts as on when never saved.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    void Start()
    {
        UpdateMusicStatus();
    }

    public void UpdateMusicStatus()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (!PlayerPrefsX.GetBool("musicOn", true)) audioSource.Stop();
        else if (!audioSource.isPlaying) audioSource.Play();
    }
}
