using System.Collections.Generic;
using System.Xml;

namespace GarvoMex
{
    class LocaGroup
    {
        private Dictionary<string, string> entries = new Dictionary<string, string>();
        private readonly string group;

        public LocaGroup(string group)
        {
            this.group = group;
        }

        /// <summary>
        /// Replaces any earlier entries; each child element's name becomes the key and its inner
        /// text the value.
        /// </summary>
        public void Load(XmlNode xmlNode)
        {
            entries.Clear();
            foreach (XmlNode node in xmlNode)
            {
                // Comments are no entries. Add throws on a repeated child element name within one
                // group, which aborts the whole load.
                if (node.NodeType != XmlNodeType.Comment)
                {
                    entries.Add(node.Name, node.InnerText);
                }
            }
        }

        public string this[string key]
        {
            get
            {
                string result;

                // Unknown entry names return null rather than throwing.
                return entries.TryGetValue(key, out result) ? result : null;
            }
        }
    }
}
