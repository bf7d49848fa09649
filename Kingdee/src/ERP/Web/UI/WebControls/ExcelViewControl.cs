/*
 * Renders a centred block with a caption paragraph and an ActiveX object tag whose params have the
 * control show an HTML table as a sheet. Render writes the fixed markup. When DataSource is set,
 * Render asks GetExcelInfo to build the table: one header row of column names, then one row per
 * data row. Title and DataSource are plain fields that are read only at render time, so they must
 * be set before the page renders.
 */
using System.Data;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// ExcelViewControl Server控件定义。
    /// 满足如下需求：
    /// 1.在IE中查看EXCEL
    /// </summary>
    [DefaultProperty("Title"), 
    ToolboxData("<{0}:ExcelViewControl runat=server></{0}:ExcelViewControl>")]
    public class ExcelViewControl : WebControl
    {
        /// <summary>
        /// 获取或设置控件标题
        /// </summary>
        private string _title;
        /// <summary>
        /// 控件标题属性
        /// </summary>
        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("Excel报表的标题")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// 获取或设置数据表对象
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// 控件数据源属性
        /// </summary>
        [Description("Excel报表的数据源")]
        public DataTable DataSource
        {
            get { return _dataTable; }
            set { _dataTable = value; }
        }
        /// <summary>
        /// 呈现控件
        /// </summary>
        /// <param name="output">HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter output)
        {
            output.WriteLine("<div id=\"excelDiv\" align=\"center\">");
            output.WriteLine("<p>" + _title + "</p>");
            output.WriteLine("<object id=\"objExcel\"");
            // The classid picks the ActiveX control that reads the param elements below; 100%
            // width and height make it fill the surrounding div.
            output.WriteLine("classid=\"CLSID:0002E551-0000-0000-C000-000000000046\" width=\"100%\" height=\"100%\" VIEWASTEXT>");
            //表单标题：DisplayTitleBar
            //值：true|false
            output.WriteLine("<param name=\"DisplayTitleBar\" value=\"false\">");
            //-1：表示：自动适应调整大小
            //0：表示：正常样式
            output.WriteLine("<param name=\"Autofit\" value=\"-1\">");
            //数据类型：HTMLDATA
            //指定由HTMLData提供的数据
            output.WriteLine("<param name=\"DataType\" value=\"HTMLDATA\">");
            // The whole table is written inside this value attribute, between the opening quote
            // here and the closing quote two lines below.
            output.WriteLine("<param name=\"HTMLData\" value=\"");
            // A null DataSource leaves the attribute empty, so the control opens with no data
            // instead of Render failing.
            output.WriteLine(_dataTable == null ? string.Empty : GetExcelInfo(_dataTable));
            output.WriteLine("\">");
            output.WriteLine("</object>");
            output.WriteLine("</div>");
        }
        /// <summary>
        /// 获取Excel文件内容
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns>字符串</returns>
        private string GetExcelInfo(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=0 cellpadding=0 cellspacing=0 width=100% height=100%>");
            sb.Append("\n");
            //写列标头
            sb.Append("<tr>");
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataColumn col = dt.Columns[i];
                sb.Append("<td>" + col.ColumnName + "</td>");
            }
            sb.Append("</tr>");
            sb.Append("\n");
            //写行数据
            foreach (DataRow row in dt.Rows)
            {
                sb.Append("<tr>");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Cells are HTML-encoded, which turns quotes and angle brackets into entities
                    // and keeps cell text from ending the value attribute it sits in. Columns are
                    // read by index in header order, so each cell lines up with its header.
                    sb.Append("<td>" + Page.Server.HtmlEncode(row[i].ToString()) + "</td>");
                }
                sb.Append("</tr>");
                sb.Append("\n");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
