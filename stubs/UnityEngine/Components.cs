// Stand-in for UnityEngine.CanvasGroup, Animation, Animator, ParticleSystem and AudioSource (Unity engine), written from the game's calls; nothing is played.

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true after Play or CrossFade until Stop is called, as nothing plays; in
        /// Unity it turns false when the clip ends.
        /// </summary>
        public bool Play(string animation)
        {
            isPlaying = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }

        public void Play(string stateName)
        {
        }

        public void StopPlayback()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
