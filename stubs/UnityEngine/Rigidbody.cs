// Stand-in for Unity's Rigidbody: holds its values, no physics simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }
}
