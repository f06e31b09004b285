// Stand-in for Unity's AnimationState: a clip's play position and speed.
namespace UnityEngine
{
    public class AnimationState
    {
        internal AnimationClip clip;
        public float time { get; set; }
        public float speed { get; set; } = 1f;

        public float length
        {
            get { return clip.length; }
        }
    }
}
