/*
 * Reads and writes flat string settings as an XML file whose root element holds one child element
 * per key. GetSettings maps each child's name to its inner text; SaveSettings writes a collection
 * back under a root named Common, overwriting the file. Both use the path given to the
 * constructor.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Specialized;

namespace Pririnex.SELREFEN
{
    public class XMLConfig
    {
        private string _iniFile= null;

        public XMLConfig(string iniFile)
        {
            this._iniFile = iniFile;
        }

        private XMLConfig()
        {
        }

        public NameValueCollection GetSettings()
        {
            NameValueCollection temp = new NameValueCollection();

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched during Load.
            doc.XmlResolver = null;
            try
            {
                doc.Load(this._iniFile);
                XmlElement root = doc.DocumentElement;
                // Only the child elements are settings; a comment or processing instruction
                // between them is passed over.
                foreach (XmlElement e in root.SelectNodes("*"))
                {
                    // Repeated names accumulate, so <a>1</a><a>2</a> reads back as "1,2".
                    temp.Add(e.Name, e.InnerText);
                }

                root = null;
                doc = null;
            }
            catch (FileNotFoundException ex)
            {
                ex.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            // Load or parse failures are swallowed, so a missing or malformed file yields an empty
            // collection.
            return temp;
        }

        public void SaveSettings(NameValueCollection nv)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Common");
            string[] keys = nv.AllKeys;

            foreach (string key in keys)
            {
                // Each key must be a valid XML name or CreateElement throws.
                XmlElement ele = doc.CreateElement(key);
                ele.InnerText = nv.Get(key);
                root.AppendChild(ele);
            }
            doc.AppendChild(root);
            doc.Save(_iniFile);
        }
    }



}
