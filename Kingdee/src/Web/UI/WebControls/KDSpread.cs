using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml;
using System.Web.UI;

namespace Kingdee.Web.UI.WebControls
{
	/// <summary>
	/// 表格控件：HeaderText、FieldText、CellTypes、ColsWidth 都以 | 分隔，一项对应一列；
	/// 数据取自 DataSource（DataTable、DataSet 的第一个表或 DataView）中 FieldText 所列的字段。
	/// 呈现为 id 为 CtrlID 的表格，宽度为 0 的列隐藏（值仍在行中）；表头与数据的单元格都以 field 标出字段。
	/// </summary>
	[ToolboxData("<{0}:KDSpread runat=server></{0}:KDSpread>")]
	public class KDSpread : Control
	{
		private DataTable __data;

		public string HeaderText { get { return Str("HeaderText"); } set { ViewState["HeaderText"] = value; } }
		public string FieldText { get { return Str("FieldText"); } set { ViewState["FieldText"] = value; } }
		public string CellTypes { get { return Str("CellTypes"); } set { ViewState["CellTypes"] = value; } }
		public string ColsWidth { get { return Str("ColsWidth"); } set { ViewState["ColsWidth"] = value; } }
		public string ComboBoxDataSource_Str { get { return Str("ComboBoxDataSource_Str"); } set { ViewState["ComboBoxDataSource_Str"] = value; } }
		/// <summary>客户端表格对象的 id，默认为控件的 ClientID</summary>
		public string CtrlID { get { return Str("CtrlID"); } set { ViewState["CtrlID"] = value; } }
		public string Width { get { return Str("Width"); } set { ViewState["Width"] = value; } }
		public string Height { get { return Str("Height"); } set { ViewState["Height"] = value; } }

		public int ExtentX { get { return Int("ExtentX", 0); } set { ViewState["ExtentX"] = value; } }
		public int ExtentY { get { return Int("ExtentY", 0); } set { ViewState["ExtentY"] = value; } }
		/// <summary>行高（像素）</summary>
		public int RowHeight { get { return Int("RowHeight", 0); } set { ViewState["RowHeight"] = value; } }
		/// <summary>滚动条：0 无，1 水平，2 垂直，3 两者</summary>
		public int ScrollDisplay { get { return Int("ScrollDisplay", 3); } set { ViewState["ScrollDisplay"] = value; } }

		/// <summary>是否在最前面显示序号列</summary>
		public bool ShowSerialColumn { get { return Bool("ShowSerialColumn", true); } set { ViewState["ShowSerialColumn"] = value; } }
		public bool ShowColHeaders { get { return Bool("ShowColHeaders", true); } set { ViewState["ShowColHeaders"] = value; } }
		public bool AllowSort { get { return Bool("AllowSort", false); } set { ViewState["AllowSort"] = value; } }
		public bool AllowRowMove { get { return Bool("AllowRowMove", false); } set { ViewState["AllowRowMove"] = value; } }
		/// <summary>是否显示第二行标头</summary>
		public bool IsShowSecond { get { return Bool("IsShowSecond", false); } set { ViewState["IsShowSecond"] = value; } }

		/// <summary>列数，即 FieldText 的项数</summary>
		public int MaxCols
		{
			get { return FieldText.Length == 0 ? 0 : FieldText.Split('|').Length; }
		}

		/// <summary>
		/// 赋值时即取下数据（调用方随后可以释放数据表）。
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

		private int Int(string key, int defaultValue)
		{
			object o = ViewState[key];
			return o == null ? defaultValue : (int)o;
		}

