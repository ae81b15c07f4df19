using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it, unless all sound is muted.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public bool Muted { get; private set; }
    private AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip iClip)
    {
        if (!Muted)
        {
            audioSource.PlayOneShot(iClip);
        }
    }

    public void MuteAllSound()
    {
        Muted = true;
    }
}
