// Stands in for Unity's legacy Animation component, AnimationState, AnimationClip and their enums.
// No bones move: a clip has a name and a length, and playing it is bookkeeping in game time
// (Play/CrossFade start it, a non-looping clip stops after length/speed seconds, CrossFadeQueued
// starts when what plays now ends), so IsPlaying and lengths answer as the game expects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
    }

    public class AnimationState
    {
        private readonly Animation m_owner;
        internal float m_startTime = float.NegativeInfinity;
        internal bool m_playing;
        private float m_speed = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }

        public bool enabled
        {
            get { return IsPlayingNow; }
            set
            {
                if (value && !m_playing)
                {
                    m_playing = true;
                    m_startTime = Time.time;
                }
                else if (!value)
                    m_playing = false;
            }
        }

        public float length
        {
            get { return clip.length; }
        }

        public float speed
        {
            get { return m_speed; }
            set
            {
                float t = time;
                m_speed = value;
                time = t;
            }
        }

        internal bool Loops
        {
            get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever; }
        }

        /// <summary>When this state's play through ends (game time); infinity when it loops.</summary>
        internal float EndTime
        {
            get
            {
                if (Loops || m_speed == 0f)
                    return float.PositiveInfinity;
                return m_startTime + clip.length / Mathf.Abs(m_speed);
            }
        }

        internal bool IsPlayingNow
        {
            get { return m_playing && Time.time >= m_startTime && Time.time < EndTime; }
        }

        public float time
        {
            get { return m_playing ? Mathf.Max(0f, Time.time - m_startTime) * m_speed : 0f; }
            set { m_startTime = m_speed == 0f ? Time.time : Time.time - value / m_speed; }
        }

        internal void StartAt(float startTime)
        {
            m_playing = true;
            m_startTime = startTime;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; } = WrapMode.Default;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return name != null && m_states.TryGetValue(name, out s) ? s : null;
            }
        }

        public bool isPlaying
        {
            get { return m_states.Values.Any(s => s.IsPlayingNow); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = new AnimationState(this, clip, newName);
            if (wrapMode != WrapMode.Default && clip.wrapMode == WrapMode.Default)
                s.wrapMode = wrapMode;
            m_states[newName] = s;
            if (this.clip == null)
                this.clip = clip;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.IsPlayingNow;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning(string.Format("The animation state {0} could not be played because it couldn't be found!", animation));
                return false;
            }
            foreach (AnimationState other in m_states.Values)
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
                    other.m_playing = false;
            s.StartAt(Time.time);
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// Unlike Unity, which blends the two states over fadeLength seconds, every CrossFade
        /// overload here ignores the fade length and switches at once: the other states on the
        /// layer (or all states, with StopAll) stop in this same call.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation, PlayMode.StopSameLayer);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation, mode);
        }

        /// <summary>Starts the clip once every clip of its layer now playing has ended.</summary>
        public AnimationState CrossFadeQueued(string animation)
        {
            // Unity fades the queued clip in and returns a new copy of its state; here the clip's
            // own state is returned and simply gets a later start time. For example, at Time.time
            // 2, behind a same-layer clip of length 3 that began at 1, it starts at 4, and
            // IsPlaying reports false until then.
            AnimationState s = this[animation];
            if (s == null)
                return null;
            float start = Time.time;
            foreach (AnimationState other in m_states.Values)
                if (other != s && other.m_playing && other.layer == s.layer)
                {
                    float end = other.EndTime;
                    if (!float.IsPositiveInfinity(end) && end > start)
                        start = end;
                }
            s.StartAt(start);
            return s;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_states.Values)
                s.m_playing = false;
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.m_playing = false;
        }

        public IEnumerator GetEnumerator()
        {
            return m_states.Values.ToList().GetEnumerator();
        }

        internal override Component CloneComponent()
        {
            Animation a = (Animation)base.CloneComponent();
            a.m_states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> kv in m_states)
                a.m_states[kv.Key] = new AnimationState(a, kv.Value.clip, kv.Key) { wrapMode = kv.Value.wrapMode, layer = kv.Value.layer };
            return a;
        }
    }
}
