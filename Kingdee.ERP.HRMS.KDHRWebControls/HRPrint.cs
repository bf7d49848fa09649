using System;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.HRMS.KDHRWebControls
{
    /// <summary>
    /// 报表（台账）控件：把 DataSource 中 FieldText 所列的字段呈现为表格。
    /// HeaderText、FieldText、ItemWidthText（像素）、ItemAlignText 都以 | 分隔，一项对应一列；
    /// 前 HideColsCount 列隐藏（如 ID 列），ShowOrder 时最前面加序号列，ShowTitle 时表格上方显示 Tag。
    /// </summary>
    [ToolboxData("<{0}:HRPrint runat=server></{0}:HRPrint>")]
    public class HRPrint : WebControl
    {
        private const int OrderWidth = 40;
        private DataTable __data;

        public HRPrint()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText { get { return Str("HeaderText"); } set { ViewState["HeaderText"] = value; } }
        public string FieldText { get { return Str("FieldText"); } set { ViewState["FieldText"] = value; } }
        public string ItemWidthText { get { return Str("ItemWidthText"); } set { ViewState["ItemWidthText"] = value; } }
        /// <summary>各列的对齐：left、center 或 right</summary>
        public string ItemAlignText { get { return Str("ItemAlignText"); } set { ViewState["ItemAlignText"] = value; } }
        /// <summary>报表标题</summary>
        public string Tag { get { return Str("Tag"); } set { ViewState["Tag"] = value; } }

        public int HideColsCount { get { return Int("HideColsCount"); } set { ViewState["HideColsCount"] = value; } }
        /// <summary>滚动时固定在左侧的列数（不计隐藏列）</summary>
        public int FixedCols { get { return Int("FixedCols"); } set { ViewState["FixedCols"] = value; } }
        /// <summary>汇总方式：大于 0 时最后一行作为汇总行显示</summary>
        public int GetherType { get { return Int("GetherType"); } set { ViewState["GetherType"] = value; } }

        public bool ShowOrder { get { return Bool("ShowOrder"); } set { ViewState["ShowOrder"] = value; } }
        public bool ShowTitle { get { return Bool("ShowTitle"); } set { ViewState["ShowTitle"] = value; } }
        /// <summary>为真时高度随内容，不再按 Height 滚动</summary>
        public bool AutoHeight { get { return Bool("AutoHeight"); } set { ViewState["AutoHeight"] = value; } }

        /// <summary>
        /// DataTable、DataSet（取第一个表）或 DataView；赋值时即取下数据。
        /// </summary>
        public object DataSource
        {
            get { return __data; }
            set
            {
                DataTable table = value as DataTable;
                if (value is DataSet)
                {
                    table = ((DataSet)value).Tables.Count > 0 ? ((DataSet)value).Tables[0] : null;
                }
                else if (value is DataView)
                {
                    table = ((DataView)value).ToTable();
                }
                __data = table == null ? null : table.Copy();
            }
        }

        private string Str(string key)
        {
            object o = ViewState[key];
            return o == null ? string.Empty : (string)o;
        }

        private int Int(string key)
        {
            object o = ViewState[key];
            return o == null ? 0 : (int)o;
        }

        private bool Bool(string key)
        {
            object o = ViewState[key];
            return o != null && (bool)o;
        }

        /// <summary>
        /// 台账的客户端脚本 js/HRPrint.js（导出 iLdgExportData）
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(HRPrint), "HRPrint", ResolveUrl("~/js/HRPrint.js"));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // 标出台账（值为标题），供 iLdgExportData 找到它并命名导出的文件
            writer.AddAttribute("ledger", Tag);
            writer.AddStyleAttribute("overflow", AutoHeight ? "visible" : "auto");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string[] fields = FieldText.Length == 0 ? new string[0] : FieldText.Split('|');
            string[] headers = HeaderText.Split('|');
            string[] widths = ItemWidthText.Split('|');
            string[] aligns = ItemAlignText.Split('|');

            if (ShowTitle && Tag.Length > 0)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, "center");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(Tag);
                writer.RenderEndTag();
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (ShowOrder)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, OrderWidth.ToString() + "px");
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.RenderEndTag();
            }
            for (int c = 0; c < fields.Length; c++)
            {
                AddColumnStyle(writer, c, widths, null);
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(c < headers.Length ? headers[c] : fields[c]);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            int rows = __data == null ? 0 : __data.Rows.Count;
            for (int r = 0; r < rows; r++)
            {
                bool gather = GetherType > 0 && r == rows - 1;
                if (gather)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (ShowOrder)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (!gather)
                    {
                        writer.Write((r + 1).ToString());
                    }
                    writer.RenderEndTag();
                }
                for (int c = 0; c < fields.Length; c++)
                {
                    AddColumnStyle(writer, c, widths, aligns);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (__data.Columns.Contains(fields[c]))
                    {
                        writer.WriteEncodedText(Convert.ToString(__data.Rows[r][fields[c]], CultureInfo.CurrentCulture));
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private void AddColumnStyle(HtmlTextWriter writer, int column, string[] widths, string[] aligns)
        {
            if (column < HideColsCount)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                return;
            }
            int w;
            if (column < widths.Length && int.TryParse(widths[column], out w) && w > 0)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, w.ToString() + "px");
            }
            if (aligns != null && column < aligns.Length && aligns[column].Length > 0)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, aligns[column]);
            }
            if (column - HideColsCount < FixedCols)
            {
                // 固定列贴在左侧：偏移为其前面各可见列（含序号列）的宽度之和
                int left = ShowOrder ? OrderWidth : 0;
                for (int i = HideColsCount; i < column && i < widths.Length; i++)
                {
                    int wi;
                    if (int.TryParse(widths[i], out wi)) left += wi;
                }
                writer.AddStyleAttribute("position", "sticky");
                writer.AddStyleAttribute("left", left.ToString() + "px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "white");
            }
        }
    }
}
