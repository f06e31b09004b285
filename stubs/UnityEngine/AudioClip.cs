// Stand-in for Unity's AudioClip: a named sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
