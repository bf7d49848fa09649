/*
 * Builds the XML scheme behind the condition page of pay-type scheme reports, and later turns the
 * filled-in scheme back into SQL. GetSchemeOfPaType assembles one Report element. Its Condition
 * child holds, in order, a blank entry, fixed view fields and option lists chosen by UI culture,
 * and one Variable per field row read from the field metadata tables; option children are added
 * for fields shown as a select. GetSQLParsed reads the scheme stored in the session, takes the
 * parser's SQL, adds any joins it lacks and appends a status and unit-code filter taken from the
 * scheme's Advance node. IsAllowDelScheme separately reports whether any t_PA_HrOrg row still uses
 * a scheme. The class keeps no state, so the only order it needs is that the scheme is in the
 * session before GetSQLParsed runs.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUtils.ReportSystem;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 工资类别方案xml及select、where部分生成方法
	/// </summary>
	public class PaTypeSchemeXml
	{
		/// <summary>
		/// Holds no fields. Every method works only from its arguments, the current culture, the
		/// session and database queries, so one instance can serve any number of calls.
		/// </summary>
		public PaTypeSchemeXml()
		{
		}

		#region 生成高级方案xml
		/// <summary>
		/// 生成高级方案xml
		/// </summary>
		/// <returns></returns>
		public XmlDocument GetSchemeOfPaType()
		{
			// The root is ReportList with a single Report child. That child is attached only after
			// all of its own children are built.
			XmlDocument doc = new XmlDocument();
			//Xml框架声明
			doc.LoadXml("<ReportList></ReportList>");

			//报表声明
			XmlElement reportElem = doc.CreateElement("Report");

			// Records the UI culture name, for example zh-CN. MakeConditionElement reads the same
			// culture again to pick the language of field captions and option texts.
			reportElem.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

			//名称
			XmlElement elem = doc.CreateElement("Name");
			// PATYPESCHEME is the fixed report name. The Comment text added next is also fixed and
			// is not localised with the culture.
			elem.AppendChild(doc.CreateTextNode("PATYPESCHEME"));
			reportElem.AppendChild(elem);
			//描述
			elem = doc.CreateElement("Comment");
			elem.AppendChild(doc.CreateTextNode("工资类别方案"));
			reportElem.AppendChild(elem);

			// Building the Condition element runs the field metadata query plus one lookup per
			// referenced or dropdown field. It is the only costly step of this method.
			reportElem.AppendChild(MakeConditionElement(doc));
			// Project, Sort and StatisticMode are written as empty elements. This scheme fills in
			// only the condition fields, the advanced-page path and the source view.
			elem = doc.CreateElement("Project");
			reportElem.AppendChild(elem);
			elem = doc.CreateElement("Sort");
			reportElem.AppendChild(elem);
			elem = doc.CreateElement("HighLevel");
			// Relative path of the advanced-condition page, kept as plain text inside the
			// HighLevel element.
			elem.AppendChild(doc.CreateTextNode(@"../PAISystem/PaTypeSchemeAdvance.aspx"));
			reportElem.AppendChild(elem);
			elem = doc.CreateElement("StatisticMode");
			reportElem.AppendChild(elem);
			elem = doc.CreateElement("From");
			XmlElement elemFromTable = doc.CreateElement("FromTable");
			// v_HR_ReportOrgPostionEmployee is the base view. Every join added by GetSQLParsed and
			// every filter written by GetAdvanceWhere refers to this view's EM_ID, UnitCode,
			// Status and ReInPosType columns, so renaming it here means changing those strings
			// too.
			elemFromTable.AppendChild(doc.CreateTextNode(@"v_HR_ReportOrgPostionEmployee"));
			elem.AppendChild(elemFromTable);
			reportElem.AppendChild(elem);
			// A new document is created on every call, so callers may change the result without
			// affecting later calls.
			doc.DocumentElement.AppendChild(reportElem);
			return doc;
		}

		/// <summary>
		/// Produces the final SELECT in three steps: parser SQL first, then up to three extra joins
		/// placed before the first WHERE (or at the end when there is none), then the advanced
		/// filter appended with WHERE or AND.
		/// </summary>
		public string GetSQLParsed()
		{
			// Reads the scheme saved in the session under the key PaTypeScheme. The parser
			// supplies both the base SQL and the Advance node used at the end of this method.
			XmlDocument doc = SchemaSessionFactory.Instance.GetSchemaContentFromSession("PaTypeScheme");
			SchemaContentParser parser = new SchemaContentParser(doc, true);
			string sql = parser.Sql;

			XmlNode advanceNode = parser.Advance;

			// sqlUpper is computed once and never refreshed, so every later IndexOf, including the
			// WHERE offset used for inserts, refers to the parser's original text. This still
			// works because each join is inserted at that same offset, which is exactly where the
			// previously inserted join begins. All joins therefore land before WHERE, each new one
			// in front of the last.
			string sqlUpper = sql.ToUpper();
            //是否有where条件
            bool IsHaveWhere = (sqlUpper.IndexOf("WHERE ") != -1);
            //拼接关联HM_EMPLOYEES
            if (sqlUpper.IndexOf("JOIN HM_EMPLOYEES ") == -1)
            {
                // Runs only when the upper-cased parser SQL does not already contain the text JOIN
                // HM_EMPLOYEES followed by a space. The leading space and trailing newline keep
                // the join apart from the text on either side.
                string joinHmEmployeesSql = " LEFT JOIN HM_EMPLOYEES ON HM_EMPLOYEES.EM_ID = v_HR_ReportOrgPostionEmployee.EM_ID\n";
                if (!IsHaveWhere)
                {
                    // With no WHERE, the join is appended at the end. sql.Length is re-read on
                    // each append, so without a WHERE the joins appear in code order:
                    // HM_EMPLOYEES, v_Report_StatInfo, v_HR_PositionPropertyLongevity.
                    sql = sql.Insert(sql.Length, joinHmEmployeesSql);
                }
                else
                {
                    // Example: for "SELECT ... FROM v_HR_ReportOrgPostionEmployee WHERE X", the
                    // join is inserted at the offset of WHERE. The result is "... FROM
                    // v_HR_ReportOrgPostionEmployee LEFT JOIN HM_EMPLOYEES ON ...\nWHERE X".
                    sql = sql.Insert(sqlUpper.IndexOf("WHERE "), joinHmEmployeesSql);
                }
            } 
			//拼接关联视图v_Report_StatInfo
			if (sqlUpper.IndexOf("JOIN V_REPORT_STATINFO ") == -1)
			{
                // Starts empty; one of the two branches below always sets it before it is
                // inserted.
                string joinStatInfoSql = string.Empty;
                // Picks INNER only when the parser's original SQL contains no "LEFT " anywhere,
                // and LEFT otherwise. The test uses the unrefreshed sqlUpper, so the LEFT JOIN to
                // HM_EMPLOYEES added just above is not counted.
                if (sqlUpper.IndexOf("LEFT ") == -1)
                {
                    // With INNER, an employee who has no row in v_Report_StatInfo drops out of the
                    // result. With LEFT, the row stays and those columns are NULL.
                    joinStatInfoSql = " INNER JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = v_HR_ReportOrgPostionEmployee.EM_ID\n";
                }
                else
                {
                    // The LEFT form keeps every employee row from the base view whether or not
                    // v_Report_StatInfo has a match.
                    joinStatInfoSql = " LEFT JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = v_HR_ReportOrgPostionEmployee.EM_ID\n";
                }
				// IsHaveWhere was also taken from the original text, so it is the same answer for
				// all three joins and for the final filter.
				if (!IsHaveWhere)
				{
					sql = sql.Insert(sql.Length, joinStatInfoSql);
				}
				else
				{
					// Uses the same original WHERE offset. The HM_EMPLOYEES join now starts there,
					// so this join goes in front of it: "FROM v ... INNER JOIN v_Report_StatInfo
					// ...\n LEFT JOIN HM_EMPLOYEES ...\nWHERE X". Both joins are ON the base view,
					// so their order does not change the result.
					sql = sql.Insert(sqlUpper.IndexOf("WHERE "), joinStatInfoSql);
				}
			}

            //拼接关联职位属性年资视图v_HR_PositionPropertyLongevity
            if (sqlUpper.IndexOf("JOIN V_HR_POSITIONPROPERTYLONGEVITY ") == -1)
            {
                // Always a LEFT JOIN, so an employee with no position-property row keeps the row,
                // with NULL longevity columns. The fixed FPositionPropertyLongevity and FBeginDate
                // Variables read from this view.
                string joinPositionPropertyLongevity = " LEFT JOIN v_HR_PositionPropertyLongevity ON v_HR_PositionPropertyLongevity.EM_ID = v_HR_ReportOrgPostionEmployee.EM_ID\n";
                if (!IsHaveWhere)
                {
                    sql = sql.Insert(sql.Length, joinPositionPropertyLongevity);
                }
                else
                {
                    // Inserted at the same original offset again, so when a WHERE exists it ends
                    // up first among the added joins.
                    sql = sql.Insert(sqlUpper.IndexOf("WHERE "), joinPositionPropertyLongevity);
                }
            } 
			
			// The advanced filter always starts with the parenthesised status group, so it can be
			// prefixed directly with WHERE or AND.
			string advanceWhere = GetAdvanceWhere(advanceNode);

			// If the parser SQL already had a WHERE, the filter is ANDed on by appending it to the
			// very end of the string. This relies on the WHERE clause being the last clause of the
			// parser's SQL.
			if (!IsHaveWhere)
			{
				advanceWhere = " WHERE " + advanceWhere;
			}
			else
			{
				advanceWhere = " AND " + advanceWhere;
			}
			// Example: take parser SQL with no WHERE, status "True|False|False|False" and no unit
			// codes. The string ends with "...\n WHERE  ( v_HR_ReportOrgPostionEmployee.Status=1 )
			// ".
			sql += advanceWhere;
			return sql;
		}

		//是否允许删除方案
		public bool IsAllowDelScheme(Guid schemeId)
		{
			// Only existence matters here: the query selects the constant 1 and the method checks
			// just the row count.
			string sql = "select 1 from t_PA_HrOrg where FSchemaID = ?";
			bool retValue = true;
			DataTable dt;
			// The command fills dt through its out parameter. The scheme id is the single
			// parameter, matching the one placeholder.
			DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[]{  DbUtils.MakeGuidInParam("schemeid",schemeId)});
			// Any row whose FSchemaID equals the scheme blocks deletion. With no rows, including
			// for a Guid that belongs to no scheme, the method returns true.
			if (dt.Rows.Count > 0)
			{
				retValue = false;//有需要使用的机构
			}
			return retValue;
		}
		#endregion


		#region Where
		/// <summary>
		/// 根据页面生成where语句
		/// </summary>
		/// <returns></returns>
		private string GetAdvanceWhere(XmlNode node)
		{
			// The Advance node's text is split on '~'. Field 0 holds the employee-status flags and
			// field 2 a comma-separated list of unit codes. At least three fields must be present,
			// or indexing arys throws IndexOutOfRangeException.
			StringBuilder strb = new StringBuilder();

			string text = node.InnerText;

			// Example: "True|True|False|False~~001,002" splits so that arys[0] is
			// "True|True|False|False" and arys[2] is "001,002".
			string[] arys = text.Split(new char[]{'~'});

			//员工状态
			strb.Append(this.GetEmpStatusSqlWhere(arys[0]));

			//管理范围
			if (!string.IsNullOrEmpty(arys[2]))
			{

				// Each code is trimmed and its single quotes are doubled before it goes into a
				// LIKE literal. The trailing % makes each a prefix match, so a code also selects
				// every unit whose code starts with it.
				string[] unitArys = arys[2].Trim().Split(',');
				for (int i = 0; i < unitArys.Length; i++)
				{
					// The first code opens the group with " AND (" and the rest are joined with
					// OR. The closing parenthesis is added after the loop. For "001, 002" the
					// clause is " AND (v_HR_ReportOrgPostionEmployee.UnitCode like '001%' OR
					// v_HR_ReportOrgPostionEmployee.UnitCode like '002%') ".
					if (i == 0)
					{
						strb.AppendFormat(" AND (v_HR_ReportOrgPostionEmployee.UnitCode like '{0}%'", unitArys[i].Trim().Replace("'", "''"));
					}
					else
					{
						strb.AppendFormat(" OR v_HR_ReportOrgPostionEmployee.UnitCode like '{0}%'", unitArys[i].Trim().Replace("'", "''"));
					}
				}
				// Closing the group keeps the ORs from binding with any AND placed around this
				// clause.
				strb.Append(") ");
			}
			// The status group always comes first, so the string starts with " (". The unit
			// clause, when present, starts with AND.
			return strb.ToString();
		}
		/// <summary>
		///  员工状态
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		private string GetEmpStatusSqlWhere(string status)
		{
			// Expects four '|'-separated booleans, in the order Status 1, Status 2, Status 3 or
			// ReInPosType 2, and Status 4. bool.Parse accepts True or False in any case and throws
			// FormatException on anything else. Fewer than four parts throw
			// IndexOutOfRangeException.
			string[] arys = status.Split('|');
			// The string starts as " (" and is compared with that exact text to tell whether a
			// term has been written yet. That decides whether the next term needs a leading OR.
			string sqlwhere = " (";

			if (bool.Parse(arys[0]))
			{
				sqlwhere += " v_HR_ReportOrgPostionEmployee.Status=1 ";
			}
			if (bool.Parse(arys[1]))
			{
				// Still equal to " (" means the first flag was false, so this term is the first
				// and needs no OR.
				if (sqlwhere != " (")
				{
					sqlwhere += " OR v_HR_ReportOrgPostionEmployee.Status=2";
				}
				else
				{
					sqlwhere += " v_HR_ReportOrgPostionEmployee.Status=2";
				}
			}
            if (bool.Parse(arys[2]))
            {
                if (sqlwhere != " (")
                {
                    // The third flag covers two conditions kept in their own parentheses, so they
                    // act as one OR term next to the others.
                    sqlwhere += " OR (v_HR_ReportOrgPostionEmployee.Status=3 OR v_HR_ReportOrgPostionEmployee.ReInPosType = 2)";
                }
                else
                {
                    sqlwhere += " (v_HR_ReportOrgPostionEmployee.Status=3 OR v_HR_ReportOrgPostionEmployee.ReInPosType = 2) ";
                }
            }
			if (bool.Parse(arys[3]))
			{
				if (sqlwhere != " (")
				{
					sqlwhere += " OR v_HR_ReportOrgPostionEmployee.Status=4 ";
				}
				else
				{
					sqlwhere += " v_HR_ReportOrgPostionEmployee.Status=4 ";
				}
			}
				// Example: "True|False|True|False" gives " (
				// v_HR_ReportOrgPostionEmployee.Status=1  OR
				// (v_HR_ReportOrgPostionEmployee.Status=3 OR
				// v_HR_ReportOrgPostionEmployee.ReInPosType = 2)) ". The outer parentheses keep
				// these ORs apart from the surrounding AND.
				sqlwhere += ") ";
			return sqlwhere;
		}

		#endregion

		#region  生成Element节点
		/// <summary>
		/// 组装Variable节点
		/// </summary>
		/// <param name="doc">XmlDocument</param>
		/// <returns>Element节点</returns>
		private XmlElement MakeConditionElement(XmlDocument doc)
		{
			// Reads the field metadata for the Condition list. It takes fields registered for the
			// CustomEmpDetailInfo report whose table has TableType 1, and left-joins the names of
			// the referenced table, value field and display field. The inner join to
			// HRMS_TableCategoryMembers can repeat a field once per category of its table;
			// DISTINCT collapses those rows. ORDER BY fixes the order in which the Variables
			// appear. Four labelled field IDs are left out of the list.
			string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,										
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,A.Sequence_,C.Name 
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
                                    And A.ID <> '4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                    AND A.ID <> 'BA67FADA-E67A-46AF-9E02-CB5D0CD13281' --职级
                                    AND A.ID <> 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
									And D.ReportName = 'CustomEmpDetailInfo'
									And D.status = ? And C.TableType = 1  Order by C.FSequence,C.Name,A.Sequence_,A.Name ";

            // The query's single ? is D.status, bound here to 2.
            IDbDataParameter[] paraIn = new IDbDataParameter[] {
              DbUtils.MakeInt32InParam("status", 2)
            };
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, paraIn);

			// The children are built in a fixed order: a blank Variable, the fixed view Variables,
			// the fixed option lists and dialogs, then one entry per database field.
			XmlElement conditionElem = doc.CreateElement("Condition");

			// Uses the same culture source as the currentInfo attribute, so captions and option
			// texts match the recorded culture.
			string currentInfo = HRResource.GetCultureInfo().Name;
			StringBuilder strB = new StringBuilder();
			// The first Variable has all six attributes empty and comes before every real field.
			strB.Append(@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>");
			strB.Append(GetVariableString(currentInfo));
			strB.Append(GetConditionString(currentInfo));

			// Setting InnerXml replaces all children of the element, so it must happen before the
			// loop below; setting it later would discard every Variable and option the loop
			// appends. The string must be well-formed XML, or the assignment throws XmlException.
			conditionElem.InnerXml = strB.ToString();

			// Each row first appends its option elements, if it has any, and then its Variable.
			// Database fields therefore follow the fixed ones in the query's sort order.
			foreach (DataRow dr in dt.Rows)
			{
				MakeConditionVariable(doc, dr, conditionElem, currentInfo);
			}

			return conditionElem;
		}
		/// <summary>
		/// 组装Variable节点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="dr"></param>
		/// <param name="parentElem"></param>
		/// <param name="language"></param>
		private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
		{
			// Builds one Variable from a field row. table and field are the system names,
			// fieldName is the caption in the current language, valueType comes from the DataType
			// column, and displayType and valueRef come from the field's ID or, failing that, from
			// how the field is referenced or entered. Any options it needs are appended to
			// parentElem before the Variable itself.
			XmlElement elem = doc.CreateElement("Variable");

			elem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
			elem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
			//添加多语言支持
			string drName;
			// Only the lowered culture names "en" and "zh-cht" pick another caption column. Any
			// other name, such as "zh-cn" or "en-us", uses Name.
			switch (language.ToLower())
			{
				case "en":
					drName = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					drName = dr["Name_CHT"].ToString();
					break;
				default:
					drName = dr["Name"].ToString();
					break;
			}
			elem.SetAttribute("fieldName", dr == null ? string.Empty : drName);

			if (dr == null)
			{
				elem.SetAttribute("valueType", string.Empty);
			}
			else
			{
				SqlDbType fieldDataType;
				// DataType holds a SQL type name, matched to SqlDbType without regard to case. An
				// unknown name becomes Variant and falls to the default "string". For example,
				// "nvarchar" parses to NVarChar and gives "string", and "money" gives "numeric".
				if (!Enum.TryParse(dr["DataType"].ToString(), true, out fieldDataType)) fieldDataType = SqlDbType.Variant;
				switch (fieldDataType)
				{
					case SqlDbType.DateTime:
					case SqlDbType.SmallDateTime:
						elem.SetAttribute("valueType", "datetime");
						break;
					case SqlDbType.Decimal:
					case SqlDbType.Money:
						elem.SetAttribute("valueType", "numeric");
						break;
					case SqlDbType.Char:
					case SqlDbType.NChar:
					case SqlDbType.NVarChar:
					case SqlDbType.VarChar:
						// Two field IDs are stored as character data but get valueType Guid
						// instead of string. The upper-cased comparison also matches IDs held in
						// lower case.
						if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F"
							|| dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
						{
							elem.SetAttribute("valueType", "Guid");
						}
						else
						{
							elem.SetAttribute("valueType", "string");
						}
						break;
					case SqlDbType.BigInt:
					case SqlDbType.Int:
					case SqlDbType.SmallInt:
					case SqlDbType.TinyInt:
						// All four integer widths map to the same "int" value type.
						elem.SetAttribute("valueType", "int");
						break;
					case SqlDbType.UniqueIdentifier:
						elem.SetAttribute("valueType", "Guid");
						break;
					case SqlDbType.Image:
					case SqlDbType.NText:
					case SqlDbType.Text:
						elem.SetAttribute("valueType", "text");
						break;
					case SqlDbType.Bit:
						elem.SetAttribute("valueType", "bit");
						break;
					default:
						elem.SetAttribute("valueType", "string");
						break;
				}
			}


			//选择框
			switch (dr["ID"].ToString().ToUpper())
			{
				//行政组织关系 来自员工休假单 组织级别,交接单 调入组织类型等
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
					// The switch compares the upper-cased ID, so every case label must be written
					// in upper case. Each valueRef must name an element that GetConditionString
					// defines in every language, here UnitLevelTree.
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "UnitLevelTree");
					break;
				//  * 调入调出组织
				case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B":
				//	* 组织单元
				case "51C8538A-A616-4DC7-B03F-581196CC619F":
					// Two field IDs share the UnitTree dialog. PositionTree and JobTree below are
					// shared by two IDs each in the same way.
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "UnitTree");
					break;
				//* 调入调出职位
				case "C360A2DF-CC20-4A33-8710-C5F798A99694":
				//* 职位
				case "198D6B22-77D4-4304-9997-622E254C6072":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "PositionTree");
					break;
				//  员工基本信息 发薪银行
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
					// Options come from the fixed Select_SendDown list in GetConditionString, not
					// from the database.
					elem.SetAttribute("displayType", "select");
					elem.SetAttribute("valueRef", "Select_SendDown");
					break;
				//  民族
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "NationTree");
					break;
				//  员工基本信息 健康状况
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
					// Like Select_SendDown, Select_Health and Select_MarridStatus are fixed lists
					// whose values are the same in every language and whose texts are localised.
					elem.SetAttribute("displayType", "select");
					elem.SetAttribute("valueRef", "Select_Health");
					break;
				//  员工基本信息 婚姻状况
				case "7598AFFF-373F-419F-91F0-59066549AE7E":
					elem.SetAttribute("displayType", "select");
					elem.SetAttribute("valueRef", "Select_MarridStatus");
					break;
				// 员工类别
				case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "WorkTypeTree");
					break;
				//* 调入调出职务
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
				//* 职务
				case "144E664C-3805-4D03-B0A1-5CB49C906727":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "JobTree");
					break;
				//  员工基本信息 血型
				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "BloodTypeTree");
					break;
				//  退休类别
				case "E840944C-3EAB-4425-B767-205C2A4224AB":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "RetireTypeTree");
					break;
				//  辞职类别
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "DimissionTypeTree");
					break;
				//  辞退类别
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "FireTypeTree");
					break;
				//  合同类别
				case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "ContractCategoryTree");
					break;
				//职位属性 职位分类
				case "03490E78-5FF8-4C80-8A46-727AEE6979CD":
					// This field and the next one are different IDs that open the same
					// PositionTypeTree dialog.
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "PositionTypeTree");
					break;
				//职位属性 兼聘职位分类
				case "4AC748D1-D2DB-4F02-A5C1-02536A964F23":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "PositionTypeTree");
					break;
				//成本中心
				case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205":
					elem.SetAttribute("displayType", "dialog");
					elem.SetAttribute("valueRef", "CostCenterTree");
					break;


				//  枚举类型
				case "B3E7DC3F-8C43-43D0-A18B-EE71F04558B3"://这是一个凭据年内休假类型
					elem.SetAttribute("displayType", "select");
					// The valueRef is built from the referenced table and field names.
					// GetOptionSelectNode names every option element the same way, so the two must
					// stay built alike.
					elem.SetAttribute("valueRef", dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString());
					// The options are appended to the Condition element now, so they come before
					// this field's Variable in document order.
					this.GetOptionSelectNode(doc, dr, parentElem);
					break;
				default:
					//数据字典
					if (dr["RefFieldSysName"] == System.DBNull.Value)
					{
						if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value
							&& dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
						{
							elem.SetAttribute("displayType", "select");
							elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");

						}
						else
						{

							// "inputtype" finds the InputType column because DataRow column lookup
							// falls back to a case-insensitive match. dr["id"] in
							// MakeInputOptionSelectNode relies on the same fallback.
							if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
							{
								if (dr["DataType"].ToString().ToLower().Trim() == "bit")
								{
									elem.SetAttribute("displayType", "select");
									elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
								}
								else
								{
									elem.SetAttribute("displayType", "select");
									// valueRef is TableSysName followed by FieldSysName, for
									// example "T_A" and "F" give "T_AF". MakeInputOptionSelectNode
									// names each option element the same way.
									elem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
									this.MakeInputOptionSelectNode(doc, dr, parentElem);
								}
							}
							else
							{
								if (dr["DataType"].ToString().ToLower().Trim() == "bit")
								{
									elem.SetAttribute("displayType", "select");
									elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");

								}
								else
								{

									// Both attributes are written empty rather than left out, so
									// every Variable carries the same six attributes.
									elem.SetAttribute("displayType", string.Empty);
									elem.SetAttribute("valueRef", string.Empty);
								}
							}
						}
					}
					else
					{
						// A referenced field becomes a select only when its referenced table
						// belongs to one of the three categories checked by IsExistFieldInCode.
						// Otherwise both attributes stay empty.
						if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
						{
							elem.SetAttribute("displayType", "select");
							elem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
							this.MakeSelectNode(doc, dr, parentElem);

						}
						else
						{
							elem.SetAttribute("displayType", string.Empty);
							elem.SetAttribute("valueRef", string.Empty);
						}
						// This break leaves the switch. The break after the if/else is reached
						// only on the path where RefFieldSysName is null.
						break;
					}

					break;
			}
			// The Variable is appended last, after any option elements the branches above added.
			parentElem.AppendChild(elem);
		}
		/// <summary>
		/// 组装Select节点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="dr"></param>
		/// <param name="parentElem"></param>
		private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
		{
			// Option elements are named TableSysName followed by FieldSysName, which is the same
			// text set as the Variable's valueRef.
			string strVar = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			string strRef = dr["RefTableSysName"].ToString();
			// When the field has a business type, its ID is added after '!' to the referenced
			// table name, giving "Table!id". A DBNull value becomes an empty string through
			// ToString, so it takes the plain table name.
			if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
				//使用带有业务类型的数据
				strRef = strRef + "!" + dr["FBusinessTypeID"].ToString();

			// The arguments are the table (with its optional business type), the display field and
			// the value field. Rows of the result are read through columns named ID and Name.
			DataTable refDt = Kingdee.ERP.HRMS.DataAccess.BaseSystemDB.TableDB.GetRefFieldDataTable(strRef, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
			for (int i = 0; i < refDt.Rows.Count; i++)
			{
				// Each option is a separate element carrying value and text attributes; three
				// reference rows give three sibling elements.
				XmlElement selElem = doc.CreateElement(strVar);
				selElem.SetAttribute("value", refDt.Rows[i]["ID"].ToString());
				selElem.SetAttribute("text", refDt.Rows[i]["Name"].ToString());
				parentElem.AppendChild(selElem);
			}
		}


		//判断表是否在指标定义中存在
		private bool IsExistFieldInCode(string tableSysName)
		{

			DataTable dt;
			// True when a table with this system name belongs to at least one of the three listed
			// categories. The name is passed as an NVarChar parameter of length 50, not
			// concatenated into the SQL.
			string strSql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
			DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("sys_table_name",tableSysName,50) });
			// Any number of matching rows counts as present, so a table in two of the categories
			// still gives true.
			return (dt.Rows.Count > 0);

		}

		/// <summary>
		/// 组装有有效性判断的Select节点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="dr"></param>
		/// <param name="parentElem"></param>
		private void GetOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
		{
			// Lists every row that GetHolidayType returns, reading FID as the value and FName as
			// the text. Nothing in the field row filters the list.
			TableFactory tableDB = new TableFactory();
			// Named from the referenced table and field, matching the valueRef set for this case
			// in MakeConditionVariable.
			string strVar = dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString();
			DataTable refDt = tableDB.GetHolidayType();
			for (int i = 0; i < refDt.Rows.Count; i++)
			{
				XmlElement selElem = doc.CreateElement(strVar);
				selElem.SetAttribute("value", refDt.Rows[i]["FID"].ToString());
				selElem.SetAttribute("text", refDt.Rows[i]["FName"].ToString());
				parentElem.AppendChild(selElem);
			}
		}
		/// <summary>
		/// 组装有有效性判断的下拉列表节点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="dr"></param>
		private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
		{
			TableFactory tableDB = new TableFactory();
			string strVar = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			// The row's ID is turned into a Guid; text that is not a valid Guid makes the
			// constructor throw FormatException. Options are read from the FieldValue and Text_
			// columns.
			DataTable refDt = tableDB.GetOptions(new Guid(dr["id"].ToString()));
			for (int i = 0; i < refDt.Rows.Count; i++)
			{
				XmlElement selElem = doc.CreateElement(strVar);
				selElem.SetAttribute("value", refDt.Rows[i]["FieldValue"].ToString());
				selElem.SetAttribute("text", refDt.Rows[i]["Text_"].ToString());
				parentElem.AppendChild(selElem);
			}
		}

		#region 固定的指标定义内容

		/// <summary>
		/// 报表指标
		/// </summary>
		/// <param name="language"></param>
		/// <returns></returns>
		private string GetVariableString(string language)
		{
			// Returns fixed Variables for columns of v_Report_StatInfo and
			// v_HR_PositionPropertyLongevity, the two views GetSQLParsed joins. Only fieldName
			// differs between the three languages. When one entry changes, its table, field,
			// valueType, displayType and valueRef must be changed the same way in all three.
			switch (language.ToLower())
			{
				// Matches only the exact lowered name "en"; "en-us" goes to the default branch.
				case "en":
					#region 英文版
					// This fragment is parsed as XML by the InnerXml assignment in
					// MakeConditionElement, so it must stay well-formed.
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""Job Rank order number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""Employment Unit"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""Position Type Name"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
					#endregion
				// Traditional Chinese captions. Every culture name other than "en" and "zh-cht"
				// falls through to the simplified Chinese default.
				case "zh-cht":
					#region 繁体版
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>        
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""錄用組織單元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""職位分類屬性名稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";

					#endregion
				default:
					#region 中文版
					// The default branch, used for every culture name not matched above, such as
					// "zh-cn".
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""录用组织单元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""职位分类属性名称"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
					#endregion
			}
		}
		/// <summary>
		/// 特殊条件
		/// </summary>
		/// <param name="language"></param>
		/// <returns></returns>
		private string GetConditionString(string language)
		{
			// Returns the option lists and dialogs that Variables point at through valueRef.
			// Select_ elements list value and text pairs, and Tree elements give a dialog url,
			// title and window feature string. Element names are the same in every language and
			// must exist in all three variants, because MakeConditionVariable and
			// GetVariableString use those names whatever the culture.
			switch (language.ToLower())
			{
				case "en":
					#region 英文版

					// Inside the url attributes, & is written as &amp; because the fragment is
					// parsed as XML. A bare & would make the InnerXml assignment throw
					// XmlException.
					return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Unpassed"" text=""Unpassed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Ended"" text=""Ended"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Unpassed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
				
							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""Course Nature"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""Training Type"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							<Select_SendDown value=""1"" text=""Male""></Select_SendDown>
							<Select_SendDown value=""2"" text=""Female""></Select_SendDown>
							<Select_SendDown value=""9"" text=""Unsure""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""Unmarried""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""Married""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""Divorced""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""Other""></Select_MarridStatus>
							<Select_Health value=""1"" text=""Healthy Or Well""></Select_Health>
							<Select_Health value=""2"" text=""Generic Or Weak""></Select_Health>
							<Select_Health value=""3"" text=""Sick""></Select_Health>
							<Select_Health value=""4"" text=""Malformed""></Select_Health>
							<Select_Health value=""5"" text=""Deformed""></Select_Health>
							<Select_IsDefaultSingletonValue value=""0"" text=""No""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""Yes""></Select_IsDefaultSingletonValue>
									
							<NationTree url=""Trees/NationNewTree.aspx"" title=""Clan Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""Unit Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""Rank Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""Job Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""Job Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>							
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""Professional Title Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""Professional Title Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""Professional Title Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""Contract Category Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";

					#endregion
				// Traditional Chinese texts. Select values that are codes, such as 1, 2 and 9 or
				// 000 to 003, stay the same as in the other languages; only the text changes.
				case "zh-cht":
					#region 繁体版

					// The dialog urls, InParam values and window features are identical to the
					// English variant; only titles and option texts are translated.
					return @"
							<Select_NoteStatus value=""未開始"" text=""未開始"" ></Select_NoteStatus>
							<Select_NoteStatus value=""進行中"" text=""進行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批中"" text=""審批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已通過"" text=""已通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""未通過"" text=""未通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已開始"" text=""已開始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已結束"" text=""已結束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通過"" text=""通過"" ></Select_IsPass>
							<Select_IsPass value=""未通過"" text=""未通過"" ></Select_IsPass>		
							
							<Select_ScoreGrade value=""000"" text=""優秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>	

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""課程性質"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培訓類別"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未說明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""離婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其他""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或較弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""殘廢""></Select_Health>
									
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""組織單元樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""職等樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""職務樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""職務類型樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""職稱樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""職稱級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""職稱類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";

					#endregion
				// Simplified Chinese, used for every culture name other than "en" and "zh-cht".
				default:
					#region 中文版

					// Keep this list in step with the two variants above: an element left out here
					// breaks valueRef lookups only for cultures that fall to this default.
					return @"
							<Select_NoteStatus value=""未开始"" text=""未开始"" ></Select_NoteStatus>
							<Select_NoteStatus value=""进行中"" text=""进行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批中"" text=""审批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已通过"" text=""已通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""未通过"" text=""未通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已开始"" text=""已开始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已结束"" text=""已结束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通过"" text=""通过"" ></Select_IsPass>
							<Select_IsPass value=""未通过"" text=""未通过"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""优秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>
			

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""课程性质"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培训类别"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>
							
							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未说明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""离婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其它""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或较弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""残废""></Select_Health>
									
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""组织单元树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""职等树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""职务树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""职务类型树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""职称树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""职称级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""职称类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""组织级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""离退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辞职类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辞退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
                            <PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
					#endregion
			}

		}


		#endregion



		#endregion

	}
}
