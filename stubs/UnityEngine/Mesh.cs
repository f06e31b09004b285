// Stand-in for Unity's Mesh: a named shape, nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
