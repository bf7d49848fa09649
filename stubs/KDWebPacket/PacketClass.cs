// Stand-in for the COM packet component KDWebPacket and its dictionary library KFO, which cannot be
// had here: called members only. A packet is an ordered dictionary of named values (strings or
// nested dictionaries) carried as Base64 text between the browser's client control and the pages.
// The wire format is this stand-in's own: Base64 of UTF-8 XML, a <d> holding a <v n="name"> per value
// (its text, or a nested <d>), which a page's script writes and reads in place of the browser control;
// a packet written by the original client control is not readable.
using System;
using System.Text;
using System.Xml;

namespace KDWebPacket
{
    public class PacketClass
    {
        /// <summary>The dictionary whose Base64 form Base64Data gives.</summary>
        public KFO.Dictionary Dictionary { get; set; }

        public string Base64Data
        {
            get { return (string)GetBase64FromObject(Dictionary); }
        }

        public KFO.Dictionary GetEmptyDictionary()
        {
            return new KFO.Dictionary();
        }

        public object GetBase64FromObject(object value)
        {
            if (value == null) return string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(Write(doc, (KFO.Dictionary)value));
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml));
        }

        public object GetObjectFromBase64(string base64)
        {
            if (string.IsNullOrEmpty(base64)) return null;
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(base64.Trim())));
            return Read(doc.DocumentElement);
        }

        private static XmlElement Write(XmlDocument doc, KFO.Dictionary dictionary)
        {
            XmlElement d = doc.CreateElement("d");
            for (int i = 1; i <= dictionary.Count; i++)
            {
                XmlElement v = (XmlElement)d.AppendChild(doc.CreateElement("v"));
                v.SetAttribute("n", dictionary.get_Name(i));
                object value = dictionary.GetValue(dictionary.get_Name(i), null);
                if (value is KFO.Dictionary) v.AppendChild(Write(doc, (KFO.Dictionary)value));
                else v.InnerText = Convert.ToString(value);
            }
            return d;
        }

        private static KFO.Dictionary Read(XmlElement d)
        {
            KFO.Dictionary dictionary = new KFO.Dictionary();
            foreach (XmlElement v in d.SelectNodes("v"))
            {
                object value = v["d"] != null ? (object)Read(v["d"]) : v.InnerText;
                dictionary.let_Value(v.GetAttribute("n"), ref value);
            }
            return dictionary;
        }
    }
}
