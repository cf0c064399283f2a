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

    void Awake()
    {
        instance = this;
    }

    public void PlayButton(Button type = Button.Default)
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }

    public void Play(Others type)
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
