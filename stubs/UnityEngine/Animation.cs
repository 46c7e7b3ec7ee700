// Stand-in for Unity's Animation and Animator: clips, parameters mapped to clips, and clip events sent by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        /// <summary>
        /// Unity's Play returns false when there is no default clip (or, for the named overload, no
        /// clip of that name); this stub plays nothing and its answer depends only on whether the
        /// component is enabled.
        /// </summary>
        public bool Play() { return enabled; }
        public bool Play(string animation) { return enabled; }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();
        public AnimationClip(string name, float length) : base(name) { this.length = length; }
        public float length { get; private set; }
        public AnimationEvent[] events { get { return list.ToArray(); } }
        public void AddEvent(AnimationEvent evt) { list.Add(evt); list.Sort((a, b) => a.time.CompareTo(b.time)); }
    }

    // An animator controller asset, shared by every animator that uses it. Map(parameter, clip): setting the parameter
    // non-zero plays the clip; the default state is where a clip ends when no mapped parameter holds.
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<KeyValuePair<string, AnimationClip>> maps = new List<KeyValuePair<string, AnimationClip>>();
        public RuntimeAnimatorController(string name, params AnimationClip[] clips) : base(name) { animationClips = clips; }
        public AnimationClip[] animationClips { get; private set; }
        public string defaultState { get; set; } = "Idle";
        public void Map(string parameter, string clipName) { maps.Add(new KeyValuePair<string, AnimationClip>(parameter, Clip(clipName))); }
        internal AnimationClip Clip(string name) { return System.Array.Find(animationClips, c => c.name == name); }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        RuntimeAnimatorController controller;
        string state;
        AnimationClip clip;
        float t, last;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Begin(value != null ? value.defaultState : null, 0); }
        }
        public bool isInitialized { get { return controller != null && go.activeInHierarchy; } }

        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }

        void Set(string name, float value)
        {
            // Any name is stored, without the warning Unity gives for a parameter the controller
            // lacks. A non-zero value switches to the mapped clip at once, where Unity waits for
            // the next animator update to evaluate transitions.
            values[name] = value;
            if (value == 0 || controller == null) return;
            foreach (KeyValuePair<string, AnimationClip> m in controller.maps)
                if (m.Key == name && m.Value != null && m.Value != clip) Begin(m.Value.name, 0);
        }

        public void Play(string stateName) { Play(stateName, -1, 0); }
        /// <summary>
        /// The layer argument is ignored. A name with no clip still becomes the current state, so
        /// IsName reports it. Unity instead warns that the state could not be found and keeps the
        /// state it was in.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { Begin(stateName, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = state }; }

        void Begin(string stateName, float normalizedTime)
        {
            state = stateName;
            clip = controller != null && stateName != null ? controller.Clip(stateName) : null;
            t = clip != null ? normalizedTime * clip.length : 0;
            last = t > 0 ? t : -1;
        }

        // Each frame: advance the clip, send its events once per play, and at its end loop while a mapped parameter holds.
        internal override void Tick(float dt)
        {
            if (!enabled || clip == null) return;
            AnimationClip playing = clip;
            t += dt;
            foreach (AnimationEvent e in playing.events)
            {
                if (e.time <= last || e.time > t) continue;
                Send(e);
                if (clip != playing) return;
            }
            last = t;
            if (t < playing.length) return;
            foreach (KeyValuePair<string, AnimationClip> m in controller.maps)
            {
                float v;
                if (m.Value != null && values.TryGetValue(m.Key, out v) && v != 0)
                {
                    Begin(m.Value.name, 0);
                    return;
                }
            }
            Begin(controller.defaultState, 0);
        }

        void Send(AnimationEvent e)
        {
            bool received = false;
            foreach (Component c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                // A receiver with one parameter always gets the AnimationEvent object itself.
                // Unity passes the event's float, int, string or object value when the parameter
                // has one of those types.
                if (EngineHost.Method(mb.GetType(), e.functionName, 0) != null) EngineHost.Invoke(mb, e.functionName);
                else if (EngineHost.Method(mb.GetType(), e.functionName, 1) != null) EngineHost.Invoke(mb, e.functionName, e);
                else continue;
                received = true;
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + clip.name + "' has no receiver! Are you missing a component?");
        }
    }
}
