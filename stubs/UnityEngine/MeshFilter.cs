// Stand-in for Unity's MeshFilter: reading mesh gives the object its own copy, named
// "<name> Instance", or a new empty mesh, as in Unity.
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
                if (instance == null)
                {
                    instance = new Mesh();
                    instance.name = sharedMesh != null ? sharedMesh.name + " Instance" : string.Empty;
                }
                return instance;
            }
            set { instance = value; }
        }
    }
}
