// Stand-in for the Unity engine, which is not here: legacy animation without drawing. Clips are blank
// with a length; a state runs its time at its speed and stops, rewound, at either end.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1, time;
        public float length { get; internal set; }
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : null;

        public bool isPlaying => states.Values.Any(s => s.playing);

        // Plays the clip from its state's time at its speed, stopping the others.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null)
                return false;
            foreach (var other in states.Values)
                other.playing = false;
            state.playing = true;
            Engine.Print($"{gameObject.name} plays {animation}{(state.speed < 0 ? " backwards" : "")}");
            return true;
        }

        internal void Advance(float seconds)
        {
            foreach (var state in states.Values)
                if (state.playing)
                {
                    state.time += seconds * state.speed;
                    if (state.time < 0 || state.time > state.length)
                    {
                        state.playing = false;
                        state.time = 0;
                    }
                }
        }
    }
}
