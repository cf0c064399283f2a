using UnityEngine;

public class Sound : MonoBehaviour
{
    public enum Button
    {
        Default
    }

    public enum Others
    {
        Win
    }

    public static Sound instance;
    public AudioSource audioSource;
    // One clip per member of Button and of Others, in enum order.
    public AudioClip[] buttonClips;
    public AudioClip[] otherClips;

    void Awake()
    {
        instance = this;
    }

    public void PlayButton(Button type = Button.Default)
    {
        audioSource.PlayOneShot(buttonClips[(int)type]);
    }

    public void Play(Others type)
    {
        audioSource.PlayOneShot(otherClips[(int)type]);
    }
}
