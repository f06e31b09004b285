// Stand-in for Unity's MeshFilter: reading mesh gives the object its own copy, named
// "<name> Instance", as in Unity.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private Mesh instance;

        public Mesh mesh
        {
            get
            {
                if (instance == null && sharedMesh != null)
                {
                    instance = new Mesh();
                    instance.name = sharedMesh.name + " Instance";
                }
                return instance;
            }
            set { instance = value; }
        }
    }
}
