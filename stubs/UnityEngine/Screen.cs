// Stand-in for Unity's Screen; the host sets the size through Engine.SetScreenSize.
namespace UnityEngine
{
    public static class Screen
    {
        internal static int widthValue = 1024;
        internal static int heightValue = 768;

        public static int width
        {
            get { return widthValue; }
        }

        public static int height
        {
            get { return heightValue; }
        }
    }
}
