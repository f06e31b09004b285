// Stand-in for Unity's GUIElement (Unity 4 screen-space GUI).
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        public virtual bool HitTest(Vector3 screenPosition)
        {
            return false;
        }
    }
}
