using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 下拉框：呈现为 select；Items 可按 (文本, 值) 加项，Value 读写选中项的值；
    /// 也可由 DataSource/DataTextField/DataValueField 经 DataBind 填充。项保存在视图状态中。
    /// </summary>
    [ToolboxData("<{0}:KDDropDownList runat=server></{0}:KDDropDownList>")]
    [ParseChildren(true, "Items")]
    public class KDDropDownList : WebControl, IPostBackDataHandler
    {
        private readonly ListItemCollection _items = new ListItemCollection();
        private object _dataSource;

        public event EventHandler SelectedIndexChanged;

        public KDDropDownList()
            : base(HtmlTextWriterTag.Select)
        {
        }

        /// <summary>下拉项</summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public KDListItemCollection Items
        {
            get { return new KDListItemCollection(_items); }
        }

        public bool AutoPostBack
        {
            get { object o = ViewState["AutoPostBack"]; return o != null && (bool)o; }
            set { ViewState["AutoPostBack"] = value; }
        }

        /// <summary>选中项的序号；没有项时为 -1，有项而未选时为 0。</summary>
        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    if (_items[i].Selected)
                    {
                        return i;
                    }
                }
                return _items.Count > 0 ? 0 : -1;
            }
            set
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    _items[i].Selected = i == value;
                }
            }
        }

        public ListItem SelectedItem
        {
            get { int i = SelectedIndex; return i < 0 ? null : _items[i]; }
        }

        /// <summary>
        /// 选中项的值；赋一个没有对应项的值时清除选择。
        /// </summary>
        public string Value
        {
            get { ListItem item = SelectedItem; return item == null ? string.Empty : item.Value; }
            set
            {
                ListItem item = _items.FindByValue(value);
                SelectedIndex = item == null ? -1 : _items.IndexOf(item);
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        public string DataTextField
        {
            get { object o = ViewState["DataTextField"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["DataTextField"] = value; }
        }

        public string DataValueField
        {
            get { object o = ViewState["DataValueField"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["DataValueField"] = value; }
        }

        /// <summary>
        /// 以 DataSource 的各行重建下拉项（文本取 DataTextField，值取 DataValueField）。
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            if (_dataSource == null)
            {
                return;
            }
            IEnumerable rows = _dataSource as IEnumerable;
            if (_dataSource is IListSource)
            {
                rows = ((IListSource)_dataSource).GetList();
            }
            if (rows == null)
            {
                return;
            }
            _items.Clear();
            foreach (object row in rows)
            {
                string text = DataTextField.Length > 0 ? Convert.ToString(DataBinder.GetPropertyValue(row, DataTextField)) : row.ToString();
                string value = DataValueField.Length > 0 ? Convert.ToString(DataBinder.GetPropertyValue(row, DataValueField)) : text;
                _items.Add(new ListItem(text, value));
            }
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ListItem)
            {
                _items.Add((ListItem)obj);
            }
        }

        protected override object SaveViewState()
        {
            object[] items = new object[_items.Count];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new object[] { _items[i].Text, _items[i].Value, _items[i].Selected, _items[i].Enabled };
            }
            return new object[] { base.SaveViewState(), items };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            if (s == null)
            {
                return;
            }
            base.LoadViewState(s[0]);
            _items.Clear();
            foreach (object[] i in (object[])s[1])
            {
                ListItem item = new ListItem((string)i[0], (string)i[1]);
                item.Selected = (bool)i[2];
                item.Enabled = (bool)i[3];
                _items.Add(item);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && Enabled)
            {
                Page.RegisterRequiresPostBack(this);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
            if (AutoPostBack && Page != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, string.Empty));
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            for (int i = 0; i < _items.Count; i++)
            {
                if (!_items[i].Enabled)
                {
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, _items[i].Value);
                if (i == selected)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(_items[i].Text);
                writer.RenderEndTag();
            }
        }

        /// <summary>选中所提交值的项；选择改变时返回 true。</summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
            {
                return false;
            }
            ListItem item = _items.FindByValue(posted);
            if (item == null)
            {
                return false;
            }
            int index = _items.IndexOf(item);
            bool changed = index != SelectedIndex;
            SelectedIndex = index;
            return changed;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// KDDropDownList 的下拉项集合。
    /// </summary>
    public class KDListItemCollection : IEnumerable
    {
        private readonly ListItemCollection _items;

        public KDListItemCollection(ListItemCollection items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public ListItem this[int index]
        {
            get { return _items[index]; }
        }

        public void Add(string text, string value)
        {
            _items.Add(new ListItem(text, value));
        }

        public void Add(string text)
        {
            _items.Add(text);
        }

        public void Add(ListItem item)
        {
            _items.Add(item);
        }

        public void Insert(int index, ListItem item)
        {
            _items.Insert(index, item);
        }

        public void Remove(ListItem item)
        {
            _items.Remove(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public ListItem FindByValue(string value)
        {
            return _items.FindByValue(value);
        }

        public ListItem FindByText(string text)
        {
            return _items.FindByText(text);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
