// Stand-in for the IE Web Controls (Microsoft.Web.UI.WebControls), which cannot be had here.
// CssCollection: a list of CSS properties written back as one style string.
using System;
using System.Collections.Specialized;
using System.Text;

namespace Microsoft.Web.UI.WebControls
{
    public enum Orientation { Horizontal, Vertical }

    public class CssCollection
    {
        private readonly NameValueCollection _items = new NameValueCollection();

        public CssCollection() { }

        public CssCollection(string cssText) { CssText = cssText; }

        public string this[string name]
        {
            get { return _items[name]; }
            set { _items[name] = value; }
        }

        public int Count { get { return _items.Count; } }

        public void Add(string name, string value) { _items[name] = value; }

        public void Clear() { _items.Clear(); }

        /// <summary>"name:value;name:value" of every entry; setting it parses such a string.</summary>
        public string CssText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string key in _items.AllKeys)
                    sb.Append(key).Append(':').Append(_items[key]).Append(';');
                return sb.ToString();
            }
            set
            {
                _items.Clear();
                if (value == null) return;
                foreach (string part in value.Split(';'))
                {
                    int i = part.IndexOf(':');
                    if (i > 0) _items[part.Substring(0, i).Trim()] = part.Substring(i + 1).Trim();
                }
            }
        }

        public override string ToString() { return CssText; }
    }
}

namespace Microsoft.Web.UI.WebControls.Design
{
    /// <summary>Design-time editor named by CssCollection properties; it edits nothing at run time.</summary>
    public class CssCollectionEditor : System.Drawing.Design.UITypeEditor { }
}
