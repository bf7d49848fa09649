// Stand-in for KFO's dictionary (see PacketClass.cs): named values in the order they were set,
// names counted from 1 as the COM collection does.
using System;
using System.Collections.Generic;

namespace KFO
{
    public interface IDictionary
    {
        int Count { get; }
        string get_Name(int index);
        object GetValue(string name, object defaultValue);
        void let_Value(string name, ref object value);
    }

    [Serializable]
    public class Dictionary : IDictionary
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

        public int Count
        {
            get { return names.Count; }
        }

        /// <summary>Name[i]: the i-th name, from 1.</summary>
        public NameList Name
        {
            get { return new NameList(this); }
        }

        public string get_Name(int index)
        {
            return names[index - 1];
        }

        public object GetValue(string name, object defaultValue)
        {
            object value;
            return name != null && values.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void let_Value(string name, ref object value)
        {
            if (!values.ContainsKey(name)) names.Add(name);
            values[name] = value;
        }

        public struct NameList
        {
            private readonly Dictionary owner;
            internal NameList(Dictionary owner) { this.owner = owner; }
            public string this[int index] { get { return owner.get_Name(index); } }
        }
    }
}
