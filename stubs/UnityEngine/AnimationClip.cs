// Stand-in for Unity's AnimationClip: a named clip of a length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
