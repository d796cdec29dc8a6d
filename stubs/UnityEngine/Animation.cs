// Stand-in for Unity's Animation, Animator and colliders (UnityEngine): records what was played, isPlaying for the clip's length.

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float endTime = -1f;

        public bool isPlaying => endTime >= 0f && Time.time < endTime - 1e-5f;

        void OnEnable()
        {
            if (clip is not null)
                Play();
        }

        public bool Play() => Play(PlayMode.StopSameLayer);

        public void Stop() => endTime = -1f;

        public bool Play(PlayMode mode) => clip is not null && Play(clip.name, mode);

        public bool Play(string animation, PlayMode mode)
        {
            // Only the default clip is looked up and the mode is ignored here; Unity's Animation
            // also plays other clips added to it by name.
            AnimationClip c = clip is not null && clip.name == animation ? clip : null;
            if (c is null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            endTime = Time.time + c.length;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public string lastState;

        public void Play(string stateName) => lastState = stateName;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
