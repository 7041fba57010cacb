// Stand-in for UnityEngine.Animator: a controller's states are its clips, each with a length in
// seconds. Play starts a state (one already playing goes on, as Unity's Play with the default
// time); a trigger or cross-fade starts it over. While enabled the animator advances it every frame;
// disabled, it forgets its state.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal float time;
        internal float stateLength;

        public float length { get { return stateLength; } }
        public float normalizedTime { get { return stateLength > 0f ? time / stateLength : (name != null ? 1f : 0f); } }

        public bool IsName(string name)
        {
            return this.name == name;
        }

        public override string ToString()
        {
            return name == null ? "none" : string.Format("{0} {1:F2}", name, Math.Min(normalizedTime, 1f));
        }
    }

    public struct AnimatorClipInfo
    {
    }

    public class Animator : MonoBehaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        AnimatorStateInfo state;

        /// <summary>A trigger starts the state of that name, as the game's controllers wire them.</summary>
        public void SetTrigger(string name)
        {
            StartState(name);
        }

        public void StopPlayback()
        {
            state = new AnimatorStateInfo();
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            StartState(stateName);
        }

        public void Play(string stateName)
        {
            if (state.name != stateName)
                StartState(stateName);
        }

        void StartState(string stateName)
        {
            var clip = runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(c => c.name == stateName);
            if (clip == null)
            {
                Debug.LogWarning("Animator.Play: state could not be found: " + stateName);
                return;
            }
            state = new AnimatorStateInfo { name = stateName, stateLength = clip.length };
        }

        public void Update(float deltaTime)
        {
            state.time += deltaTime;
        }

        void Update()
        {
            Update(Time.deltaTime * speed);
        }

        /// <summary>As Unity's default (keepAnimatorStateOnDisable off): disabling clears the state.</summary>
        void OnDisable()
        {
            state = new AnimatorStateInfo();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return state;
        }
    }
}
