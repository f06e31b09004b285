// Stand-in for Unity's Collider (not a Behaviour, its own enabled).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
