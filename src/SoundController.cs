using UnityEngine;

public enum Sounds { button, star, eat }

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioSource source;
    /// <summary>
    /// One clip for each of Sounds, in its order.
    /// </summary>
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
    }
    public void PlaySoundEffect(Sounds sound)
    {
        source.clip = clips[(int)sound];
        source.Play();
    }
}
