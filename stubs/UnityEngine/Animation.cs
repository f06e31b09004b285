// Stand-in for Unity's Animation: clips by name and their play positions; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = new AnimationState();
            state.clip = clip;
            states[newName] = state;
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state != null)
            {
                // Rewinding is all Play does here; unlike Unity, it stops no other clip and
                // nothing advances time.
                state.time = 0f;
            }
            return state != null;
        }

        /// <summary>
        /// Applies no pose, unlike Unity's Sample.
        /// </summary>
        public void Sample()
        {
        }

        /// <summary>
        /// Stops and rewinds every clip.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
        }
    }
}
