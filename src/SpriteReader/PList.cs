/*
 * Reads a packer's plist into this dictionary: Load parses the file's root dict, and Fill walks
 * its children, pairing each key with the element after it and recursing through ReadValue for
 * nested dicts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace SpriteReader
{
    /// <summary>
    /// An XML property list (as written by sprite-sheet packers) read into nested dictionaries:
    /// dict -> PList, true/false -> bool, anything else (string) -> its text.
    /// </summary>
    public class PList : Dictionary<string, object>
    {
        public void Load(string path)
        {
            XDocument document;
            using (Stream stream = TitleContainer.OpenStream(path))
            {
                document = XDocument.Load(stream);
            }
            // Clearing only after the parse succeeds means a failed open or parse leaves the
            // earlier contents in place, while a successful load replaces them rather than
            // merging.
            Clear();
            Fill(this, document.Root.Element("dict"));
        }

        private static void Fill(PList dict, XElement element)
        {
            string key = null;
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName == "key")
                {
                    // The key is held until its value element arrives; a key repeated later
                    // overwrites the earlier value.
                    key = child.Value;
                }
                else
                {
                    dict[key] = ReadValue(child);
                }
            }
        }

        private static object ReadValue(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "dict":
                    PList dict = new PList();
                    Fill(dict, element);
                    return dict;
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    // Numbers and other leaf elements come back as their text, unparsed.
                    return element.Value;
            }
        }
    }
}
