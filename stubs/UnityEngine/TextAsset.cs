// Stand-in for Unity's TextAsset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] content;

        public TextAsset(byte[] content)
        {
            this.content = content;
        }

        public byte[] bytes
        {
            get { return content; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(content); }
        }
    }
}
