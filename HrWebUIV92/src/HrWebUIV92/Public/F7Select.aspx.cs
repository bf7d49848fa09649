using System;
using System.Data;
using System.Text;
using System.Web;
using System.Xml;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;

namespace HrWebUIV92.Public
{
	/// <summary>
	/// F7 选择页面（树中没有这一页，按其调用者写成）：SelectType 指定 F7Manager 的查询，xmlPath 指定其字段描述
	/// （缺省为 ../XMLF7/查询类名XML.xml），Range 为单位编码（逗号分隔，没有时取 CustomRootItemData，都没有时取当前用户的权限编码），Parameter（没有时为 InParam）为查询的参数
	/// （conditionParams，如公共代码 pubcode 的类别 ID；只取 Guid，因有的查询把它直接接进 SQL）。
	/// 用户选字段、输入值、查询，选中一行（AllowMultiSelect=true 时可勾选多行），确定时把所选行的主键、名称（displayField，
	/// 缺省为描述的第一个显示字段）、单位全称和职位（查询有 PositionID 列时，否则为空）交给打开本页的页面的 Callback 函数。
	/// </summary>
	public class F7Select : Kingdee.HR.Base.KDBasePage
	{
		protected DropDownList ddlField;
		protected TextBox txtValue;
		protected Button btnQuery;
		protected Literal ltResult;

		#region 属性
		/// <summary>
		/// F7 查询
		/// </summary>
		private IF7Manager Search
		{
			get
			{
				IF7Manager search = F7Manager.Instance.GetF7Search(Request["SelectType"]);
				// 未登记的类型得到 F7Item：SelectType 为其表名，displayField 为其显示字段
				F7Item item = search as F7Item;
				if (item != null)
				{
					item.TableName = Request["SelectType"];
					item.DisplayFieldName = Request["displayField"];
				}
				return search;
			}
		}

		/// <summary>
		/// 查询的字段描述（ReportList/Report 节点）
		/// </summary>
		private XmlNode Report
		{
			get
			{
				string path = (Request["xmlPath"] + "").Trim();
				IF7Manager search = Search;
				XmlDocument doc = new XmlDocument();
				// F7Item 没有 xmlPath 时，描述由数据字典按其表名生成
				if (path == "" && search is F7Item)
					doc = ((F7Item)search).GetXmlDoc();
				else
					doc.Load(Server.MapPath(path == "" ? "../XMLF7/" + search.GetType().Name + "XML.xml" : path));
				return doc.SelectSingleNode("ReportList/Report");
			}
		}

		/// <summary>
		/// 权限范围：页面给出的单位编码，否则为当前用户的权限编码
		/// </summary>
		private string[] Ranges
		{
			get
			{
				string range = Request["Range"];
				if (range == null || range == "")
					range = Request["CustomRootItemData"];
				if (range == null || range == "")
					range = WebUtils.GetPermissionCode();
				return range == null || range == "" ? new string[0] : range.Split(',');
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				foreach (XmlElement variable in Report.SelectNodes("Project/Variable"))
					ddlField.Items.Add(new ListItem(variable.GetAttribute("showName"), variable.GetAttribute("table") + "." + variable.GetAttribute("field")));
				BindResult();
			}
		}

		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			BindResult();
		}

		/// <summary>
		/// 按所选字段和值查询，列出描述中显示的字段，每行带主键、名称、单位全称和职位供确定时交回
		/// </summary>
		private void BindResult()
		{
			XmlNode report = Report;
			IF7Manager search = Search;
			Guid parameter;
			string given = Request["Parameter"] == null || Request["Parameter"] == "" ? Request["InParam"] : Request["Parameter"];
			DataTable dt = search.GetSearchResult(ddlField.SelectedValue.ToLower(), txtValue.Text.Trim(), report, Ranges,
				Guid.TryParse(given, out parameter) ? given : "", "");

			System.Collections.ArrayList columns = new System.Collections.ArrayList();
			// displayField 不是结果的列时（如公共代码的 Name，其列为 FName），取描述的第一个显示字段
			string nameField = dt.Columns.Contains(Request["displayField"] + "") ? Request["displayField"] : null;
			foreach (XmlElement variable in report.SelectNodes("Project/Variable[@checked='true']"))
			{
				if (!dt.Columns.Contains(variable.GetAttribute("fieldName")))
					continue;
				if (nameField == null || nameField == "")
					nameField = variable.GetAttribute("fieldName");
				columns.Add(variable);
			}
			string fullField = dt.Columns.Contains("UnitFullName") ? "UnitFullName" : dt.Columns.Contains("FullName") ? "FullName" : nameField;
			string inputType = Request["AllowMultiSelect"] == "true" ? "checkbox" : "radio";
			// 职员行的职位（F7Employee 每行为一个任职：职员与其职位），确定时随所选行交回
			bool hasPosition = dt.Columns.Contains("PositionID");

			StringBuilder html = new StringBuilder("<table id=\"tbResult\" border=\"1\"><tr><th></th>");
			foreach (XmlElement variable in columns)
				html.Append("<th>" + HttpUtility.HtmlEncode(variable.GetAttribute("showName")) + "</th>");
			html.Append("</tr>");
			foreach (DataRow row in dt.Rows)
			{
				html.Append("<tr><td><input type=\"" + inputType + "\" name=\"f7choice\" value=\"" + HttpUtility.HtmlAttributeEncode(row[search.PrimaryKeyField].ToString())
					+ "\" data-name=\"" + HttpUtility.HtmlAttributeEncode(row[nameField].ToString())
					+ "\" data-fullname=\"" + HttpUtility.HtmlAttributeEncode(row[fullField].ToString())
					+ "\" data-position=\"" + (hasPosition ? HttpUtility.HtmlAttributeEncode(row["PositionID"].ToString()) : "") + "\"></td>");
				foreach (XmlElement variable in columns)
					html.Append("<td>" + HttpUtility.HtmlEncode(row[variable.GetAttribute("fieldName")].ToString()) + "</td>");
				html.Append("</tr>");
			}
			ltResult.Text = html.Append("</table>").ToString();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
		}
		#endregion
	}
}
