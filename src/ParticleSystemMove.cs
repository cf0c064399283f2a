using UnityEngine;

/// <summary>
/// Flies coin particles from one transform to another.
/// </summary>
public class ParticleSystemMove : MonoBehaviour
{
    public ParticleSystem Particle;

    public void Play(Transform from, Transform to, int count)
    {
        transform.position = from.position;
        Particle.Play();
        iTween.MoveTo(gameObject, iTween.Hash("position", to.position, "time", 0.8f));
    }
}