		private bool Bool(string key, bool defaultValue)
		{
			object o = ViewState[key];
			return o == null ? defaultValue : (bool)o;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			string[] fields = FieldText.Length == 0 ? new string[0] : FieldText.Split('|');
			string[] headers = HeaderText.Split('|');
			string[] widths = ColsWidth.Split('|');

			string overflow = ScrollDisplay == 0 ? "hidden" : ScrollDisplay == 1 ? "auto hidden" : ScrollDisplay == 2 ? "hidden auto" : "auto";
			writer.AddStyleAttribute("overflow", overflow);
			if (Width.Length > 0) writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Size(Width));
			if (Height.Length > 0) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Size(Height));
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			writer.AddAttribute(HtmlTextWriterAttribute.Id, CtrlID.Length > 0 ? CtrlID : this.ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
			writer.RenderBeginTag(HtmlTextWriterTag.Table);

			if (ShowColHeaders)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				if (ShowSerialColumn)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Th);
					writer.RenderEndTag();
				}
				for (int c = 0; c < fields.Length; c++)
				{
					AddColumnStyle(writer, widths, c);
					// 表头也标出字段：页面的脚本据此添加新行（没有数据行时也可）
					writer.AddAttribute("field", fields[c]);
					writer.RenderBeginTag(HtmlTextWriterTag.Th);
					writer.WriteEncodedText(c < headers.Length ? headers[c] : fields[c]);
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}

			if (__data != null)
			{
				for (int r = 0; r < __data.Rows.Count; r++)
				{
					if (RowHeight > 0) writer.AddStyleAttribute(HtmlTextWriterStyle.Height, RowHeight.ToString() + "px");
					writer.RenderBeginTag(HtmlTextWriterTag.Tr);
					if (ShowSerialColumn)
					{
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						writer.Write((r + 1).ToString());
						writer.RenderEndTag();
					}
					for (int c = 0; c < fields.Length; c++)
					{
						AddColumnStyle(writer, widths, c);
						writer.AddAttribute("field", fields[c]);
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						if (__data.Columns.Contains(fields[c]))
						{
							writer.WriteEncodedText(Convert.ToString(__data.Rows[r][fields[c]], CultureInfo.CurrentCulture));
						}
						writer.RenderEndTag();
					}
					writer.RenderEndTag();
				}
			}
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		/// <summary>
		/// ColsWidth 的值是字符数：0 隐藏该列，否则宽度为该数目的 em。
		/// </summary>
		private static void AddColumnStyle(HtmlTextWriter writer, string[] widths, int column)
		{
			int w;
			if (column >= widths.Length || !int.TryParse(widths[column], out w)) return;
			if (w == 0)
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			else
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, (w / 2.0).ToString(CultureInfo.InvariantCulture) + "em");
		}

		/// <summary>
		/// 下拉列的选项（ComboBoxDataSource_Str 中"字段=XML"的 XML）：SPComboBox 下每个 Items 的 Name 为显示文本，Value 为值。
		/// </summary>
		public static string GetXMLByComboxData(DataTable data, string textField, string valueField)
		{
			StringBuilder xml = new StringBuilder("<SPComboBox>");
			foreach (DataRow row in data.Rows)
				AppendComboItem(xml, row[textField].ToString(), row[valueField].ToString());
			return xml.Append("</SPComboBox>").ToString();
		}

		/// <summary>同上，选项取自 Hashtable：键为值，值为显示文本。</summary>
		public static string GetXMLByComboxData(Hashtable data)
		{
			StringBuilder xml = new StringBuilder("<SPComboBox>");
			foreach (DictionaryEntry item in data)
				AppendComboItem(xml, Convert.ToString(item.Value), Convert.ToString(item.Key));
			return xml.Append("</SPComboBox>").ToString();
		}

		private static void AppendComboItem(StringBuilder xml, string name, string value)
		{
			xml.Append("<Items><Name>").Append(SecurityElement.Escape(name)).Append("</Name><Value>")
				.Append(SecurityElement.Escape(value)).Append("</Value></Items>");
		}

		/// <summary>
		/// 客户端提交的修改数据转为表：root/col 的子节点依次为列名，每个 root/row 的子节点依次为该行各列的值（字符串）。
		/// </summary>
		public static DataTable GetDataTableByChangedXmlDoc(XmlDocument doc)
		{
			DataTable table = new DataTable();
			XmlNode cols = doc.SelectSingleNode("root/col");
			if (cols != null)
				foreach (XmlNode col in cols.ChildNodes)
					table.Columns.Add(col.InnerText, typeof(string));
			foreach (XmlNode row in doc.SelectNodes("root/row"))
			{
				DataRow dataRow = table.NewRow();
				for (int i = 0; i < row.ChildNodes.Count && i < table.Columns.Count; i++)
					dataRow[i] = row.ChildNodes[i].InnerText;
				table.Rows.Add(dataRow);
			}
			return table;
		}

		private static string Size(string value)
		{
			int n;
			return int.TryParse(value, out n) ? n.ToString() + "px" : value;
		}
	}
}
