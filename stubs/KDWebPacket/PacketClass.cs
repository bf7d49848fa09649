// Stand-in for the COM packet component KDWebPacket and its dictionary library KFO, which cannot be
// had here: called members only. A packet is an ordered dictionary of named values (strings or
// nested dictionaries) carried as Base64 text between the browser's client control and the pages.
// The wire format is this stand-in's own (.NET binary serialization of KFO.Dictionary), so it reads
// back what it wrote; a packet written by the original client control is not readable.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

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
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public object GetObjectFromBase64(string base64)
        {
            if (string.IsNullOrEmpty(base64)) return null;
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64)))
            {
                return new BinaryFormatter { Binder = new PacketBinder() }.Deserialize(stream);
            }
        }

        /// <summary>
        /// The text comes from the browser: only the dictionary and the base library's types are read back.
        /// </summary>
        private sealed class PacketBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || (type.Assembly != typeof(object).Assembly && type.Assembly != typeof(KFO.Dictionary).Assembly))
                    throw new SerializationException("Not a packet type: " + typeName);
                return type;
            }
        }
    }
}
