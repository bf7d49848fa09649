using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 列的编辑方式。
    /// </summary>
    public enum ColumnType
    {
        text,
        label,
        dropdownlist,
        select,
        textArea,
        combo,
        Text,
        Integer,
        Float,
        AlphaNumric,
        TrueFalse,
        Calendar,
        Drop,
        // 流程属性页（WfProcProp）按值的类型称呼的编辑方式
        Int = Integer,
        Decimal = Float,
        String = text,
        Boolean = TrueFalse,
        Datetime = Calendar,
        Enum = Drop
    }

    /// <summary>
    /// 表头的一列。Param 是下拉列的选项：“文本|,文本…”，或“文本|,文本…$,值|,值…”。
    /// </summary>
    public class HeaderColumn
    {
        private string __caption = string.Empty;
        private ColumnType __type = ColumnType.text;
        private string __param = string.Empty;
        private string __defaultValue = string.Empty;
        private string __headStyle = string.Empty;
        private string __cellStyle = string.Empty;

        public HeaderColumn()
        {
        }

        public HeaderColumn(string caption)
        {
            Caption = caption;
        }

        public HeaderColumn(string caption, ColumnType type, string param, string defaultValue, string headStyle, string cellStyle)
        {
            Caption = caption;
            Type = type;
            Param = param;
            DefaultValue = defaultValue;
            HeadStyle = headStyle;
            CellStyle = cellStyle;
        }

        public string Caption { get { return __caption; } set { __caption = value ?? string.Empty; } }

        public ColumnType Type { get { return __type; } set { __type = value; } }

        public string Param { get { return __param; } set { __param = value ?? string.Empty; } }

        /// <summary>新增空行时该列单元格的文本</summary>
        public string DefaultValue { get { return __defaultValue; } set { __defaultValue = value ?? string.Empty; } }

        public string HeadStyle { get { return __headStyle; } set { __headStyle = value ?? string.Empty; } }

        public string CellStyle { get { return __cellStyle; } set { __cellStyle = value ?? string.Empty; } }

        /// <summary>只显示、不可编辑的列</summary>
        internal bool IsLabel
        {
            get { return __type == ColumnType.label || __type == ColumnType.Text; }
        }

        internal bool IsList
        {
            get
            {
                return __type == ColumnType.dropdownlist || __type == ColumnType.select || __type == ColumnType.combo
                    || __type == ColumnType.Drop || __type == ColumnType.TrueFalse;
            }
        }

        /// <summary>Param 拆成的 (文本, 值) 对；没有“$,”时值即文本。</summary>
        internal string[][] Options()
        {
            string[] parts = __param.Split(new string[] { "$," }, StringSplitOptions.None);
            string[] texts = parts[0].Split(new string[] { "|," }, StringSplitOptions.None);
            string[] values = parts.Length > 1 ? parts[1].Split(new string[] { "|," }, StringSplitOptions.None) : texts;
            string[][] options = new string[texts.Length][];
            for (int i = 0; i < texts.Length; i++)
            {
                options[i] = new string[] { texts[i], i < values.Length ? values[i] : texts[i] };
            }
            return options;
        }

        internal object Save()
        {
            return new object[] { __caption, (int)__type, __param, __defaultValue, __headStyle, __cellStyle };
        }

        internal static HeaderColumn Load(object state)
        {
            object[] s = (object[])state;
            return new HeaderColumn((string)s[0], (ColumnType)(int)s[1], (string)s[2], (string)s[3], (string)s[4], (string)s[5]);
        }
    }

    /// <summary>
    /// 表头列的集合。
    /// </summary>
    public class HeaderColumnCollection : CollectionBase
    {
        public HeaderColumn this[int index]
        {
            get { return (HeaderColumn)this.List[index]; }
        }

        public int Add(HeaderColumn column)
        {
            return this.List.Add(column);
        }

        /// <summary>加一个文本列</summary>
        public int Add(string caption)
        {
            return this.List.Add(new HeaderColumn(caption));
        }
    }

    /// <summary>
    /// 一行表头。
    /// </summary>
    [ParseChildren(true, "Columns")]
    public class Header
    {
        private readonly HeaderColumnCollection __columns = new HeaderColumnCollection();

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public HeaderColumnCollection Columns
        {
            get { return __columns; }
        }
    }

    /// <summary>
    /// 表头行的集合。
    /// </summary>
    public class HeaderCollection : CollectionBase
    {
        public Header this[int index]
        {
            get { return (Header)this.List[index]; }
        }

        /// <summary>
        /// 加一行表头；若只有一行尚无列的表头（读 Headers 时自动建的），由新表头取代它。
        /// </summary>
        public int Add(Header header)
        {
            if (this.Count == 1 && this[0].Columns.Count == 0)
            {
                this.List[0] = header;
                return 0;
            }
            return this.List.Add(header);
        }
    }

    /// <summary>
    /// 可编辑的表格：列由 Headers[0].Columns 给出，数据是 DataXml：
    /// &lt;DATA&gt;&lt;ROWGROUP&gt;&lt;ROW&gt;&lt;CELL text='' value='' tag=''&gt;&lt;/CELL&gt;…&lt;/ROW&gt;…&lt;/ROWGROUP&gt;&lt;FUNCGROUP&gt;&lt;/FUNCGROUP&gt;&lt;/DATA&gt;。
    /// 每个单元格按列的类型呈现为输入框、下拉框或文字；回发时把输入写回单元格（文本列写 text，
    /// 下拉列写 value 与对应的 text），DataXml 即为编辑后的数据。
    /// </summary>
    [ToolboxData("<{0}:KDXGrid runat=server></{0}:KDXGrid>")]
    [ParseChildren(true, "Headers")]
    public class KDXGrid : WebControl, IPostBackDataHandler
    {
        private const string EmptyXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
        private readonly HeaderCollection __headers = new HeaderCollection();

        public event EventHandler DataChanged;

        public KDXGrid()
            : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public HeaderCollection Headers
        {
            get
            {
                if (__headers.Count == 0)
                {
                    __headers.Add(new Header());
                }
                return __headers;
            }
        }

        /// <summary>表格数据（见类说明）；未赋值时为空串。</summary>
        public string DataXml
        {
            // 未给数据的表格与浏览器端一样，回发空表格的 XML
            get { object o = ViewState["DataXml"]; return o == null ? EmptyXml : (string)o; }
            // 流程任务维护页给的行写作小写的 row：与浏览器端回发的一样记作 ROW
            set { ViewState["DataXml"] = value == null ? null : value.Replace("<row ", "<ROW ").Replace("<row>", "<ROW>").Replace("</row>", "</ROW>"); }
        }

        /// <summary>只读时单元格只显示文字</summary>
        public bool ReadOnly
        {
            get { object o = ViewState["ReadOnly"]; return o != null && (bool)o; }
            set { ViewState["ReadOnly"] = value; }
        }

        /// <summary>
        /// 数据行数；赋值时删去多出的行，或在末尾补上空行（各列取 DefaultValue）。
        /// </summary>
        public int DataRows
        {
            get { return RowNodes(Load()).Count; }
            set
            {
                XmlDocument doc = Load();
                XmlNode group = doc.SelectSingleNode("DATA/ROWGROUP");
                XmlNodeList rows = RowNodes(doc);
                for (int i = rows.Count - 1; i >= value && i >= 0; i--)
                {
                    group.RemoveChild(rows[i]);
                }
                HeaderColumnCollection columns = Headers[0].Columns;
                for (int i = rows.Count; i < value; i++)
                {
                    XmlElement row = doc.CreateElement("ROW");
                    for (int c = 0; c < columns.Count; c++)
                    {
                        XmlElement cell = doc.CreateElement("CELL");
                        cell.SetAttribute("text", columns[c].DefaultValue);
                        cell.SetAttribute("value", "");
                        cell.SetAttribute("tag", "");
                        row.AppendChild(cell);
                    }
                    group.AppendChild(row);
                }
                DataXml = doc.DocumentElement.OuterXml;
            }
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string xml = DataXml;
            doc.LoadXml(xml.Trim().Length == 0 ? EmptyXml : xml);
            if (doc.SelectSingleNode("DATA/ROWGROUP") == null)
            {
                doc.DocumentElement.AppendChild(doc.CreateElement("ROWGROUP"));
            }
            return doc;
        }

        private static XmlNodeList RowNodes(XmlDocument doc)
        {
            return doc.SelectNodes("DATA/ROWGROUP/ROW");
        }

        private string CellName(int row, int column)
        {
            return this.UniqueID + "$" + row.ToString() + "$" + column.ToString();
        }

        #region 状态
        protected override object SaveViewState()
        {
            ArrayList headers = new ArrayList();
            foreach (Header h in __headers)
            {
                ArrayList cols = new ArrayList();
                foreach (HeaderColumn c in h.Columns)
                {
                    cols.Add(c.Save());
                }
                headers.Add(cols.ToArray());
            }
            return new object[] { base.SaveViewState(), headers.ToArray() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            if (s == null)
            {
                return;
            }
            base.LoadViewState(s[0]);
            __headers.Clear();
            foreach (object[] cols in (object[])s[1])
            {
                Header h = new Header();
                foreach (object c in cols)
                {
                    h.Columns.Add(HeaderColumn.Load(c));
                }
                __headers.Add(h);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Page.RegisterRequiresPostBack(this);
            }
        }
        #endregion

        #region 呈现
        protected override void RenderContents(HtmlTextWriter writer)
        {
            HeaderColumnCollection columns = Headers[0].Columns;
            XmlNodeList rows = RowNodes(Load());

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            for (int c = 0; c < columns.Count; c++)
            {
                if (columns[c].HeadStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, columns[c].HeadStyle);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(columns[c].Caption);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            for (int r = 0; r < rows.Count; r++)
            {
                XmlNodeList cells = rows[r].SelectNodes("CELL");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                for (int c = 0; c < columns.Count; c++)
                {
                    XmlElement cell = c < cells.Count ? (XmlElement)cells[c] : null;
                    if (columns[c].CellStyle.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, columns[c].CellStyle);
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    RenderCell(writer, columns[c], cell, CellName(r, c));
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            if (!ReadOnly)
            {
                // 新增行的样子：各列取 DefaultValue 的空单元格，输入框名中的行号记作 #
                writer.RenderBeginTag("template");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                XmlElement empty = new XmlDocument().CreateElement("CELL");
                for (int c = 0; c < columns.Count; c++)
                {
                    empty.SetAttribute("text", columns[c].DefaultValue);
                    if (columns[c].CellStyle.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, columns[c].CellStyle);
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    RenderCell(writer, columns[c], empty, this.UniqueID + "$#$" + c.ToString());
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                writer.RenderEndTag();
                // 行数：改大即在表格末尾添加空行（回发时按行数补上，与已有的行一样写回），改小去掉新添的行
                writer.Write("行数");
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "number");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "$rows");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, rows.Count.ToString());
                writer.AddAttribute("min", rows.Count.ToString());
                writer.AddAttribute("onchange", RowsScript);
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }

        /// <summary>行数框的 onchange：按行数在表格末尾添加（取自 template）或去掉新添的空行。</summary>
        private const string RowsScript = "var g = this.parentNode, t = g.getElementsByTagName('table')[0], "
            + "n = Math.max(parseInt(this.value, 10) || 0, parseInt(this.min, 10)); this.value = n; "
            + "while (t.rows.length - 1 > n) t.rows[t.rows.length - 1].parentNode.removeChild(t.rows[t.rows.length - 1]); "
            + "while (t.rows.length - 1 < n) { var r = g.getElementsByTagName('template')[0].content.firstElementChild.cloneNode(true), i = t.rows.length - 1; "
            + "[].forEach.call(r.querySelectorAll('[name]'), function (e) { e.name = e.name.replace('$#$', '$' + i + '$'); }); "
            + "t.rows[0].parentNode.appendChild(r); }";

        private void RenderCell(HtmlTextWriter writer, HeaderColumn column, XmlElement cell, string name)
        {
            string text = cell == null ? string.Empty : cell.GetAttribute("text");
            string value = cell == null ? string.Empty : cell.GetAttribute("value");
            if (ReadOnly || column.IsLabel || cell == null)
            {
                writer.WriteEncodedText(text);
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
            if (column.IsList)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Select);
                foreach (string[] option in column.Options())
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, option[1]);
                    if (option[1] == value || (value.Length == 0 && option[0] == text))
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.WriteEncodedText(option[0]);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            else if (column.Type == ColumnType.textArea)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
                writer.WriteEncodedText(text);
                writer.RenderEndTag();
            }
            else
            {
                string type = column.Type == ColumnType.Integer || column.Type == ColumnType.Float ? "number"
                    : column.Type == ColumnType.Calendar ? "date" : "text";
                writer.AddAttribute(HtmlTextWriterAttribute.Type, type);
                if (column.Type == ColumnType.Float)
                {
                    writer.AddAttribute("step", "any");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, text);
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }
        #endregion

        #region 回发
        /// <summary>
        /// 把各单元格的输入写回 DataXml；有改动时返回 true。
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int rowCount = 0;
            bool added = !ReadOnly && int.TryParse(postCollection[this.UniqueID + "$rows"], out rowCount) && rowCount > DataRows;
            if (added)
            {
                DataRows = rowCount;
            }
            if (ReadOnly || DataXml.Trim().Length == 0)
            {
                return false;
            }
            HeaderColumnCollection columns = Headers[0].Columns;
            XmlDocument doc = Load();
            XmlNodeList rows = RowNodes(doc);
            bool changed = false;
            for (int r = 0; r < rows.Count; r++)
            {
                XmlNodeList cells = rows[r].SelectNodes("CELL");
                for (int c = 0; c < columns.Count && c < cells.Count; c++)
                {
                    string posted = postCollection[CellName(r, c)];
                    if (posted == null || columns[c].IsLabel)
                    {
                        continue;
                    }
                    XmlElement cell = (XmlElement)cells[c];
                    if (columns[c].IsList)
                    {
                        // 未改选：回发的仍是单元格显示的文字（选项无值时），单元格保持原来的值
                        if (posted == cell.GetAttribute("text"))
                        {
                            continue;
                        }
                        string text = posted;
                        foreach (string[] option in columns[c].Options())
                        {
                            if (option[1] == posted)
                            {
                                text = option[0];
                                break;
                            }
                        }
                        changed |= cell.GetAttribute("value") != posted || cell.GetAttribute("text") != text;
                        cell.SetAttribute("value", posted);
                        cell.SetAttribute("text", text);
                    }
                    else
                    {
                        changed |= cell.GetAttribute("text") != posted;
                        cell.SetAttribute("text", posted);
                    }
                }
            }
            if (changed)
            {
                DataXml = doc.DocumentElement.OuterXml;
            }
            return changed || added;
        }

        public void RaisePostDataChangedEvent()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
