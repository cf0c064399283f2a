// Stands in for the Spine runtime (Spine.AnimationState, Spine.TrackEntry, Spine.Unity.SkeletonAnimation): an animation runs a fixed time, then raises Complete.
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        internal object owner;

        internal void RaiseComplete(TrackEntry entry)
        {
            if (Complete != null) Complete(entry);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public const float AnimationSeconds = 1f;

        public float timeScale = 1f;
        string animationName;
        float remaining = -1f;
        Spine.AnimationState animationState;

        public Spine.AnimationState state
        {
            get
            {
                if (animationState == null || !ReferenceEquals(animationState.owner, this))
                    animationState = new Spine.AnimationState { owner = this };
                return animationState;
            }
        }

        public string AnimationName
        {
            get { return animationName; }
            set
            {
                animationName = value;
                remaining = value == null ? -1f : AnimationSeconds;
            }
        }

        /// <summary>
        /// Complete is raised once, AnimationSeconds after AnimationName is set, ignoring timeScale
        /// and the clip's real length, unlike Spine.
        /// </summary>
        void Update()
        {
            if (remaining < 0f) return;
            remaining -= Time.deltaTime;
            if (remaining > 0f) return;
            remaining = -1f;
            state.RaiseComplete(new TrackEntry());
        }
    }
}
