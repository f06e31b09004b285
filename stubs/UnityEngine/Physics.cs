// Stand-in for Unity's Physics, without a simulation: a ray along the camera's view (+z) hits the
// nearest enabled box collider whose x/y extent holds it.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.enabled)
                    {
                        continue;
                    }
                    Vector3 center = box.transform.position + box.center;
                    Vector3 half = box.size * 0.5f;
                    // The ray's direction is never read, and the box's rotation and scale are not
                    // applied, unlike Unity, which casts along the given direction against the
                    // rotated and scaled box.
                    float distance = center.z - half.z - ray.origin.z;
                    bool inside = ray.origin.x >= center.x - half.x && ray.origin.x <= center.x + half.x
                        && ray.origin.y >= center.y - half.y && ray.origin.y <= center.y + half.y;
                    if (inside && distance >= 0f && (!found || distance < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit
                        {
                            point = new Vector3(ray.origin.x, ray.origin.y, center.z - half.z),
                            collider = box,
                            distance = distance
                        };
                    }
                }
            }
            return found;
        }
    }
}
