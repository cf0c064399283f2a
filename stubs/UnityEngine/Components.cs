// Stand-in for UnityEngine.CanvasGroup, Animation, Animator, ParticleSystem and AudioSource (Unity engine), written from the game's calls; they remember what was played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }

        public bool Play(string animation)
        {
            lastPlayed = animation;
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
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string lastPlayed { get; private set; }

        public void SetTrigger(string name)
        {
            lastPlayed = name;
        }

        public void Play(string stateName)
        {
            lastPlayed = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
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

        public AudioClip lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            lastPlayed = clip;
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
