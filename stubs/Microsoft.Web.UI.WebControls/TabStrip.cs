// Stand-in for the IE Web Controls (Microsoft.Web.UI.WebControls), which cannot be had here.
// TabStrip: tabs and separators kept in view state and rendered as a row of links; choosing a
// tab (a postback, or the client helper field) selects it, raises SelectedIndexChange and shows
// the matching PageView of the MultiPage named by TargetID.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
    public abstract class TabItem
    {
        public string ID { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
    }

    public class Tab : TabItem { }

    public class TabSeparator : TabItem { }

    public class TabItemCollection : ICollection
    {
        private readonly ArrayList _list = new ArrayList();

        public int Count { get { return _list.Count; } }

        public TabItem this[int index] { get { return (TabItem)_list[index]; } }

        /// <summary>The number of tabs, separators not counted.</summary>
        public int NumTabs
        {
            get
            {
                int n = 0;
                foreach (TabItem item in _list) if (item is Tab) n++;
                return n;
            }
        }

        public void Add(TabItem item) { _list.Add(item); }

        public void AddAt(int index, TabItem item) { _list.Insert(index, item); }

        public void Remove(TabItem item) { _list.Remove(item); }

        public void RemoveAt(int index) { _list.RemoveAt(index); }

        public void Clear() { _list.Clear(); }

        /// <summary>The item that holds the tab with the given tab index, or null.</summary>
        internal Tab TabAt(int tabIndex)
        {
            int n = 0;
            foreach (TabItem item in _list)
                if (item is Tab && n++ == tabIndex) return (Tab)item;
            return null;
        }

        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }

        // ICollection, so that a page's markup can list the tabs and separators.
        public void CopyTo(Array array, int index) { _list.CopyTo(array, index); }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return _list.SyncRoot; } }
    }

    [ParseChildren(true, "Items")]
    public class TabStrip : WebControl, IPostBackDataHandler, IPostBackEventHandler
    {
        private readonly TabItemCollection _items = new TabItemCollection();
        private CssCollection _sepHoverStyle = new CssCollection(), _sepSelectedStyle = new CssCollection(), _sepDefaultStyle = new CssCollection();
        private CssCollection _tabHoverStyle = new CssCollection(), _tabDefaultStyle = new CssCollection(), _tabSelectedStyle = new CssCollection();

        public TabStrip() : base(HtmlTextWriterTag.Table) { }

        public event EventHandler SelectedIndexChange;

        public TabItemCollection Items { get { return _items; } }

        /// <summary>The index of the selected tab, separators not counted.</summary>
        public int SelectedIndex
        {
            get { object o = ViewState["SelectedIndex"]; return o == null ? 0 : (int)o; }
            set
            {
                ViewState["SelectedIndex"] = value;
                MultiPage target = Target;
                if (target != null) target.SelectedIndex = value;
            }
        }

        public bool AutoPostBack
        {
            get { object o = ViewState["AutoPostBack"]; return o != null && (bool)o; }
            set { ViewState["AutoPostBack"] = value; }
        }

        public Orientation Orientation
        {
            get { object o = ViewState["Orientation"]; return o == null ? Orientation.Horizontal : (Orientation)o; }
            set { ViewState["Orientation"] = value; }
        }

        public string TargetID
        {
            get { object o = ViewState["TargetID"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["TargetID"] = value; }
        }

        /// <summary>The MultiPage named by TargetID, or null.</summary>
        public MultiPage Target
        {
            get
            {
                if (TargetID.Length == 0 || NamingContainer == null) return null;
                return NamingContainer.FindControl(TargetID) as MultiPage;
            }
        }

        public string SepDefaultImageUrl { get { return Str("SepDefaultImageUrl"); } set { ViewState["SepDefaultImageUrl"] = value; } }
        public string SepHoverImageUrl { get { return Str("SepHoverImageUrl"); } set { ViewState["SepHoverImageUrl"] = value; } }
        public string SepSelectedImageUrl { get { return Str("SepSelectedImageUrl"); } set { ViewState["SepSelectedImageUrl"] = value; } }

        public CssCollection SepDefaultStyle { get { return _sepDefaultStyle; } set { _sepDefaultStyle = value; } }
        public CssCollection SepHoverStyle { get { return _sepHoverStyle; } set { _sepHoverStyle = value; } }
        public CssCollection SepSelectedStyle { get { return _sepSelectedStyle; } set { _sepSelectedStyle = value; } }
        public CssCollection TabDefaultStyle { get { return _tabDefaultStyle; } set { _tabDefaultStyle = value; } }
        public CssCollection TabHoverStyle { get { return _tabHoverStyle; } set { _tabHoverStyle = value; } }
        public CssCollection TabSelectedStyle { get { return _tabSelectedStyle; } set { _tabSelectedStyle = value; } }

        /// <summary>Name of the hidden field through which client script hands in the chosen tab.</summary>
        protected string ClientHelperID
        {
            get { return "__" + ClientID + "_helper"; }
        }

        private string Str(string key)
        {
            object o = ViewState[key];
            return o == null ? string.Empty : (string)o;
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TabItem) _items.Add((TabItem)obj);
        }

        protected override object SaveViewState()
        {
            object[] items = new object[_items.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = new object[] { _items[i] is Tab, _items[i].Text, _items[i].ToolTip, _items[i].ID };
            return new object[] { base.SaveViewState(), items };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            if (s == null) return;
            base.LoadViewState(s[0]);
            _items.Clear();
            foreach (object[] i in (object[])s[1])
            {
                TabItem item = (bool)i[0] ? (TabItem)new Tab() : new TabSeparator();
                item.Text = (string)i[1];
                item.ToolTip = (string)i[2];
                item.ID = (string)i[3];
                _items.Add(item);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Page.RegisterRequiresPostBack(this);
                Page.ClientScript.RegisterHiddenField(ClientHelperID, SelectedIndex.ToString());
            }
            MultiPage target = Target;
            if (target != null) target.SelectedIndex = SelectedIndex;
        }

        /// <summary>One cell per item: tabs as links (the selected one marked), separators as empty cells.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            bool vertical = Orientation == Orientation.Vertical;
            if (!vertical) writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            int tabIndex = 0;
            foreach (TabItem item in _items)
            {
                if (vertical) writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                Tab tab = item as Tab;
                if (tab == null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tabsep");
                    string css = SepDefaultStyle.CssText;
                    if (css.Length > 0) writer.AddAttribute(HtmlTextWriterAttribute.Style, css);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.RenderEndTag();
                }
                else
                {
                    bool selected = tabIndex == SelectedIndex;
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, selected ? "tab selected" : "tab");
                    string css = selected ? TabDefaultStyle.CssText + TabSelectedStyle.CssText : TabDefaultStyle.CssText;
                    if (css.Length > 0) writer.AddAttribute(HtmlTextWriterAttribute.Style, css);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (Page != null)
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, tabIndex.ToString()));
                    if (!string.IsNullOrEmpty(tab.ToolTip)) writer.AddAttribute(HtmlTextWriterAttribute.Title, tab.ToolTip);
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.WriteEncodedText(tab.Text ?? string.Empty);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    tabIndex++;
                }
                if (vertical) writer.RenderEndTag();
            }
            if (!vertical) writer.RenderEndTag();
        }

        private bool Select(int index)
        {
            if (index < 0 || index >= _items.NumTabs || index == SelectedIndex) return false;
            SelectedIndex = index;
            return true;
        }

        protected virtual void OnSelectedIndexChange(EventArgs e)
        {
            if (SelectedIndexChange != null) SelectedIndexChange(this, e);
        }

        /// <summary>Takes the tab index from the client helper field; true when it changed.</summary>
        protected virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            return int.TryParse(postCollection[ClientHelperID], out index) && Select(index);
        }

        protected virtual void RaisePostDataChangedEvent()
        {
            OnSelectedIndexChange(EventArgs.Empty);
        }

        /// <summary>A tab link posts its index.</summary>
        protected virtual void RaisePostBackEvent(string eventArgument)
        {
            int index;
            if (int.TryParse(eventArgument, out index) && Select(index)) OnSelectedIndexChange(EventArgs.Empty);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) { return LoadPostData(postDataKey, postCollection); }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { RaisePostDataChangedEvent(); }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) { RaisePostBackEvent(eventArgument); }
    }

    /// <summary>A page of a MultiPage: its controls show only while it is the selected one.</summary>
    public class PageView : Control { }

    [ParseChildren(false)]
    public class MultiPage : WebControl
    {
        public MultiPage() : base(HtmlTextWriterTag.Div) { }

        public int SelectedIndex
        {
            get { object o = ViewState["SelectedIndex"]; return o == null ? 0 : (int)o; }
            set { ViewState["SelectedIndex"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int i = 0;
            foreach (Control c in Controls)
            {
                if (!(c is PageView)) continue;
                if (i++ == SelectedIndex) c.RenderControl(writer);
            }
        }
    }
}
