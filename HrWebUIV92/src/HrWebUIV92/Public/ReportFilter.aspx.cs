using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Public
{
	/// <summary>
	/// 报表过滤页面（树中没有这一页，按其调用者写成）：Type 指定报表，FilterXmlDoc 给出其定义（条件、排序、显示项目、高级页面）；
	/// 用户在该报表上的方案可选用、保存（同名者拒绝）、删除、设为个人默认；确定时按页面上的条件生成方案内容，
	/// 以 SchemaSessionFactory.SaveSchemaSession(Type, …) 交给列表（列表用 GetSchemaSession(Type) 读取），
	/// 报表定义放入 Session["ReportFilterDocument"]，然后打开 path（ReLoadMain=True 时在父框架中打开），并带上 Type；
	/// 没有 path 而报表定义有显示项目页面（员工批查询）时，把条件、排序、所选字段和范围交给打开本页的页面。
	/// 方案内容的组成同桌面端 FrmConditionOfSelect：内容（Content）、条件（Conditions）、排序（Sorts）、显示项目（Projects）。
	/// 条件字段为 select 时在其选项中选，为 dialog 时在其 F7 选择页面中选：条件比较所选的值（主键，string 型的 dialog 字段比较名称），方案的条件中保存值和名称（valueName）。
	/// </summary>
	public class ReportFilter : Kingdee.HR.Base.KDBasePage
	{
		protected Label lblReport;
		protected DropDownList ddlSchema;
		protected TextBox txtSchemaName;
		protected KDErpButton btnSave;
		protected KDErpButton btnDelete;
		protected KDErpButton btnDefault;
		protected Repeater rptCondition;
		protected Repeater rptSort;
		protected CheckBoxList cblProject;
		protected HtmlInputHidden hdHighLevels;
		protected HtmlInputHidden hdProject;
		protected HtmlInputHidden hdStatMode;
		protected KDErpButton btnOK;
		protected Literal ltScript;

		/// <summary>
		/// 比较符（SQL）及其名称
		/// </summary>
		private static readonly string[] Compares = { "=", "<>", ">", ">=", "<", "<=", "like", "not like", "is null", "is not null" };
		private static readonly string[] CompareNames = { "等于", "不等于", "大于", "大于等于", "小于", "小于等于", "包含", "不包含", "为空", "不为空" };

		#region 属性
		/// <summary>
		/// 报表类型
		/// </summary>
		protected string ReportType
		{
			get { return Request["Type"]; }
		}

		/// <summary>
		/// 高级页面地址（带所选方案的 SchemaId），报表定义没有高级页面时为空串
		/// </summary>
		protected string HighLevelUrl
		{
			get { return ViewState["HighLevelUrl"] == null ? "" : ViewState["HighLevelUrl"].ToString(); }
			set { ViewState["HighLevelUrl"] = value; }
		}

		/// <summary>
		/// 统计方式页面地址（报表定义的 StatisticMode，带所选方案的 SchemaId），没有时为空串
		/// </summary>
		protected string StatModeUrl
		{
			get { return ViewState["StatModeUrl"] == null ? "" : ViewState["StatModeUrl"].ToString(); }
			set { ViewState["StatModeUrl"] = value; }
		}

		/// <summary>
		/// 显示项目页面地址（报表定义的 Project/Url，如员工批查询选修改字段的页面），没有时为空串
		/// </summary>
		protected string ProjectUrl
		{
			get { return Report == null || Report.SelectSingleNode("Project/Url") == null ? "" : Report.SelectSingleNode("Project/Url").InnerText.Trim(); }
		}

		/// <summary>
		/// 条件字段的取值方式（脚本对象，键为条件变量的序号）：displayType="select" 的字段列出其 valueRef 的选项（options：值、文字），
		/// displayType="dialog" 的字段给出其 valueRef 的地址（url，加上 Callback 后打开，选中行的主键为值、名称为文字）；
		/// 其他字段照旧输入
		/// </summary>
		protected string ValueRefs
		{
			get
			{
				StringBuilder js = new StringBuilder("{");
				XmlNodeList variables = Report == null ? null : Report.SelectNodes("Condition/Variable");
				for (int i = 0; variables != null && i < variables.Count; i++)
				{
					XmlElement variable = (XmlElement)variables[i];
					string chooser = Chooser(variable);
					if (chooser == "")
					{
						continue;
					}
					js.Append(js.Length > 1 ? "," : "").Append("'" + i + "':{");
					if (chooser == "select")
					{
						js.Append("options:[");
						foreach (XmlElement option in ValueRefNodes(variable))
						{
							js.Append("[" + JsString(option.GetAttribute("value")) + "," + JsString(option.GetAttribute("text")) + "],");
						}
						js.Append("]}");
					}
					else
					{
						js.Append("url:" + JsString("../" + ((XmlElement)ValueRefNodes(variable)[0]).GetAttribute("url")) + "}");
					}
				}
				return js.Append("}").ToString();
			}
		}

		/// <summary>
		/// 报表定义的 Report 节点；没有定义时为 null
		/// </summary>
		private XmlNode Report
		{
			get
			{
				XmlDocument doc = (XmlDocument)Session["ReportFilterDocument"];
				return doc == null ? null : doc.SelectSingleNode("/ReportList/Report");
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ReportFilter));
			ltScript.Text = "";
			if (!IsPostBack)
			{
				BindSchemaList();
				//高级页面（ActualDetailAdvance）保存条件后带 ReLoadMain=True 重新打开本页，其条件在 Session["ActualHighLevels"] 中（推断）
				bool reload = Request["ReLoadMain"] == "True" && Session["ActualHighLevels"] != null && Session["ActualHighLevels"].ToString() != "";
				ShowSchema(reload ? Guid.Empty : SelectedSchemaId());
				if (reload)
				{
					hdHighLevels.Value = Session["ActualHighLevels"].ToString();
				}
			}
		}

		#region 方案
		/// <summary>
		/// 所选方案的 ID；没有方案时为 Guid.Empty
		/// </summary>
		private Guid SelectedSchemaId()
		{
			return ddlSchema.SelectedValue == "" ? Guid.Empty : new Guid(ddlSchema.SelectedValue);
		}

		/// <summary>
		/// 用户在该报表上的方案及系统默认方案；选中高级页面要求保留的方案（Session["selectedSchema"]），否则个人默认方案、系统默认方案
		/// </summary>
		private void BindSchemaList()
		{
			string selected = ddlSchema.SelectedValue;
			if (!IsPostBack && Session["selectedSchema"] != null)
			{
				selected = Session["selectedSchema"].ToString();
			}
			DataTable dt = FilterSchema.GetSchemeByReportName(WebUtils.CurrentUser.ID, ReportType);
			ddlSchema.Items.Clear();
			foreach (DataRow dr in dt.Rows)
			{
				string name = dr["SchemaName"].ToString();
				if (dr["schemetype"].ToString() == ((int)FilterSchemeType.PersonalDefaultScheme).ToString())
				{
					name += HRResource.GetResource("（个人默认）", "");
				}
				else if (dr["schemetype"].ToString() == ((int)FilterSchemeType.SystemDefaultScheme).ToString())
				{
					name += HRResource.GetResource("（系统默认）", "");
				}
				ddlSchema.Items.Add(new ListItem(name, dr["ID"].ToString()));
			}
			if (ddlSchema.Items.FindByValue(selected) == null)
			{
				DataRow[] rows = dt.Select("schemetype = " + (int)FilterSchemeType.PersonalDefaultScheme);
				if (rows.Length == 0)
				{
					rows = dt.Select("schemetype = " + (int)FilterSchemeType.SystemDefaultScheme);
				}
				selected = rows.Length > 0 ? rows[0]["ID"].ToString() : (dt.Rows.Count > 0 ? dt.Rows[0]["ID"].ToString() : "");
			}
			ddlSchema.ClearSelection();
			if (selected != "")
			{
				ddlSchema.Items.FindByValue(selected).Selected = true;
			}
		}

		/// <summary>
		/// 取报表定义，并在页面上显示方案的条件、排序、显示项目、高级条件
		/// </summary>
		/// <param name="definitionSchemaId">报表定义所依据的方案（实绩明细报表按其高级条件取业务类别的字段）</param>
		private void ShowSchema(Guid definitionSchemaId)
		{
			//组织单元实绩报表按组织单元取名称（推断），其他报表为 0
			int examType = ReportType == "UnitActualReport" ? 1 : 0;
			Session["ReportFilterDocument"] = new FilterXmlDoc(examType, definitionSchemaId).GetXmlDoc(ReportType, User.Identity.Name);
			XmlNode report = Report;

			Guid schemaId = SelectedSchemaId();
			FilterSchema schema = schemaId == Guid.Empty ? null : new FilterSchema(schemaId);
			XmlDocument content = schema == null ? null : schema.Content;
			txtSchemaName.Text = schema == null || schema.Creator != WebUtils.CurrentUser.ID ? "" : schema.Name;
			hdHighLevels.Value = schema == null ? "" : schema.HighLevels;
			lblReport.Text = report == null || report.SelectSingleNode("Comment") == null ? ReportType : report.SelectSingleNode("Comment").InnerText;

			HighLevelUrl = "";
			if (report != null && report.SelectSingleNode("HighLevel") != null && report.SelectSingleNode("HighLevel").InnerText.Trim() != "")
			{
				string url = report.SelectSingleNode("HighLevel").InnerText.Trim();
				HighLevelUrl = schema == null ? url : url + (url.IndexOf('?') == -1 ? "?" : "&") + "SchemaId=" + schema.Id.ToString();
			}
			StatModeUrl = hdStatMode.Value = "";
			if (report != null && report.SelectSingleNode("StatisticMode") != null && report.SelectSingleNode("StatisticMode").InnerText.Trim() != "")
			{
				string url = report.SelectSingleNode("StatisticMode").InnerText.Trim();
				StatModeUrl = schema == null ? url : url + (url.IndexOf('?') == -1 ? "?" : "&") + "SchemaId=" + schema.Id.ToString();
			}

			//条件：方案中的条件及两个空行
			XmlNodeList conditions = Defaults(schema == null ? "" : schema.ConditionsXML);
			rptCondition.DataSource = new int[conditions.Count + 2];
			rptCondition.DataBind();
			for (int i = 0; i < rptCondition.Items.Count; i++)
			{
				RepeaterItem item = rptCondition.Items[i];
				DropDownList ddlField = (DropDownList)item.FindControl("ddlField");
				DropDownList ddlCompare = (DropDownList)item.FindControl("ddlCompare");
				DropDownList ddlLink = (DropDownList)item.FindControl("ddlLink");
				BindVariables(ddlField, "Condition");
				for (int j = 0; j < Compares.Length; j++)
				{
					ddlCompare.Items.Add(new ListItem(HRResource.GetResource(CompareNames[j], ""), Compares[j]));
				}
				ddlLink.Items.Add(new ListItem(HRResource.GetResource("并且", ""), "and"));
				ddlLink.Items.Add(new ListItem(HRResource.GetResource("或者", ""), "or"));
				if (i < conditions.Count)
				{
					XmlElement condition = (XmlElement)conditions[i];
					SelectVariable(ddlField, "Condition", condition.GetAttribute("table"), condition.GetAttribute("field"));
					Select(ddlCompare, condition.GetAttribute("compare"));
					((TextBox)item.FindControl("txtValue")).Text = condition.GetAttribute("valueName");
					((HtmlInputHidden)item.FindControl("hdValue")).Value = condition.GetAttribute("value");
					Select(ddlLink, condition.GetAttribute("link"));
				}
			}

			//排序：方案中的排序（没有时取方案内容的排序）及一个空行
			XmlNodeList sorts = Defaults(schema == null ? "" : schema.SortsXML);
			if (sorts.Count == 0 && content != null)
			{
				sorts = content.SelectNodes("/Schema/Order/Field");
			}
			rptSort.DataSource = new int[sorts.Count + 1];
			rptSort.DataBind();
			for (int i = 0; i < rptSort.Items.Count; i++)
			{
				DropDownList ddlSortField = (DropDownList)rptSort.Items[i].FindControl("ddlSortField");
				DropDownList ddlSort = (DropDownList)rptSort.Items[i].FindControl("ddlSort");
				BindVariables(ddlSortField, "Sort");
				ddlSort.Items.Add(new ListItem(HRResource.GetResource("升序", ""), "ASC"));
				ddlSort.Items.Add(new ListItem(HRResource.GetResource("降序", ""), "DESC"));
				if (i < sorts.Count)
				{
					XmlElement sort = (XmlElement)sorts[i];
					SelectVariable(ddlSortField, "Sort", sort.HasAttribute("table") ? sort.GetAttribute("table") : sort.GetAttribute("tableName"),
						sort.HasAttribute("field") ? sort.GetAttribute("field") : sort.GetAttribute("sysName"));
					Select(ddlSort, sort.GetAttribute("sort").ToUpper());
				}
			}

			//显示项目：方案中的显示项目，没有时为方案内容的显示字段，都没有时为报表定义选中的项目
			XmlNodeList projects = Defaults(schema == null ? "" : schema.ProjectsXML);
			XmlNodeList fields = content == null ? null : content.SelectNodes("/Schema/Select/Field");
			cblProject.Items.Clear();
			BindVariables(cblProject, "Project");
			StringBuilder keys = new StringBuilder("|");
			foreach (ListItem item in cblProject.Items)
			{
				XmlElement variable = Variable("Project", item.Value);
				string key = (variable.GetAttribute("table") + "." + variable.GetAttribute("field")).ToLower();
				keys.Append(key + "|");
				if (projects.Count > 0)
				{
					foreach (XmlElement project in projects)
						item.Selected |= (project.GetAttribute("table") + "." + project.GetAttribute("field")).ToLower() == key;
				}
				else if (fields != null && fields.Count > 0)
				{
					foreach (XmlElement field in fields)
						item.Selected |= (field.GetAttribute("tableName") + "." + field.GetAttribute("sysName")).ToLower() == key;
				}
				else
				{
					item.Selected = variable.GetAttribute("checked").ToLower() == "true";
				}
			}
			//方案内容中有、报表定义中没有的显示字段，照样列出（选中）
			for (int i = 0; fields != null && i < fields.Count; i++)
			{
				XmlElement field = (XmlElement)fields[i];
				if (keys.ToString().IndexOf("|" + (field.GetAttribute("tableName") + "." + field.GetAttribute("sysName")).ToLower() + "|") == -1)
				{
					ListItem item = new ListItem(field.GetAttribute("showName"), "s" + i);
					item.Selected = true;
					cblProject.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// 方案的 ConditionsXML、SortsXML、ProjectsXML 中的各项（Default 节点）
		/// </summary>
		private static XmlNodeList Defaults(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Defaults>" + xml + "</Defaults>");
			return doc.DocumentElement.ChildNodes;
		}
		#endregion

		#region 报表定义
		/// <summary>
		/// 报表定义中某一部分（Condition、Sort、Project）的变量，值为其序号；没有字段或名称的变量不列出
		/// </summary>
		private void BindVariables(ListControl list, string part)
		{
			if (list is DropDownList)
			{
				list.Items.Add(new ListItem("", ""));
			}
			if (Report == null)
			{
				return;
			}
			XmlNodeList variables = Report.SelectNodes(part + "/Variable");
			for (int i = 0; i < variables.Count; i++)
			{
				XmlElement variable = (XmlElement)variables[i];
				if (variable.GetAttribute("field") != "" && variable.GetAttribute("fieldName") != "")
				{
					list.Items.Add(new ListItem(variable.GetAttribute("fieldName"), i.ToString()));
				}
			}
		}

		/// <summary>
		/// 选中表、字段相同的变量
		/// </summary>
		private void SelectVariable(DropDownList list, string part, string table, string field)
		{
			foreach (ListItem item in list.Items)
			{
				XmlElement variable = item.Value == "" ? null : Variable(part, item.Value);
				if (variable != null && variable.GetAttribute("table").ToLower() == table.ToLower() && variable.GetAttribute("field").ToLower() == field.ToLower())
				{
					Select(list, item.Value);
					return;
				}
			}
		}

		/// <summary>
		/// 条件变量的 valueRef 所指的节点（同一 Condition 中以其为名的选项或地址）
		/// </summary>
		private static System.Collections.ArrayList ValueRefNodes(XmlElement variable)
		{
			System.Collections.ArrayList nodes = new System.Collections.ArrayList();
			string valueRef = variable.GetAttribute("valueRef");
			foreach (XmlNode node in variable.ParentNode.ChildNodes)
			{
				if (valueRef != "" && node.Name == valueRef)
				{
					nodes.Add(node);
				}
			}
			return nodes;
		}

		/// <summary>
		/// 条件变量的取值方式："select"（有选项）、"dialog"（地址为 F7 选择页面，或交给它的 Trees/….aspx；
		/// Trees/QuickTree.aspx、Trees/NationTree.aspx 树中没有）或 ""（输入）
		/// </summary>
		private static string Chooser(XmlElement variable)
		{
			System.Collections.ArrayList nodes = ValueRefNodes(variable);
			string displayType = variable.GetAttribute("displayType").ToLower();
			if (displayType == "select" && nodes.Count > 0)
			{
				return "select";
			}
			string url = nodes.Count > 0 ? ((XmlElement)nodes[0]).GetAttribute("url").ToLower() : "";
			if (displayType == "dialog" && (url.StartsWith("public/f7select.aspx") || url.StartsWith("trees/") && !url.StartsWith("trees/quicktree.aspx") && !url.StartsWith("trees/nationtree.aspx")))
			{
				return "dialog";
			}
			return "";
		}

		private XmlElement Variable(string part, string index)
		{
			return (XmlElement)Report.SelectNodes(part + "/Variable")[int.Parse(index)];
		}

		private static void Select(DropDownList list, string value)
		{
			if (list.Items.FindByValue(value) != null)
			{
				list.ClearSelection();
				list.Items.FindByValue(value).Selected = true;
			}
		}
		#endregion

		#region 生成方案内容
		/// <summary>
		/// 按页面上的条件、排序、显示项目和高级条件生成方案内容（SchemaContentParser.CreateSchema 的结构，SQL 由 SchemaConvert 从中生成），
		/// 以及方案的条件、排序、显示项目串（FilterSchema.ConditionsXML、SortsXML、ProjectsXML 的格式）；有错时返回 null 并提示
		/// </summary>
		private XmlDocument BuildContent(out string conditions, out string sorts, out string projects)
		{
			StringBuilder sbConditions = new StringBuilder(), sbSorts = new StringBuilder(), sbProjects = new StringBuilder();
			conditions = sorts = projects = "";
			XmlNode report = Report;
			Guid schemaId = SelectedSchemaId();
			XmlDocument baseContent = schemaId == Guid.Empty ? null : new FilterSchema(schemaId).Content;
			XmlDocument content = SchemaContentParser.CreateSchema(hdHighLevels.Value);
			XmlElement schemaElement = content.DocumentElement;
			XmlElement order = content.CreateElement("Order");
			schemaElement.InsertAfter(order, schemaElement.SelectSingleNode("Where"));

			//数据来源、统计方式：报表定义的 From，没有时为所选方案的
			XmlNode from = report != null && report.SelectSingleNode("From") != null ? report.SelectSingleNode("From")
				: (baseContent == null ? null : baseContent.SelectSingleNode("/Schema/From"));
			if (from != null)
			{
				schemaElement.ReplaceChild(content.ImportNode(from, true), schemaElement.SelectSingleNode("From"));
			}
			if (baseContent != null && baseContent.SelectSingleNode("/Schema/StatMode") != null)
			{
				schemaElement.SelectSingleNode("StatMode").InnerXml = baseContent.SelectSingleNode("/Schema/StatMode").InnerXml;
			}
			//统计方式页面交出的统计方式（推断：GetStatMode()），代替所选方案的
			if (hdStatMode.Value != "")
			{
				schemaElement.SelectSingleNode("StatMode").InnerText = hdStatMode.Value;
			}

			//条件
			XmlElement where = (XmlElement)schemaElement.SelectSingleNode("Where");
			XmlElement last = null;
			for (int i = 0; i < rptCondition.Items.Count; i++)
			{
				RepeaterItem item = rptCondition.Items[i];
				string index = ((DropDownList)item.FindControl("ddlField")).SelectedValue;
				if (index == "")
				{
					continue;
				}
				XmlElement variable = Variable("Condition", index);
				DropDownList ddlCompare = (DropDownList)item.FindControl("ddlCompare");
				DropDownList ddlLink = (DropDownList)item.FindControl("ddlLink");
				string compare = ddlCompare.SelectedValue;
				string text = ((TextBox)item.FindControl("txtValue")).Text.Trim();
				string valueType = variable.GetAttribute("valueType").ToLower();
				//选项或 F7 选择页面所选的字段：比较所选的值（主键），文字（名称）只作显示；string 型的 dialog 字段（职称类别、职称级别）比较所选的名称
				string chooser = Chooser(variable);
				string given = chooser == "" || chooser == "dialog" && valueType == "string" ? text : ((HtmlInputHidden)item.FindControl("hdValue")).Value.Trim();
				string value = "";
				if (compare != "is null" && compare != "is not null")
				{
					decimal number;
					DateTime date;
					if (given == "")
					{
						Alert(string.Format(HRResource.GetResource("第{0}行比较值列不能为空。", ""), i + 1));
						return null;
					}
					if (valueType == "int" || valueType == "numeric" || valueType == "decimal" || valueType == "bit")
					{
						if (!decimal.TryParse(given, out number))
						{
							Alert(string.Format(HRResource.GetResource("第{0}行比较值不是数字。", ""), i + 1));
							return null;
						}
						value = number.ToString();
					}
					else if (valueType == "datetime" && !DateTime.TryParse(given, out date))
					{
						Alert(string.Format(HRResource.GetResource("第{0}行比较值不是日期。", ""), i + 1));
						return null;
					}
					else
					{
						value = "'" + (compare.EndsWith("like") ? "%" + given + "%" : given).Replace("'", "''") + "'";
					}
				}
				last = content.CreateElement("Field");
				last.SetAttribute("left", "");
				last.SetAttribute("tableName", variable.GetAttribute("table"));
				last.SetAttribute("sysName", variable.GetAttribute("field"));
				last.SetAttribute("showName", variable.GetAttribute("fieldName"));
				last.SetAttribute("compare", compare);
				last.SetAttribute("valueType", variable.GetAttribute("valueType"));
				last.SetAttribute("value", value);
				last.SetAttribute("right", "");
				last.SetAttribute("link", ddlLink.SelectedValue);
				where.AppendChild(last);
				if (sbConditions.Length > 0)
				{
					sbConditions.Append("~");
				}
				//left,table,field,fieldName,valueType,compare,compareName,value,valueName,displayType,valueRef,right,link,linkName
				sbConditions.Append(string.Join(",", new string[] { "", variable.GetAttribute("table"), variable.GetAttribute("field"),
					variable.GetAttribute("fieldName"), variable.GetAttribute("valueType"), compare, ddlCompare.SelectedItem.Text, given, text,
					variable.GetAttribute("displayType"), variable.GetAttribute("valueRef"), "", ddlLink.SelectedValue, ddlLink.SelectedItem.Text }));
			}
			//最后一个条件之后没有逻辑连接
			if (last != null)
			{
				last.SetAttribute("link", "");
			}

			//排序
			for (int i = 0; i < rptSort.Items.Count; i++)
			{
				string index = ((DropDownList)rptSort.Items[i].FindControl("ddlSortField")).SelectedValue;
				if (index == "")
				{
					continue;
				}
				XmlElement variable = Variable("Sort", index);
				DropDownList ddlSort = (DropDownList)rptSort.Items[i].FindControl("ddlSort");
				XmlElement field = content.CreateElement("Field");
				field.SetAttribute("tableName", variable.GetAttribute("table"));
				field.SetAttribute("sysName", variable.GetAttribute("field"));
				field.SetAttribute("sort", ddlSort.SelectedValue);
				order.AppendChild(field);
				if (sbSorts.Length > 0)
				{
					sbSorts.Append("~");
				}
				//squence,table,field,fieldName,sort,sortName
				sbSorts.Append(string.Join(",", new string[] { (i + 1).ToString(), variable.GetAttribute("table"), variable.GetAttribute("field"),
					variable.GetAttribute("fieldName"), ddlSort.SelectedValue, ddlSort.SelectedItem.Text }));
			}

			//显示项目：报表定义的变量，或所选方案内容中的显示字段
			XmlElement select = (XmlElement)schemaElement.SelectSingleNode("Select");
			foreach (ListItem item in cblProject.Items)
			{
				if (!item.Selected)
				{
					continue;
				}
				XmlElement field;
				if (item.Value.StartsWith("s"))
				{
					field = (XmlElement)content.ImportNode(baseContent.SelectNodes("/Schema/Select/Field")[int.Parse(item.Value.Substring(1))], true);
				}
				else
				{
					XmlElement variable = Variable("Project", item.Value);
					field = content.CreateElement("Field");
					field.SetAttribute("tableName", variable.GetAttribute("table"));
					field.SetAttribute("sysName", variable.GetAttribute("field"));
					field.SetAttribute("showName", variable.GetAttribute("fieldName"));
					field.SetAttribute("refTable", variable.GetAttribute("refTable"));
					field.SetAttribute("refField", variable.GetAttribute("refField"));
					field.SetAttribute("showField", variable.GetAttribute("showField"));
					if (variable.HasAttribute("refTableType"))
					{
						field.SetAttribute("refTableType", variable.GetAttribute("refTableType"));
					}
					if (variable.HasAttribute("fBusinessTypeID"))
					{
						field.SetAttribute("fBusinessTypeID", variable.GetAttribute("fBusinessTypeID"));
					}
				}
				select.AppendChild(field);
				if (sbProjects.Length > 0)
				{
					sbProjects.Append("~");
				}
				//table,field,fieldName,checked,refTable,refField,showField
				sbProjects.Append(string.Join(",", new string[] { field.GetAttribute("tableName"), field.GetAttribute("sysName"), field.GetAttribute("showName"),
					"true", field.GetAttribute("refTable"), field.GetAttribute("refField"), field.GetAttribute("showField") }));
			}
			if (cblProject.Items.Count > 0 && select.ChildNodes.Count == 0)
			{
				Alert(HRResource.GetResource("请选择显示项目！", ""));
				return null;
			}

			//报表定义没有条件或排序时，沿用所选方案的
			if (baseContent != null)
			{
				foreach (string part in new string[] { "Condition:Where", "Sort:Order" })
				{
					string[] names = part.Split(':');
					if ((report == null || report.SelectNodes(names[0] + "/Variable[@field!='' and @fieldName!='']").Count == 0) && baseContent.SelectSingleNode("/Schema/" + names[1]) != null)
					{
						schemaElement.SelectSingleNode(names[1]).InnerXml = baseContent.SelectSingleNode("/Schema/" + names[1]).InnerXml;
					}
				}
			}
			conditions = sbConditions.ToString();
			sorts = sbSorts.ToString();
			projects = sbProjects.ToString();
			return content;
		}

		private void Alert(string message)
		{
			ltScript.Text = "alert(" + JsString(message) + ");";
		}

		/// <summary>
		/// 脚本中的字符串常量（单引号括起）
		/// </summary>
		private static string JsString(string value)
		{
			return "'" + value.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.ddlSchema.SelectedIndexChanged += new System.EventHandler(this.ddlSchema_SelectedIndexChanged);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			btnSave.Text = HRResource.GetResource("保存方案", "");
			btnDelete.Text = HRResource.GetResource("删除方案", "");
			btnDefault.Text = HRResource.GetResource("设为默认方案", "");
			btnOK.Text = HRResource.GetResource("确定", "009036040171");
		}
		#endregion

		#region 事件代码
		private void ddlSchema_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowSchema(SelectedSchemaId());
		}

		/// <summary>
		/// 保存方案：名称与所选的本人方案相同时修改该方案，否则以新名称另存（用户在该报表上已有同名方案时拒绝）
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			string name = txtSchemaName.Text.Trim();
			if (name == "")
			{
				Alert(HRResource.GetResource("请输入方案名称！", ""));
				return;
			}
			string conditions, sorts, projects;
			XmlDocument content = BuildContent(out conditions, out sorts, out projects);
			if (content == null)
			{
				return;
			}
			Guid userId = WebUtils.CurrentUser.ID;
			Guid schemaId = SelectedSchemaId();
			FilterSchema schema = schemaId == Guid.Empty ? null : new FilterSchema(schemaId);
			if (schema != null && schema.Creator == userId && schema.Name == name)
			{
				FilterSchema.UpdateSchema(schemaId, name, schema.IsPublic, false, false, content.OuterXml, conditions, sorts, projects);
			}
			else if (FilterSchema.IsExistUserScheme(name, userId, ReportType))
			{
				Alert(HRResource.GetResource("方案名称已经存在，请重新输入！", ""));
				return;
			}
			else
			{
				schemaId = Guid.NewGuid();
				FilterSchema.CreateSchema(schemaId, userId, name, ReportType, false, false, false, content.OuterXml, conditions, sorts, projects);
			}
			BindSchemaList();
			Select(ddlSchema, schemaId.ToString());
			ShowSchema(schemaId);
			Alert(HRResource.GetResource("保存方案成功！", ""));
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			Guid schemaId = SelectedSchemaId();
			if (schemaId == Guid.Empty || !IsOwnSchema(schemaId))
			{
				return;
			}
			if (!FilterSchema.CanBeDelete(schemaId.ToString(), WebUtils.CurrentUser.ID.ToString()))
			{
				Alert(HRResource.GetResource("该方案已在信息类别中使用，不能删除！", ""));
				return;
			}
			FilterSchema.Drop(schemaId);
			BindSchemaList();
			ShowSchema(SelectedSchemaId());
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			Guid schemaId = SelectedSchemaId();
			if (schemaId == Guid.Empty || !IsOwnSchema(schemaId))
			{
				return;
			}
			FilterSchema.SetAsPersonalDefault(schemaId.ToString(), WebUtils.CurrentUser.ID.ToString(), ReportType);
			BindSchemaList();
		}

		/// <summary>
		/// 系统默认方案（及他人的方案）不能删除或设为个人默认
		/// </summary>
		private bool IsOwnSchema(Guid schemaId)
		{
			if (new FilterSchema(schemaId).Creator != WebUtils.CurrentUser.ID)
			{
				Alert(HRResource.GetResource("系统默认方案不允许进行该操作！", ""));
				return false;
			}
			return true;
		}

		/// <summary>
		/// 确定：按页面上的条件生成 SchemaSession（同 SchemaSessionFactory 由默认方案生成的），交给列表，再打开 path
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			string conditions, sorts, projects;
			XmlDocument xmldoc = BuildContent(out conditions, out sorts, out projects);
			if (xmldoc == null)
			{
				return;
			}
			SchemaSession schemaSession = new SchemaSession();
			schemaSession.SchemaContent = xmldoc;
			schemaSession.SqlSelect = SchemaConvert.GetSqlSelect(xmldoc);
			schemaSession.SqlWhere = SchemaConvert.GetSqlWhere(xmldoc);
			schemaSession.SqlOrder = SchemaConvert.GetSqlOrder(xmldoc);
			schemaSession.SqlWhereAdvance = SchemaConvert.GetSqlAdvance(xmldoc);
			schemaSession.SqlStatistic = SchemaConvert.GetSqlStatMode(xmldoc);
			SchemaSessionFactory.Instance.SaveSchemaSession(ReportType, schemaSession);

			string path = Request["path"];
			if (path == null || path == "")
			{
				//员工批查询：把"条件$排序$修改字段$范围"交给打开本页的批修改页面（f_filter）；其他报表（我的考勤汇总、明细记录，我的薪资）：
				//把 SchemaSession 的"显示字段$条件$排序$高级条件"交给打开本页的列表（f_filter，推断：列表按此解析），然后关闭本页；
				//该串留在 Session["ReportFilter:" + Type] 中，列表由 f_filter 回发时读这里的，不读回发的隐藏字段
				string filter = ProjectUrl != "" ? schemaSession.SqlWhere.Trim() + "$" + schemaSession.SqlOrder + "$" + hdProject.Value + "$" + hdHighLevels.Value
					: schemaSession.SqlSelect + "$" + schemaSession.SqlWhere.Trim() + "$" + schemaSession.SqlOrder + "$" + schemaSession.SqlWhereAdvance;
				Session["ReportFilter:" + ReportType] = filter;
				ltScript.Text = "opener.f_filter(" + JsString(filter) + "); window.close();";
				return;
			}
			path = path + (path.IndexOf('?') == -1 ? "?" : "&") + "Type=" + Server.UrlEncode(ReportType);
			if (Request["ReLoadMain"] == "True")
			{
				ltScript.Text = "parent.location.href = '" + path.Replace("'", "\\'") + "';";
			}
			else
			{
				Response.Redirect(path);
			}
		}
		#endregion
	}
}
