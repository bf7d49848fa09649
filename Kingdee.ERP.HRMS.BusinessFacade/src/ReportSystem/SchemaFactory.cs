/*
 * Builds report filter schemas as XML and loads the filter schemas an employee can reach.
 * CreateSchemaContent and its F7 variant put caller-supplied fragments under a root "Schema"
 * element. The From element goes in last because it scans the Field elements already in the
 * document and looks up their tables' categories in the database to emit JoinTable entries.
 * GetSchemaListByEmployee merges four owner queries into one list of FilterSchema objects, and
 * IsContainSchema drops repeats by Id. IsDisplaySchemaWizard and SetIsDisplay read and write a
 * per-employee wizard flag in PUB_SchemaWizard.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem {
	/// <summary>
	/// Schema工厂类
	/// </summary>
	public class SchemaFactory {
		/// <summary>
		/// 缺省的实例对象
		/// </summary>
		private static SchemaFactory _instance;

		/// <summary>
		/// 私有的构造函数
		/// </summary>
		private SchemaFactory() {
		}

		/// <summary>
		/// 取得工厂的单例对象
		/// </summary>
		public static SchemaFactory Instance {
			// Creates the shared instance on first access; every later read returns that same
			// object.
			get {
				if (_instance == null)
					_instance = new SchemaFactory();
				return _instance;
			}
		}

		/// <summary>
		/// 通过Schema标识创建一个Schema对象
		/// </summary>
		/// <param name="schemaId">Schema标识</param>
		/// <returns>Schema对象</returns>
		public ISchema CreateSchema(Guid schemaId) {
			// Both overloads hand all loading to FilterSchema, so every schema made here is a
			// FilterSchema, whether built from an id or from a row.
			return new FilterSchema(schemaId);
		}

		/// <summary>
		/// 通过DataRow创建Schema对象
		/// </summary>
		public ISchema CreateSchema(DataRow dataRow) {
			return new FilterSchema(dataRow);
		}

		#region 创建一个Schema的XmlDocument对象过滤器
		/// <summary>
		/// 创建一个Schema的XmlDocument对象
		/// </summary>
		/// <param name="select">Select语句文本</param>
		/// <param name="from">From语句文本</param>
		/// <param name="where">Where语句文本</param>
		/// <param name="order">Order语句文本</param>
		/// <param name="advance">布局配置管理器配置的表格属性字符串</param>
		/// <param name="statMode">统计项</param>
		/// <param name="runCondition">过滤器运行的必要条件</param>
		/// <param name="sender">发送者ID</param>
		/// <returns>CreateSchemaContent</returns>
		public XmlDocument CreateSchemaContent(string select, string from, string where, string order, string advance, string statMode, string runCondition, string sender) {
			// The children come out in this order: Select, Where, Order, Advance, StatMode,
			// RunCondition, SendCondition, From.
			XmlDocument schemaDoc = new XmlDocument();
			XmlElement xmlSchema = schemaDoc.CreateElement("Schema");
			schemaDoc.AppendChild(xmlSchema);
			// The //Field search in CreateFromElement covers Select, Where and Order alike, so any
			// fragment holding Field elements must be appended before From to count toward the
			// joined tables.
			xmlSchema.AppendChild(CreateSelectElement(schemaDoc, select));
			xmlSchema.AppendChild(CreateWhereElement(schemaDoc, where));
			xmlSchema.AppendChild(CreateOrderElement(schemaDoc, order));
			xmlSchema.AppendChild(CreateAdvanceElement(schemaDoc, advance));
			xmlSchema.AppendChild(CreateStatModeElement(schemaDoc, statMode));
			xmlSchema.AppendChild(CreateRunConditionElement(schemaDoc, runCondition));
			xmlSchema.AppendChild(CreateSendConditionElement(schemaDoc, sender));
			xmlSchema.AppendChild(CreateFromElement(schemaDoc, from));//相关的表必须要在前面把字段都把datatable构造完后才能添加joinTable.
			return schemaDoc;
		}
		/// <summary>
		/// 创建一个Schema的XmlDocument对象
		/// </summary>
		/// <param name="select">Select语句文本</param>
		/// <param name="from">From语句文本</param>
		/// <param name="where">Where语句文本</param>
		/// <param name="order">Order语句文本</param>
		/// <param name="advance">布局配置管理器配置的表格属性字符串</param>
		/// <param name="statMode">统计项</param>
		/// <param name="runCondition">过滤器运行的必要条件</param>
		/// <param name="sender">发送者ID</param>
		/// <returns>CreateSchemaContent</returns>
		public XmlDocument CreateSchemaContentForF7SearchFavorites(string select, string from, string where, string order, string advance, string statMode, string runCondition, string sender) {
			XmlDocument schemaDoc = new XmlDocument();
			XmlElement xmlSchema = schemaDoc.CreateElement("Schema");
			schemaDoc.AppendChild(xmlSchema);
			xmlSchema.AppendChild(CreateSelectElement(schemaDoc, select));
			xmlSchema.AppendChild(CreateWhereElement(schemaDoc, where));
			xmlSchema.AppendChild(CreateOrderElement(schemaDoc, order));
			// Unlike CreateAdvanceElement, this parses advance as markup through InnerXml instead
			// of storing it as escaped text, so here it must be a well-formed XML fragment.
			XmlElement advanceElelemnt = schemaDoc.CreateElement("Advance");
			advanceElelemnt.InnerXml = advance;
			xmlSchema.AppendChild(advanceElelemnt);
			xmlSchema.AppendChild(CreateStatModeElement(schemaDoc, statMode));
			xmlSchema.AppendChild(CreateRunConditionElement(schemaDoc, runCondition));
			xmlSchema.AppendChild(CreateSendConditionElement(schemaDoc, sender));
			xmlSchema.AppendChild(CreateFromElement(schemaDoc, from));//相关的表必须要在前面把字段都把datatable构造完后才能添加joinTable.
			return schemaDoc;
		}

		private XmlElement CreateSelectElement(XmlDocument schemaDoc, string sqlSelect) {
			XmlElement xelSel = schemaDoc.CreateElement("Select");
			// InnerXml parses the string, so an ill-formed fragment throws XmlException, while an
			// empty string leaves the element empty.
			xelSel.InnerXml = sqlSelect;
			return xelSel;
		}

		private XmlElement CreateFromElement(XmlDocument schemaDoc, string sqlFrom) {
			XmlElement xelFrom = schemaDoc.CreateElement("From");
			//把From表加到XML
			XmlElement xelFromTable = schemaDoc.CreateElement("FromTable");
			xelFromTable.InnerXml = sqlFrom;
			xelFrom.AppendChild(xelFromTable);

			//收集相关表
			ArrayList relatedTables = new ArrayList();
			// The XPath runs on the whole document, so it sees only elements already attached
			// under Schema; the From element being built here is not attached yet.
			XmlNodeList fieldList = schemaDoc.SelectNodes("//Field");
			for (int i = 0; i < fieldList.Count; i++) {
				if (fieldList[i] != null && fieldList[i].NodeType == XmlNodeType.Element) {
					XmlElement field = (XmlElement)fieldList[i];
					// Names are uppercased so that comparing with the main table and finding
					// repeats ignore case; fields tagged "hr_emp" and "HR_EMP" give one entry,
					// "HR_EMP". A Field with no tableName yields "", which is collected like any
					// other name unless sqlFrom is also empty.
					string tableName = field.GetAttribute("tableName").ToUpper();
					if (tableName != sqlFrom.ToUpper() && !relatedTables.Contains(tableName))
						relatedTables.Add(tableName);
				}
			}

			DataTable dt;
			// Limits results to tables in a fixed set of category ids; each row returned becomes
			// one JoinTable, so a table linked to two of these categories appears twice.
			StringBuilder sb = new StringBuilder(
				@"SELECT A.ID,A.sys_table_name,A.TableType,C.ID As CategoryID,C.Name As CategoryName
				FROM HRMS_Tables A 
				INNER JOIN HRMS_TableCategoryMembers B ON A.ID = B.TableID
				INNER JOIN HRMS_TableCategories C ON B.CategoryID = C.ID and 
				(C.id = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 	
				or C.id = '95181B20-B4B2-4FB7-816C-2C1454A0AB6B' 
				or C.id = 'DD64B17D-C4D3-487A-B04D-3F4789B2A3FF' 
				or C.id = 'E6D27B7D-9AD9-46BC-850C-6EF8DD2CCAB2' 
				or C.id = 'F9124E57-BB27-4AD0-8149-865BEA519B53' 
				or C.id = '3EB9952A-FC4F-408D-A272-8E753B91F95E' 
				or C.id = '73FD4620-B77C-4BF3-8279-BEBC9BEDB6A1'
				or C.id = '63895CCE-C7FF-4C6C-9529-52240B8F428E'				
				or C.id = 'F4D496E7-EB2F-4E01-AA3A-84C4C3D48853'				
				)");
			// Builds the IN list with single quotes doubled; related tables ["A","B"] give " WHERE
			// A.sys_table_Name in ('A','B')".
			for (int i = 0; i < relatedTables.Count; i++) {
				if (i == 0)
					sb.Append(" WHERE A.sys_table_Name in ('" + relatedTables[i].ToString().Replace("'", "''") + "'");
				else
					sb.Append(",'" + relatedTables[i].ToString().Replace("'", "''") + "'");
			}
			// With no related tables, "Where 1=2" keeps the statement valid and returns no rows,
			// so From holds only FromTable.
			if (relatedTables.Count > 0)
				sb.Append(")");
			else
				sb.Append(" Where 1=2 ");
			DbUtils.RunSelectCommand(sb.ToString(), out dt);
			for (int i = 0; i < dt.Rows.Count; i++) {
				XmlElement relatedTable = schemaDoc.CreateElement("JoinTable");
				relatedTable.SetAttribute("mode", "LEFT"); //联接表的方式，默认为LEFT，可以为LEFT或者INNER
				string strCategory = "";
				// Each category id becomes a fixed label, except one case that takes the
				// category's own name from the row; an id outside the cases throws, and the cases
				// cover the same ids as the SQL filter.
				switch (dt.Rows[i]["CategoryID"].ToString().ToUpper()) {
					case "6E1D1B8A-127D-4F92-AD56-3646A8CF0215":
						strCategory = "Employee";
						break;
					case "95181B20-B4B2-4FB7-816C-2C1454A0AB6B":
						strCategory = "WorkFlow";
						break;
					case "DD64B17D-C4D3-487A-B04D-3F4789B2A3FF":
						strCategory = "OrgUnit";
						break;
					case "F9124E57-BB27-4AD0-8149-865BEA519B53":
						strCategory = "Position";
						break;
					case "3EB9952A-FC4F-408D-A272-8E753B91F95E":
						strCategory = "Attendance";
						break;
					case "73FD4620-B77C-4BF3-8279-BEBC9BEDB6A1":
						strCategory = "Appraise";
						break;
					case "63895CCE-C7FF-4C6C-9529-52240B8F428E":
						strCategory = "RCSystem";
						break;
					case "F4D496E7-EB2F-4E01-AA3A-84C4C3D48853":
						strCategory = "TRSystem";
						break;
					case "E6D27B7D-9AD9-46BC-850C-6EF8DD2CCAB2":
						strCategory = dt.Rows[i]["CategoryName"].ToString();
						break;
					default:
						throw new Exception("the table's category not in available categoryList");
				}
				// The attribute key is written exactly as spelled here, so anything reading it
				// must use the same name.
				relatedTable.SetAttribute("catergory", strCategory);
				relatedTable.SetAttribute("tabletype", dt.Rows[i]["tabletype"].ToString());
				// The table name is set through InnerXml, so it is parsed as markup, not stored as
				// escaped text.
				relatedTable.InnerXml = dt.Rows[i]["sys_table_name"].ToString();
				xelFrom.AppendChild(relatedTable);
			}
			return xelFrom;
		}

		private XmlElement CreateWhereElement(XmlDocument schemaDoc, string sqlWhere) {
			XmlElement xelWhere = schemaDoc.CreateElement("Where");
			// A raw "<" inside an attribute value makes InnerXml throw, so comparison operators
			// are escaped first. "<>" is handled before the single characters, so it is not
			// escaped twice. For example, compare="<=" becomes compare="&lt;=".
			if (sqlWhere.IndexOf(" compare=\"<>\"") > -1)
				sqlWhere = sqlWhere.Replace(" compare=\"<>", " compare=\"&lt;&gt;");
			if (sqlWhere.IndexOf(" compare=\"<") > -1 || sqlWhere.IndexOf(" compare=\">") > -1) {
				sqlWhere = sqlWhere.Replace(" compare=\"<", " compare=\"&lt;");
				sqlWhere = sqlWhere.Replace(" compare=\">", " compare=\"&gt;");
			}
			// Only compare values starting with "<" or ">" are escaped above; any other raw "<" in
			// the fragment still makes this assignment throw.
			xelWhere.InnerXml = sqlWhere;
			return xelWhere;
		}

		private XmlElement CreateOrderElement(XmlDocument schemaDoc, string sqlOrder) {
			XmlElement xelOrder = schemaDoc.CreateElement("Order");
			xelOrder.InnerXml = sqlOrder;
			return xelOrder;
		}

		private XmlElement CreateStatModeElement(XmlDocument schemaDoc, string sqlStatMode) {
			XmlElement xelStatMode = schemaDoc.CreateElement("StatMode");
			xelStatMode.InnerXml = sqlStatMode;
			return xelStatMode;
		}

		private XmlElement CreateAdvanceElement(XmlDocument schemaDoc, string sqlAdvance) {
			XmlElement xelAdvance = schemaDoc.CreateElement("Advance");
			// Uses InnerText, unlike the other builders, so markup characters in advance are
			// stored as literal text rather than parsed.
			xelAdvance.InnerText = sqlAdvance;
			return xelAdvance;
		}

		private XmlElement CreateRunConditionElement(XmlDocument schemaDoc, string sqlRunCondition) {
			XmlElement xelRunCondition = schemaDoc.CreateElement("RunCondition");
			xelRunCondition.InnerXml = sqlRunCondition;
			return xelRunCondition;
		}

		private XmlElement CreateSendConditionElement(XmlDocument schemaDoc, string sqlSendCondition) {
			XmlElement xelSendCondition = schemaDoc.CreateElement("SendCondition");
			xelSendCondition.InnerXml = sqlSendCondition;
			return xelSendCondition;
		}
		#endregion

		/// <summary>
		/// 根据员工ID获取过滤器列表
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <param name="userID">员工所对应的用户ID</param>
		/// <remarks>
		/// 列表范围：过滤器所有者为所选员工的、所有者为用户且对应用户为所选员工的、所有者为任职且任职包括所选员工的、所有者为员工所在组织的
		/// </remarks>
		/// <returns>过滤器的ArrayList列表</returns>
		public ArrayList GetSchemaListByEmployee(Guid empID, Guid userID) {
			// The list is filled in four passes: schemas keyed by the user, then owner rows with
			// status 0, 1 and 2. Only the first pass skips the duplicate check; later passes add a
			// schema only if its Id is not yet present, so the first pass to find a schema sets
			// its position.
			ArrayList schemaList = new ArrayList();
			DataTable dt;

			// Only this pass excludes schemas whose ReportName is one of the five listed reports;
			// schemas found through owner rows are not filtered this way.
			string sql1 =
				@"Select * 
								From PUB_Filter_Schema 
								Where UserId = ? 
									And ReportName in 
									(SELECT Name FROM PUB_Report Where 
										Name <> 'TrainningNoteReport' and 
										Name <> 'ApplicantMothballSelect' and
										Name <> 'ApplicantHireSelect' and 
										Name <> 'ApplicantInterviewSelect' and 
										Name <> 'ApplicantInfoSelect')";
			DbUtils.RunSelectCommand(sql1, out dt, DbUtils.MakeGuidInParam("UserId", userID));
			for (int i = 0; i < dt.Rows.Count; i++) {
				schemaList.Add(new FilterSchema(dt.Rows[i]));
			}

			string sql2 =
				@"Select B.*
							FROM PUB_Schema_Owners A
							Inner Join PUB_Filter_Schema B On A.SchemaID = B.ID
							WHERE A.Status = 0
							And A.OwnerID = ?";
			// Matches owner rows with status 0 whose OwnerID is the employee id itself.
			DbUtils.RunSelectCommand(sql2, out dt, DbUtils.MakeGuidInParam("UserId", empID));
			for (int i = 0; i < dt.Rows.Count; i++) {
				FilterSchema schema = new FilterSchema(dt.Rows[i]);
				if (!IsContainSchema(schemaList, schema)) {
					schemaList.Add(schema);
				}
			}
			// Matches owner rows with status 1 whose owner is a non-deleted position that the
			// employee holds through ORG_Position_Employee.
			string sql33 =
							@"Select B.*
						FROM PUB_Schema_Owners A
						Inner Join PUB_Filter_Schema B On A.SchemaID = B.ID
						WHERE A.Status = 1
						And A.OwnerID In
						(
							Select D.ID From ORG_Position D
							Inner Join ORG_Position_Employee E On D.ID = E.PositionId
							Where D.IsDelete = 0
							And E.EmID = ?
						)";
			// 设置参数
			DbUtils.RunSelectCommand(sql33, out dt, DbUtils.MakeGuidInParam("EmID", empID));
			for (int i = 0; i < dt.Rows.Count; i++) {
				FilterSchema schema = new FilterSchema(dt.Rows[i]);
				if (!IsContainSchema(schemaList, schema)) {
					schemaList.Add(schema);
				}
			}

			string empOrgCode = Employee.GetOrganizationalUnit(empID).Code;
			// CharIndex(C.Code, empOrgCode) <> 0 keeps active units whose code appears anywhere
			// inside the employee's unit code; for employee code "0102", units "01" and "0102"
			// both match. A null code is replaced by an empty string, and quotes are doubled
			// before the code is embedded.
			string sql4 =
				@"Select B.*
						FROM PUB_Schema_Owners A
						Inner Join PUB_Filter_Schema B On A.SchemaID = B.ID
						Inner Join Org_unit C On A.OwnerID = C.ID
						WHERE A.Status = 2
						And C.StatusId = 1
						And CharIndex(C.Code,'" + (empOrgCode ?? "").Replace("'", "''") + "') <> 0";
			DbUtils.RunSelectCommand(sql4, out dt);

			for (int i = 0; i < dt.Rows.Count; i++) {
				FilterSchema schema = new FilterSchema(dt.Rows[i]);
				if (!IsContainSchema(schemaList, schema)) {
					schemaList.Add(schema);
				}
			}
			return schemaList;
		}

		/// <summary>
		/// 是否显示向导界面
		/// </summary>
		/// <param name="em">当前员工对象</param>
		/// <returns></returns>
		public bool IsDisplaySchemaWizard(Employee em) {
			string sql =
		@"SELECT IsDisplay
						FROM PUB_SchemaWizard Where EmId = ?";
			// 设置参数
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("emId", em.ID));
			// An employee with no row gets true, so the wizard shows by default; a null or
			// unreadable IsDisplay also falls back to true through GetBooleanValue.
			return dt.Rows.Count <= 0 ? true : DbUtils.GetBooleanValue(dt.Rows[0]["IsDisplay"], true);
		}

		/// <summary>
		/// 设置是否显示向导界面
		/// </summary>
		/// <param name="em">当前员工对象</param>
		/// <param name="isDisplay">是否显示</param>
		public void SetIsDisplay(Employee em, bool isDisplay) {
			//先判断是否存在该人员的向导配置记录
			string sql =
				@"SELECT Count(*)
						FROM PUB_SchemaWizard Where EmId = ?";
			// 设置参数
			int rowCount = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("emId", em.ID)), 0);

			// Counts first so that each employee ends up with at most one row written here: insert
			// when none exists, otherwise update.
			if (rowCount == 0) {
				sql =
				@"Insert PUB_SchemaWizard (emId,IsDisplay)
							Values(?,?)";
				// Arguments follow the order of the "?" placeholders: emId then IsDisplay here,
				// but IsDisplay then EmId in the update below, matching Set before Where.
				DbUtils.RunCommand(sql,
					   DbUtils.MakeGuidInParam("emId", em.ID),
					   DbUtils.MakeBitInParam("isDisplay", isDisplay));
			} else {
				sql =
				@"Update PUB_SchemaWizard 
						Set IsDisplay = ?
						Where EmId = ?";
				DbUtils.RunCommand(sql,
						DbUtils.MakeBitInParam("isDisplay", isDisplay),
						DbUtils.MakeGuidInParam("emId", em.ID));
			}
		}

		/// <summary>
		/// 判断列表中是否已包含该schema
		/// </summary>
		/// <param name="list"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		private bool IsContainSchema(ArrayList list, FilterSchema schema) {
			// Scans the list linearly and stops at the first entry whose Id equals the
			// candidate's; every element is cast to FilterSchema, which holds because
			// GetSchemaListByEmployee adds nothing else.
			bool isContain = false;//是否包含
			for (int i = 0; i < list.Count; i++) {
				if (((FilterSchema)list[i]).Id.Equals(schema.Id)) {
					isContain = true;
					break;
				}
			}
			return isContain;
		}
	}
}
