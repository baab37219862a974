// Stand-in for UnityEngine's Animation, AnimationState, AnimationClip, WrapMode, PlayMode: clip playback by simulated time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0 }

    public class AnimationClip : Object
    {
        internal AnimationClip() { }
        /// <summary>Blank clips last one second.</summary>
        public float length { get; internal set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal float startTime;
        internal bool playing;
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        /// <summary>Seconds into the clip (setting it moves the start back).</summary>
        public float time
        {
            get => playing ? (Time.time - startTime) * speed : pendingTime;
            set { if (playing) startTime = Time.time - (speed == 0 ? 0 : value / speed); else pendingTime = value; }
        }
        internal float pendingTime;
        internal bool IsPlaying(WrapMode animWrap)
        {
            if (!playing) return false;
            WrapMode m = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : animWrap;
            if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return true;
            return speed == 0 || (Time.time - startTime) * System.Math.Abs(speed) < clip.length;
        }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] => State(name);
        public bool isPlaying => states.Exists(s => s.IsPlaying(wrapMode));
        public bool IsPlaying(string name) { var s = State(name); return s != null && s.IsPlaying(wrapMode); }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) { Debug.LogError("AddClip: clip is null"); return; }
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
        }
        public AnimationClip GetClip(string name) => State(name)?.clip;

        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
        /// <summary>
        /// The mode is ignored and every other state stops, which Unity's StopSameLayer does when
        /// all states share layer 0; unlike Unity, playing a state that is already playing restarts
        /// it from 0 instead of letting it go on.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            AnimationState st = State(name);
            if (st == null) { Debug.LogWarning($"The animation state {name} could not be played because it couldn't be found!"); return false; }
            foreach (var s in states) s.playing = false;
            st.playing = true; st.startTime = Time.time - (st.speed == 0 ? 0 : st.pendingTime / st.speed); st.pendingTime = 0;
            return true;
        }
        public void Stop() { foreach (var s in states) s.playing = false; }
        public void Stop(string name) { var s = State(name); if (s != null) s.playing = false; }
        /// <summary>
        /// Only a playing state goes back to 0 s; a stopped one keeps the time its next Play starts
        /// from, whereas Unity's Rewind sets that time to 0.
        /// </summary>
        public void Rewind(string name) { var s = State(name); if (s != null) s.startTime = Time.time; }

        /// <summary>The state named `name`; the default clip counts as one; on placeholder art a missing clip is made blank.</summary>
        AnimationState State(string name)
        {
            var st = states.Find(s => s.name == name);
            if (st != null) return st;
            if (clip != null && clip.name == name) { AddClip(clip, name); return states[states.Count - 1]; }
            if (owner != null && owner.placeholder)
            {
                AddClip((AnimationClip)EngineHost.Blank(typeof(AnimationClip), name), name);
                return states[states.Count - 1];
            }
            return null;
        }

        internal override void ResetForCopy(GameObject go)
        {
            base.ResetForCopy(go);
            var old = states; states = new List<AnimationState>();
            foreach (var s in old) states.Add(new AnimationState { clip = s.clip, name = s.name, speed = s.speed, wrapMode = s.wrapMode });
        }
    }
}
