/*
 * Parses a language XML document from bytes into named groups of text entries and answers lookups
 * of the form group.entry. LoadFromText clears earlier state, then ReadXML fills the group
 * dictionary and the character set. The indexer splits each key on dots and asks the matching
 * LocaGroup for the entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GarvoMex
{
    class LocaManager : ILocaManager, ILocaEdit
    {
        private Dictionary<string, LocaGroup> locaGroup = new Dictionary<string, LocaGroup>();
        private String currentLocale;
        private String usedCharacters;

        public override bool LoadFromText(Byte[] xmlBytes)
        {
            // Clearing first means a load that is rejected leaves no groups from an earlier load.
            locaGroup.Clear();
            usedCharacters = null;
            Stream stream = new MemoryStream(xmlBytes);
            // The bytes are read as UTF-8 unless a byte order mark names another encoding.
            StreamReader reader = new StreamReader(stream);
            string text = reader.ReadToEnd();
            reader.Close();
            stream.Close();

            //And give the string to the XML document 
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, external resources that the document references are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(text);
            return ReadXML(xmlDoc);
        }

        public LocaManager() : base()
        {
        }

        private bool ReadXML(XmlDocument xmlDoc)
        {
            XmlNode root = xmlDoc.DocumentElement;
            if (null == root)
            {
                return false;
            }
            // Only a root named exactly language is accepted; any other root returns false with
            // the groups already cleared.
            if (root.Name.CompareTo("language") != 0)
            {
                return false;
            }
            // Throws if the root has no id attribute.
            currentLocale = root.Attributes["id"].InnerText;
            foreach (XmlNode node in root.ChildNodes)
            {
                // The characterset child is kept as text, not a group; a later one overwrites an
                // earlier one. Comments are no groups.
                if (0 == node.Name.CompareTo("characterset"))
                {
                    usedCharacters = node.InnerText;
                }
                else if (node.NodeType != XmlNodeType.Comment)
                {
                    LocaGroup group = new LocaGroup(node.Name);
                    group.Load(node);
                    // Add throws on a second group element with the same name.
                    locaGroup.Add(node.Name, group);
                }
            }

            return true;
        }

        public override string this[string key]
        {
            get { return GetLocaString(key); }
        }

        private static Char[] KeySplitter = new Char[] { '.' };

        private String GetLocaString(String key)
        {
            // For "menu.start" the split gives menu and start; a key with no dot yields one part
            // and returns null, and "a.b.c" looks up b in group a.
            String[] split = key.Split(KeySplitter);
            if (null != split && split.Length >= 2)
            {
                LocaGroup group = null;
                if (!locaGroup.TryGetValue(split[0], out group))
                {
                    return null;
                }
                if (null != group)
                {
                    // Null when the group has no such entry.
                    return group[split[1]];
                }
            }
            return null;
        }
    }
}
