/*
 * Holds named string arguments for a scheduled job and converts them to and from an XML string of
 * the form <ARGS><NAME>value</NAME>...</ARGS>. Names are upper-cased on every add, lookup and
 * delete, so they are case-insensitive. The parsing constructor reads back what ToString writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Xml;


namespace Kingdee.ERP.HRMS.Common.Schedule
{
    /// <summary>
    /// regionScheduledJobArgs
    /// </summary>
    public class ScheduledJobArgs
    {
        private Dictionary<string, string> dict;

        public ScheduledJobArgs()
        {
            dict = new Dictionary<string, string>();
        }

        public ScheduledJobArgs(string args)
        {
            XmlReader reader = XmlReader.Create(new StringReader(args));
            dict = new Dictionary<string, string>();

            while (reader.Read())
            {
                // Every element other than the ARGS root becomes an entry under its upper-cased
                // name. A repeated name keeps the last value, and an empty element yields an empty
                // string.
                if (reader.NodeType == XmlNodeType.Element && !reader.Name.Equals("ARGS", StringComparison.OrdinalIgnoreCase))
                {
                    dict[reader.Name.ToUpper()] = reader.ReadString();
                }
            }
            reader.Close();
        }

        public void Add(string name, string value)
        {
            // Names that are empty or only whitespace are rejected; adding an existing name
            // overwrites its value.
            if (name.Trim().Length == 0)
            {
                throw new Exception("ScheduledJobArgs.Add():The argument name should not be empty.");
            }
            dict[name.ToUpper()] = value;
        }

        public void Delete(string name)
        {
            dict.Remove(name.ToUpper());
        }

        public string Get(string name)
        {
            string upperName = name.ToUpper();
            // A missing name returns an empty string, so an argument set to empty looks the same
            // as one never set.
            return dict.ContainsKey(upperName) ? dict[upperName] : string.Empty;
        }

        public string this[string name]
        {
            get
            {
                return Get(name);
            }
            set
            {
                this.Add(name, value);
            }
        }

        public override string ToString()
        {
            StringWriter sw = new StringWriter();
            // No XML declaration is written, only the ARGS element with one child per entry. For
            // example, Add("mode", "full") gives <ARGS><MODE>full</MODE></ARGS>.
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.WriteStartElement("ARGS");

            foreach (var keyvalue in dict)
            {
                writer.WriteStartElement(keyvalue.Key);
                writer.WriteString(keyvalue.Value);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.Close();

            return sw.ToString();
        }
    }
}
