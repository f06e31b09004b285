// Stand-in for Unity's GUITexture: a texture drawn in pixelInset; HitTest tests that rectangle
// while the element is shown.
namespace UnityEngine
{
    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }

        public override bool HitTest(Vector3 screenPosition)
        {
            return enabled && gameObject.activeInHierarchy && pixelInset.Contains(screenPosition);
        }
    }
}
