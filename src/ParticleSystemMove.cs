using UnityEngine;

/// <summary>
/// Flies coin particles from one transform to another.
/// </summary>
public class ParticleSystemMove : MonoBehaviour
{
    public void Play(Transform from, Transform to, int count)
    {
        throw new System.NotImplementedException("issue 4 Play a level");
    }
}
