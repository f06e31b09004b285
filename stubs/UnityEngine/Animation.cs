// Stand-in for Unity's Animation: clips by name and which one plays; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public bool isPlaying
        {
            get { return playing != null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = new AnimationState();
            state.clip = clip;
            states[newName] = state;
        }

        public bool Play(string animation)
        {
            playing = this[animation];
            if (playing != null)
            {
                playing.time = 0f;
            }
            return playing != null;
        }

        public void Sample()
        {
        }

        public void Stop()
        {
            playing = null;
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
        }
    }
}
