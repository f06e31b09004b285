// Stand-in for Unity's Renderer: holds its values, nothing is drawn. Reading material gives the
// renderer its own copy of the shared material, as in Unity.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        private Material instance;

        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material();
                    if (sharedMaterial != null)
                    {
                        instance.name = sharedMaterial.name + " (Instance)";
                        instance.mainTexture = sharedMaterial.mainTexture;
                    }
                }
                return instance;
            }
            set { instance = value; }
        }
    }
}
