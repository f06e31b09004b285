// Stand-in for Unity's BoxCollider: an axis-aligned box around its object, hit by Physics.Raycast.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }
}
