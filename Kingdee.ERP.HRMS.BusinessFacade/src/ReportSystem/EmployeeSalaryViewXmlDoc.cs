/*
 * Builds the XML definition of an employee salary report and later turns a schema document into
 * the SQL that fills it. GetEmployeeSalaryViewXmlDoc assembles one Report element from three
 * builders. The Condition, Sort and Project builders each start with fixed, culture-specific XML
 * text and then append one Variable per row read from the field catalogue. The Condition and
 * Project lists also get the payroll items that getProject returns for the user. GetDataSource
 * reads the schema's SQL and option strings, rewrites the SQL by inserting text at the positions
 * of SELECT, FROM, WHERE and ORDER, adds unit, range, period and approval filters, and runs it.
 * The class holds no state, and the current HRResource culture picks every label and column name.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.DataAccess.ReportSystemDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.XmlUtils;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using System.Data.SqlClient;
using System.Globalization;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 人员工资表XML文档实体类
    /// </summary>
    public class EmployeeSalaryViewXmlDoc
    {
        #region 函数构造
        /// <summary>
        /// Takes no arguments and sets nothing; the class has no fields, so one instance can build
        /// any number of documents and queries.
        /// </summary>
        public EmployeeSalaryViewXmlDoc()
		{
		}
		#endregion

        #region GetEmployeeSalaryViewXmlDoc（取得人员工资表XML文档信息）
        /// <summary>
        /// 取得人员工资表XML文档信息。
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="reportDesc">报表描述</param>
        /// <param name="highLevelUrl">高级选项设置页地址</param>
        /// <param name="statisticModeUrl">统计方式设置页地址</param>
        /// <returns>根据模板生成的Xml文档文件</returns>
        public XmlDocument GetEmployeeSalaryViewXmlDoc(
            string reportName, 
            string reportDesc, 
            string highLevelUrl,
            string statisticModeUrl,
            string userAccount)
        {
            // Starts from an empty ReportList root and builds a single Report child, which is
            // attached to the root only after all its parts exist. The builders query the
            // database, so one call runs at least five catalogue and payroll-item queries, plus
            // per-field lookups for select lists.
            XmlDocument viewdoc = new XmlDocument();
            viewdoc.LoadXml("<ReportList></ReportList>");

            XmlElement xmlreport = viewdoc.CreateElement("Report");
            // The culture name is written into currentInfo and passed down as language. The
            // builders compare it lower-cased, so en and zh-CHT select English and traditional
            // Chinese text, and any other name, such as zh-CHS, falls to the simplified Chinese
            // default.
            string language = HRResource.GetCultureInfo().Name;
            xmlreport.SetAttribute("currentInfo", language);

            XmlElement xmlname = viewdoc.CreateElement("Name");
            xmlname.AppendChild(viewdoc.CreateTextNode(reportName));
            xmlreport.AppendChild(xmlname);

            XmlElement xmldesc = viewdoc.CreateElement("Comment");
            xmldesc.AppendChild(viewdoc.CreateTextNode(reportDesc));
            xmlreport.AppendChild(xmldesc);

            // Children are appended in a fixed order: Name, Comment, Condition, Sort, Project,
            // HighLevel, StatisticMode, From. userAccount goes only to the Condition and Project
            // builders, because those two add the payroll items visible to that user.
            xmlreport.AppendChild(MakeConditionElement(viewdoc, reportName, language, userAccount));

            xmlreport.AppendChild(MakeSortElement(viewdoc, reportName, language));

            xmlreport.AppendChild(MakeProjectElement(viewdoc, reportName, language,userAccount));

            // The page addresses are added as text nodes, so characters such as & are escaped when
            // the document is written and need no escaping by the caller.
            XmlElement xmlhighLevel = viewdoc.CreateElement("HighLevel");
            XmlElement xmlurl1 = viewdoc.CreateElement("Url");
            xmlurl1.AppendChild(viewdoc.CreateTextNode(highLevelUrl));
            xmlhighLevel.AppendChild(xmlurl1);
            xmlreport.AppendChild(xmlhighLevel);

            XmlElement xmlstatisticMode = viewdoc.CreateElement("StatisticMode");
            XmlElement xmlurl2 = viewdoc.CreateElement("Url");
            xmlurl2.AppendChild(viewdoc.CreateTextNode(statisticModeUrl));
            xmlstatisticMode.AppendChild(xmlurl2);
            xmlreport.AppendChild(xmlstatisticMode);

            XmlElement xmlFrom = viewdoc.CreateElement("From");
            XmlElement xmlFromTable = viewdoc.CreateElement("FromTable");
            // The report always reads from v_Report_Relation. GetDataSource relies on the same
            // view: it joins v_Report_StatInfo and the payroll subquery on its EM_ID and filters
            // on its UnitCode.
            xmlFromTable.AppendChild(viewdoc.CreateTextNode("v_Report_Relation"));
            xmlFrom.AppendChild(xmlFromTable);
            xmlreport.AppendChild(xmlFrom);

            viewdoc.DocumentElement.AppendChild(xmlreport);
            return viewdoc;
        }
        #endregion
        #region MakeConditionElement（创建报表的约束条件）
		/// <summary>
		/// 创建报表的约束条件
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="reportName">报表名称</param>
		/// <param name="language">语言</param>
		/// <returns>包含报表约束条件的Xml元素</returns>
        public XmlElement MakeConditionElement(XmlDocument doc, string reportName, string language, string userAccount)
		{
            // Reads the fixed list of report fields with their table and, through the left joins,
            // the referenced table, key field and display field. A field without a reference comes
            // back with nulls in those columns, which MakeConditionVariable tests to choose its
            // input. The inner joins drop any listed field that is missing from a table category,
            // HRMS_Tables or PUB_ReportFieldMembers. DISTINCT removes the repeats those joins give
            // when a table sits in several categories.
            string sqlText = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,										
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where A.ID IN (
									'E4CF25D5-BE8E-44F5-B171-73E938735E8A',	
									'5C5420A1-CBC6-4263-AD63-0E801A3511A9',	
									'C5187708-EDE6-4130-94F1-558B980DC906',	
									'46AADBBE-A802-481F-8CBA-9230D4C64F16',	
									'8762B980-A695-4C87-8BF3-B21060D8C920',	
									'B9A99FD3-A407-432F-B414-0287B0D06378',	
									'C7B96546-4178-4F07-9C1B-B53D6F878A26',	
									'A20DFC1D-CFEF-4774-ADAD-2BC8867BF627',	
									'A47C6742-C819-4F83-8AF6-E59A7BF34BD9',
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9',
									'44879B49-3073-4331-B6AD-02777D27C211',
									'C1647046-78CA-48D8-9DFA-08C88776E1B1'
									)";

			DataTable dt = null;
			// The result arrives through the out parameter, and the loop below reads dt.Rows
			// directly. When no field matches, only the fixed Variables and option lists are
			// present.
			DbUtils.RunSelectCommand(sqlText, out dt);
			XmlElement xmlnode = doc.CreateElement("Condition");
			StringBuilder sb = new StringBuilder();
			// The fixed condition Variables go first, followed by the option lists and dialog
			// definitions that valueRef attributes name by element. The whole fragment is parsed
			// at once through InnerXml, so it must be well-formed XML.
			sb.Append(GetVariableString(language));
			sb.Append(GetConditionString(language));
			xmlnode.InnerXml = sb.ToString();

			// Each row adds its Variable, and for select fields a run of option elements, straight
			// onto the Condition node. MakeConditionVariable appends to xmlnode itself rather than
			// returning a node.
			foreach (DataRow dr in dt.Rows)
			{
				MakeConditionVariable(doc, dr, xmlnode, language);
			}

            //--【自定义项目】加入至查询条件
            string proSql = "";
            // Payroll items are added after the catalogue fields. They name table PA, the alias
            // GetDataSource gives its summed payroll subquery, and a bracketed column name. They
            // are always typed numeric and have no picker.
            dt = this.getProject(userAccount);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // SecurityElement.Escape turns <, >, &, " and ' into entities, so an item
                    // named A&B is written as A&amp;B and the fragment still parses when it is
                    // appended below.
                    string escapedName = System.Security.SecurityElement.Escape(dt.Rows[i]["FieldName"].ToString());
                    proSql += "<Variable table=\"PA\" field=\"[" + escapedName + "]\" fieldName=\"" + escapedName + "\"  valueType=\"numeric\" displayType=\"\" valueRef=\"\"></Variable>";
                }
            }
            // Appending through InnerXml serialises the existing children, adds the new text and
            // re-parses everything. Every Variable built above is therefore replaced by an equal
            // copy, and a reference held to an earlier child no longer belongs to this node. With
            // no items, proSql is empty and the content is only re-parsed.
            xmlnode.InnerXml += proSql;

            return xmlnode;
		}
		#endregion
        #region MakeSortElement（创建报表的排序）
		/// <summary>
		/// 创建报表的排序
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="reportName">报表名称</param>
		/// <param name="language">语言</param>
		/// <returns>包含报表排序的Xml元素</returns>
        public XmlElement MakeSortElement(XmlDocument doc, string reportName, string language)
		{
            // Uses the same field list and filters as the condition query but without the
            // reference joins, since a sort entry needs only table, field and label.
            string sqlText = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
									A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where A.ID IN (
									'E4CF25D5-BE8E-44F5-B171-73E938735E8A',	
									'5C5420A1-CBC6-4263-AD63-0E801A3511A9',	
									'C5187708-EDE6-4130-94F1-558B980DC906',	
									'46AADBBE-A802-481F-8CBA-9230D4C64F16',	
									'8762B980-A695-4C87-8BF3-B21060D8C920',	
									'B9A99FD3-A407-432F-B414-0287B0D06378',	
									'C7B96546-4178-4F07-9C1B-B53D6F878A26',	
									'A20DFC1D-CFEF-4774-ADAD-2BC8867BF627',	
									'A47C6742-C819-4F83-8AF6-E59A7BF34BD9',
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9',
									'44879B49-3073-4331-B6AD-02777D27C211',
									'C1647046-78CA-48D8-9DFA-08C88776E1B1'
									)";
			DataTable dt = null;
			DbUtils.RunSelectCommand(sqlText, out dt);
			XmlElement xmlnode = doc.CreateElement("Sort");
			// The nine fixed sort entries are set before the loop, so catalogue fields always
			// follow employee, department, company and the other fixed entries in the Sort list.
			xmlnode.InnerXml = GetSortString(language);
			foreach (DataRow dr in dt.Rows)
			{
				// MakeSortVariable returns the node and the loop appends it, unlike the condition
				// helper, which appends inside itself.
				xmlnode.AppendChild(MakeSortVariable(doc, dr, language));
			}
			return xmlnode;
		}
		#endregion
        #region MakeProjectElement（创建报表的项目）
		/// <summary>
		/// 创建报表的项目
		/// </summary>
		/// <param name="doc">xml文档文件</param>
        /// <param name="reportName">报表名称</param>
		/// <param name="language">语言</param>
		/// <returns>包含报表项目的Xml元素</returns>
        public XmlElement MakeProjectElement(XmlDocument doc, string reportName, string language,string userAccount)
		{
            // Uses the same field list as the condition query plus F.TableType, so each project
            // Variable can carry refTableType for its referenced table.
            string sqlText = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,F.TableType As RefTableType,										
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where A.ID IN (
									'E4CF25D5-BE8E-44F5-B171-73E938735E8A',						
									'5C5420A1-CBC6-4263-AD63-0E801A3511A9',	
									'C5187708-EDE6-4130-94F1-558B980DC906',	
									'46AADBBE-A802-481F-8CBA-9230D4C64F16',	
									'8762B980-A695-4C87-8BF3-B21060D8C920',	
									'B9A99FD3-A407-432F-B414-0287B0D06378',	
									'C7B96546-4178-4F07-9C1B-B53D6F878A26',	
									'A20DFC1D-CFEF-4774-ADAD-2BC8867BF627',	
									'A47C6742-C819-4F83-8AF6-E59A7BF34BD9',	
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9',
									'44879B49-3073-4331-B6AD-02777D27C211',
									'C1647046-78CA-48D8-9DFA-08C88776E1B1'
									)";
			DataTable dt = null;
            DbUtils.RunSelectCommand(sqlText, out dt);
			XmlElement xmlnode = doc.CreateElement("Project");
			// The fixed output columns are set through InnerXml before the loop, because setting
			// InnerXml afterwards would discard the appended catalogue rows.
			xmlnode.InnerXml = GetProjectString(language);
			foreach (DataRow dr in dt.Rows)
			{
                xmlnode.AppendChild(MakeProjectVariable(doc, dr, language));
			}

            //【自定义项目】
            string proSql = "";
            // Custom items come from the same getProject query as the condition list. Their table
            // attribute is the literal t_paNewData returned by that query, and their field is the
            // item's FEmpField column. GetDataSource finds selected payroll columns by that same
            // t_paNewData text in the schema SQL.
            dt = this.getProject(userAccount);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    proSql += "<Variable table=\"" + dt.Rows[i]["FSqlTableName"] + "\" field=\"" + dt.Rows[i]["FSqlFieldName"] + "\" fieldName=\"" + System.Security.SecurityElement.Escape(dt.Rows[i]["FieldName"].ToString()) + "\" checked=\"false\" ></Variable>";
                }
            }
            // As in the condition builder, += re-parses the whole Project content and replaces
            // earlier children with copies.
            xmlnode.InnerXml += proSql;

			return xmlnode;
		}
		#endregion

        #region 私有函数(查询条件字符串，查询项目字符串，排序字符串)
        #region MakeConditionVariable（创建报表的约束条件变量元素）
		/// <summary>
		/// 创建报表的约束条件变量元素
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="dr">字段数据行</param>
		/// <param name="parentElem">父节点元素</param>
		/// <param name="language">语言</param>
		private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
		{
			// Builds one condition Variable and attaches it, with any option elements it needs, to
			// parentElem. valueType comes from the field's SQL data type. displayType and valueRef
			// are chosen first by a fixed field ID, then by whether the field references another
			// table, is a drop-down input or is a bit column.
			XmlElement xmlnode = doc.CreateElement("Variable");
			xmlnode.SetAttribute("table", dr==null ? string.Empty:dr["TableSysName"].ToString());
			xmlnode.SetAttribute("field", dr==null ? string.Empty:dr["FieldSysName"].ToString());
			string name = null;
			// Label choice: lower-cased en reads Name_En, zh-cht reads Name_CHT, and anything else
			// reads Name. The sort and project builders use the same three-way switch.
			switch(language.ToLower())
			{
				case "en":
					name = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					name = dr["Name_CHT"].ToString();
					break;
				default:
					name = dr["Name"].ToString();
					break;
			}
			xmlnode.SetAttribute("fieldName", dr==null ? string.Empty:name);

			if (dr == null)
			{
				xmlnode.SetAttribute("valueType", string.Empty);
			}
			else 	
			{
                SqlDbType dataType;
                // Enum.TryParse with ignoreCase maps the stored type text onto SqlDbType, so
                // nvarchar and NVarChar both give NVarChar. Text that matches no member falls back
                // to Variant, which the switch below treats as string. Enum.TryParse also accepts
                // numeric text as an underlying enum value.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out dataType)) dataType = SqlDbType.Variant;
                // Groups SQL types into the report's value types. For example money gives numeric,
                // smallint gives int, smalldatetime gives datetime, and an unlisted type such as
                // Float gives string.
                switch (dataType)
				{
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
						xmlnode.SetAttribute("valueType", "datetime");
						break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
						xmlnode.SetAttribute("valueType", "numeric");
						break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
						xmlnode.SetAttribute("valueType", "string");
						break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
						xmlnode.SetAttribute("valueType", "int");
						break;
                    case SqlDbType.UniqueIdentifier:
						xmlnode.SetAttribute("valueType", "Guid");
						break;
                    case SqlDbType.NText:
						xmlnode.SetAttribute("valueType", "text");
						break;
                    case SqlDbType.Bit:
						xmlnode.SetAttribute("valueType", "bit");
						break;
					default:
						xmlnode.SetAttribute("valueType", "string");
						break;
				}
			}
			// A fixed set of field IDs gets a hard-wired picker. Dialog entries name a tree
			// definition and select entries name an option list from GetConditionString, for
			// instance UnitTree or Select_SendDown. The ID is upper-cased first, so GUID text
			// stored in lower case still matches.
			switch(dr["ID"].ToString().ToUpper())
			{				
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":	//岗位级别
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "UnitLevelTree");
					break;				
				case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B":	//组织单元
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "UnitTree");
					break;
				case "C360A2DF-CC20-4A33-8710-C5F798A99694":	//岗位
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "PositionTree");
					break;
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":	//性别
					xmlnode.SetAttribute("displayType", "select");
					xmlnode.SetAttribute("valueRef", "Select_SendDown");
					break;
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":	//民族
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "NationTree");
					break;
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":	//健康状况
					xmlnode.SetAttribute("displayType", "select");
					xmlnode.SetAttribute("valueRef", "Select_Health");
					break;
				case "7598AFFF-373F-419F-91F0-59066549AE7E":	//婚姻状况
					xmlnode.SetAttribute("displayType", "select");
					xmlnode.SetAttribute("valueRef", "Select_MarridStatus");
					break;
				case "46AADBBE-A802-481F-8CBA-9230D4C64F16":	//员工类型
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "WorkTypeTree");
					break;
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":	//职务
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "JobTree");
					break;
				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":	//血型
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "BloodTypeTree");
					break;
				case "E840944C-3EAB-4425-B767-205C2A4224AB":	//离退类别
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "RetireTypeTree");
					break;				
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD":	//辞职类别
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "DimissionTypeTree");
					break;				
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1":	//辞退类别
					xmlnode.SetAttribute("displayType", "dialog");
					xmlnode.SetAttribute("valueRef", "FireTypeTree");
					break;	
				default:
					// For every other field, a null RefFieldSysName means the left join found no
					// referenced field. The choice then rests on the field's own name, input type
					// and data type; otherwise the referenced table decides.
					if ( dr["RefFieldSysName"] == DBNull.Value )
					{
                        // A field whose system name is isdefaultsingletonvalue, in any case and
                        // with surrounding spaces trimmed, always gets the 0/1
                        // Select_IsDefaultSingletonValue list, ahead of the input-type checks.
                        if (dr["FieldSysName"] != null 
                            &&dr["FieldSysName"] != DBNull.Value 
                            && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                        {
                            xmlnode.SetAttribute("displayType", "select");
                            xmlnode.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                        }
                        else if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                        {
                            // A bit column with a drop-down input also gets the yes-no list. This
                            // test compares the raw DataType text rather than the parsed
                            // SqlDbType, so only the spelling bit in some case matches. The column
                            // is read as inputtype although the query aliases it InputType, and
                            // DataRow lookup falls back to a case-insensitive column match.
                            if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                xmlnode.SetAttribute("displayType", "select");
                                xmlnode.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            }
                            else
                            {
                                xmlnode.SetAttribute("displayType", "select");
                                // Any other drop-down field gets its own option list, named by
                                // joining the table and field system names: table T1 and field F2
                                // give T1F2. MakeInputOptionSelectNode writes its T1F2 elements
                                // from the same two columns, so both names are built the same way.
                                xmlnode.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());

                                MakeInputOptionSelectNode(doc, dr, parentElem);
                            }
                        }
                        else
                        {
                            // Plain inputs: a bit column still gets the yes-no list, and anything
                            // else gets empty displayType and valueRef, so the user enters a value
                            // of the type set above.
                            if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                xmlnode.SetAttribute("displayType", "select");
                                xmlnode.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            }
                            else
                            {
                                xmlnode.SetAttribute("displayType", string.Empty);
                                xmlnode.SetAttribute("valueRef", string.Empty);
                            }
                        }
					}
					else
					{
						// A referenced field becomes a select list only when its referenced table
						// is in one of the categories checked by IsExistFieldInCode. Its options
						// are then read from that table and named TableSysName+FieldSysName, as in
						// the drop-down case.
						if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
						{
							xmlnode.SetAttribute("displayType", "select");
							xmlnode.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());

							MakeSelectNode(doc, dr, parentElem);
						}
						else
						{
							// Referenced tables outside those categories get no picker, so the
							// value is typed directly.
							xmlnode.SetAttribute("displayType", string.Empty);
							xmlnode.SetAttribute("valueRef", string.Empty);
						}
					}
					break;
			}
			// The Variable is appended last, after any option elements the helpers added. In the
			// Condition node a field's options therefore come before the Variable that names them.
			parentElem.AppendChild(xmlnode);
		}
		#endregion
        #region IsExistFieldInCode（判断是否存在字段所依赖的基础代码）
		/// <summary>
		/// 判断是否存在字段所依赖的基础代码
		/// </summary>
		/// <param name="tableSysName">表名</param>
		/// <returns></returns>
		private bool IsExistFieldInCode(string tableSysName)
		{
			// Returns true when the given system table name belongs to at least one of three fixed
			// table categories. The name is bound to the ? placeholder as a 50-character NVarChar
			// parameter rather than joined into the SQL text.
			DataTable dt;
			//	加专属班人员的“班次”引用表
			string sqlText = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
															'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
															'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
															'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
			DbUtils.RunSelectCommand(sqlText, out dt, 
				DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
			// Any matching row is enough; the B.Name values are never read.
			return dt.Rows.Count > 0;
		}
		#endregion

		#region MakeSelectNode（创建约束条件的Select节点）
		/// <summary>
		/// 创建约束条件的Select节点
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="dr">字段数据行</param>
		/// <param name="parentElem">父节点元素</param>
		private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
		{
			// Writes one option element per row of the referenced table, named
			// TableSysName+FieldSysName to match the valueRef set by MakeConditionVariable, with
			// value from the row's ID and text from its Name.
			string valueRef = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            string refTables = dr["RefTableSysName"].ToString();
            // When the field has a business type, it is added to the table name after an
            // exclamation mark, so RefTab with type X gives RefTab!X. GetRefFieldDataTable
            // receives that combined string with the display and key field names.
            if(dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                    refTables = refTables + "!" + dr["FBusinessTypeID"].ToString();
            }
			DataTable dt = TableDB.GetRefFieldDataTable(refTables, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
			for( int i = 0; i < dt.Rows.Count; i ++ )
			{
				// The element name comes from data, so it must form a valid XML name. All options
				// share that name and differ only in their value and text attributes.
				XmlElement xmlnode = doc.CreateElement(valueRef);
				xmlnode.SetAttribute("value", dt.Rows[i]["ID"].ToString());
				xmlnode.SetAttribute("text", dt.Rows[i]["Name"].ToString());
				parentElem.AppendChild(xmlnode);
			}
		}
		#endregion
        #region MakeInputOptionSelectNode（创建约束条件的Select节点）
        /// <summary>
        /// 创建约束条件的Select节点
        /// </summary>
        /// <param name="doc">xml文档文件</param>
        /// <param name="dr">字段数据行</param>
        /// <param name="parentElem">父节点元素</param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Option elements for a drop-down field come from TableFactory.GetOptions, keyed by
            // the field's own ID. Each row supplies FieldValue as the stored value and Text_ as
            // the shown text.
            TableFactory tf = new TableFactory();

            string valueRef = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();

            // new Guid throws FormatException when the ID column does not hold GUID text. Nothing
            // here catches it, so the whole document build stops.
            DataTable dt = tf.GetOptions(new Guid(dr["id"].ToString()));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement xmlnode = doc.CreateElement(valueRef);
                xmlnode.SetAttribute("value", dt.Rows[i]["FieldValue"].ToString());
                xmlnode.SetAttribute("text", dt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(xmlnode);
            }
        }
        #endregion
		#region MakeSortVariable（创建排序的变量元素）
		/// <summary>
		/// 创建排序的变量元素
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="dr">排序条件的字段数据行</param>
		/// <param name="language">语言</param>
		/// <returns>包含报表排序的Xml元素</returns>
		private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr, string language)
		{
			// Builds a sort Variable for a catalogue field with the same table, field and culture
			// label as its condition Variable, set to ascending order.
			XmlElement xmlnode = doc.CreateElement("Variable");
			xmlnode.SetAttribute("table", dr==null ? string.Empty:dr["TableSysName"].ToString());
			xmlnode.SetAttribute("field", dr==null ? string.Empty:dr["FieldSysName"].ToString());
			string name = null;
			switch(language.ToLower())
			{
				case "en":
					name = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					name = dr["Name_CHT"].ToString();
					break;
				default:
					name = dr["Name"].ToString();
					break;
			}
			xmlnode.SetAttribute("fieldName", dr==null ? string.Empty:name);

			//增加属性
			xmlnode.SetAttribute("sort", "ASC");
			// Unlike the first three fixed sort entries, catalogue fields start with
			// displayStatistic and statistic set to false.
			xmlnode.SetAttribute("displayStatistic", "false");
			xmlnode.SetAttribute("statistic", "false");

			return xmlnode;
		}
		#endregion
        #region MakeProjectVariable（创建项目的变量元素）
		/// <summary>
		/// 创建项目的变量元素
		/// </summary>
		/// <param name="doc">xml文档文件</param>
		/// <param name="dr">项目的字段数据行</param>
		/// <param name="language">语言</param>
		/// <returns>项目的变量元素</returns>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
		{
			// Builds a project (output column) Variable with the reference details needed to show
			// a display value in place of a key: refTable, refField, refTableType, showField and
			// fBusinessTypeID. It also carries the culture label and checked=false.
			XmlElement xmlnode = doc.CreateElement("Variable");
            //****** 当前加载字段是“默认项目设置”时,因在业务外部使用“DropDownList”
            if (dr["FieldSysName"] != null 
                &&dr["FieldSysName"] != DBNull.Value 
                && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                // isdefaultsingletonvalue fields are tied to HR_Base_PublicCode by a fixed
                // reference: key FEnum, table type 0 and a fixed business type ID, in place of the
                // query's reference columns.
                xmlnode.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlnode.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlnode.SetAttribute("refTable", "HR_Base_PublicCode");
                xmlnode.SetAttribute("refField", "FEnum");
                xmlnode.SetAttribute("refTableType", "0");
                // This switch compares the culture name exactly, so only zh-CHS, zh-CHT and en
                // match. Any other name, including a lower-case zh-cht, shows FName.
                switch (HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        xmlnode.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        xmlnode.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        xmlnode.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        xmlnode.SetAttribute("showField", "FName");
                        break;
                }
                xmlnode.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");

            }
            else
            {
                // Other fields copy the reference columns from the query. For a field with no
                // reference the left joins give DBNull, whose ToString is the empty string, so the
                // attributes are present but empty.
                xmlnode.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlnode.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlnode.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
                xmlnode.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
                xmlnode.SetAttribute("refTableType", dr == null ? string.Empty : dr["RefTableType"].ToString());
                xmlnode.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
                xmlnode.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            }


            // The label switch uses the lower-cased language passed in, not the culture read
            // above, so the two can pick different languages for the same Variable.
            string name = null;
			switch(language.ToLower())
			{
				case "en":
					name = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					name = dr["Name_CHT"].ToString();
					break;
				default:
					name = dr["Name"].ToString();
					break;
			}
			xmlnode.SetAttribute("fieldName", dr==null ? string.Empty:name);

			//增加属性
			xmlnode.SetAttribute("checked", "false");
			return xmlnode;
		}
		#endregion
        #region GetConditionString（取得查询条件字符串）
		/// <summary>
		/// 取得查询条件字符串
		/// </summary>
		/// <param name="language">语言</param>
		/// <returns>查询条件字符串</returns>
		private string GetConditionString(string language)
		{
			// Returns the fixed option lists and picker definitions for the Condition node in one
			// of three languages. Select_* elements are value/text pairs, and *Tree elements give
			// a dialog page address, a title and window features. The valueRef names set by
			// MakeConditionVariable and GetVariableString must match these element names exactly.
			switch (language.ToLower())
			{
				case "en":
                    // In these verbatim strings a doubled quote is one quote. Each & inside a page
                    // address is written &amp; because the text is parsed as XML, and a bare &
                    // would make the InnerXml assignment throw.
                    return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Not Passed"" text=""Not Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Completed"" text=""Completed"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Not Passed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
				
							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_ClassType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""Course Nature"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_TrainType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""Training Type"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							   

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
							<OtherUnitTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;InParam=8BC4238B-6F41-4B69-8510-95B63F687FE2&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Other Unit Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></OtherUnitTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							";
				// The traditional Chinese text uses the same element names. Coded lists such as
				// Select_SendDown, Select_Health and Select_ScoreGrade keep the same values, while
				// lists like Select_NoteStatus use the translated text as their value too.
				case "zh-cht":
                    return @"
							<Select_NoteStatus value=""未進行"" text=""未進行"" ></Select_NoteStatus>
							<Select_NoteStatus value=""進行中"" text=""進行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批中"" text=""審批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批通過"" text=""審批通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批未通過"" text=""審批未通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活動開始"" text=""活動開始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活動結束"" text=""活動結束"" ></Select_ActivityStatus>
							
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_ClassType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""課程性質"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_TrainType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""培訓類別"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

						   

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
							<OtherUnitTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;InParam=8BC4238B-6F41-4B69-8510-95B63F687FE2&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""所屬其他組織"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></OtherUnitTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							";
                // Any language other than en or zh-cht gets the simplified Chinese lists.
                default:
					return @"
							<Select_NoteStatus value=""未进行"" text=""未进行"" ></Select_NoteStatus>
							<Select_NoteStatus value=""进行中"" text=""进行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批中"" text=""审批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批通过"" text=""审批通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批未通过"" text=""审批未通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活动开始"" text=""活动开始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活动结束"" text=""活动结束"" ></Select_ActivityStatus>
							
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_ClassType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""课程性质"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=HR_TR_Code_TrainType&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;xmlpath=&amp;displayField=Description"" title=""培训类别"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							   
								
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
							<OtherUnitTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;InParam=8BC4238B-6F41-4B69-8510-95B63F687FE2&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""所属其他组织"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></OtherUnitTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							";
			}
		}
		#endregion
        #region GetSortString（取得排序条件字符串）
		/// <summary>
		/// 取得排序条件字符串
		/// </summary>
		/// <param name="language">语言</param>
		/// <returns>排序条件字符串</returns>
		private string GetSortString(string language)
		{
			// Fixed sort entries placed before the catalogue fields. Employee, department and
			// company have displayStatistic and statistic set to true; the job, grade, other-unit
			// and education entries have them false. Only fieldName changes between languages.
			switch(language.ToLower())
			{
				case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Employee Name"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>							
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""Department Name"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""Company Name"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>							
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""In Position Job Catergory"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""In Position Job Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""In Position Grade Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""Professional Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""Belong to Other Unit"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Education"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
				case "zh-cht":
                    return @"				
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""職員名稱"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""部門名稱"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""公司名稱"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>							
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
                            <Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""職級"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所屬其他組織"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                default:
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""职员名称"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""部门名称"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""公司名称"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>							
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>                     
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""职级"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>							
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所属其他组织"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
			}
		}
		#endregion
        #region GetProjectString（取得查询项目字符串）
		/// <summary>
		/// 取得查询项目字符串
		/// </summary>
		/// <param name="language">语言</param>
		/// <returns>查询项目字符串</returns>
		private string GetProjectString(string language)
		{
			// Fixed output columns placed before the catalogue fields. GradeID and OtherUnit carry
			// refTable, refField and showField so a name is shown in place of a key. The OtherUnit
			// display column follows the language: FName_EN, FName_CHT or FName.
			switch(language.ToLower())
			{
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""In Position Job Catergory"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""In Position Job Name"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""In Position Grade Name"" checked=""false"" ></Variable>
							<Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""Professional Title Level"" refTable=""Org_JobClass"" refField=""ID"" showField=""Name""  checked=""false"" ></Variable>
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""Belong to Other Unit"" refTable=""HR_Base_PublicCode"" refField=""FID"" showField=""FName_EN""  checked=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Education"" checked=""false"" ></Variable>
							";
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等"" checked=""false"" ></Variable>
							<Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""職級"" refTable=""Org_JobClass"" refField=""ID"" showField=""Name""  checked=""false"" ></Variable>
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所屬其他組織"" refTable=""HR_Base_PublicCode"" refField=""FID"" showField=""FName_CHT""  checked=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""學歷"" checked=""false"" ></Variable>
							";
				default:
					return @"
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" checked=""false"" ></Variable>                        
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等"" checked=""false"" ></Variable>
							<Variable table=""HM_EM_WorkInfo"" field=""GradeID"" fieldName=""职级"" refTable=""Org_JobClass"" refField=""ID"" showField=""Name""  checked=""false"" ></Variable>
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所属其他组织""  refTable=""HR_Base_PublicCode"" refField=""FID"" showField=""FName""  checked=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""学历"" checked=""false"" ></Variable>
							";
			}
		}
		#endregion
        #region GetVariableString（取得变量字符串）
		/// <summary>
		/// 取得变量字符串
		/// </summary>
		/// <param name="language">语言</param>
		/// <returns>变量字符串</returns>
		private string GetVariableString(string language)
		{
			// Fixed condition Variables that come before the option lists. Company, department and
			// employee name are free-text strings. Job category, job, grade, other unit and
			// education are Guid values picked through the dialogs named by valueRef.
			switch(language.ToLower())
			{
				case "en":
					return @"
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""Company Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""Department Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Employee Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Catergory"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Position Grade"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
							<Variable table=""Org_JobClass"" field=""Name"" fieldName=""Professional Title Level"" valueType=""string"" displayType="""" valueRef=""""></Variable>							
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""Belong to Other Unit"" valueType=""Guid"" displayType=""dialog"" valueRef=""OtherUnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							";
				case "zh-cht":
					return @"
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""公司名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""部門名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""職員名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
							<Variable table=""Org_JobClass"" field=""Name"" fieldName=""職級"" valueType=""string"" displayType="""" valueRef=""""></Variable>							
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所屬其他組織"" valueType=""Guid"" displayType=""dialog"" valueRef=""OtherUnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							";
				default:
					return @"
							<Variable table=""v_Report_Relation"" field=""CompanyName"" fieldName=""公司名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentName"" fieldName=""部门名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""职员名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
							<Variable table=""Org_JobClass"" field=""Name"" fieldName=""职级"" valueType=""string"" displayType="""" valueRef=""""></Variable>						
							<Variable table=""HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""所属其他组织"" valueType=""Guid"" displayType=""dialog"" valueRef=""OtherUnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							";
			}
		}
		#endregion
        #region SqlLiteral（转义SQL字符串常量）
        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlLiteral(string value)
        {
            // Doubles every single quote so a value can sit inside a quoted SQL literal, so O'Neil
            // becomes O''Neil, and null becomes empty. Only quotes change, so % and _ keep their
            // LIKE meaning where the value is used as a prefix.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        #endregion
        #endregion

        #region 批量加减项设置功能加入2008-4-5修改
        //批量加减项设置功能加入2008-4-5修改
        #region  GetPaCurClsYearPeriod (批量加减项设置功能加入2008-4-5修改)
        /// <summary>
        /// 取得当前工资帐套年会计期间
        /// </summary>
        /// <returns></returns>
        public Hashtable GetPaCurClsYearPeriod(string userAccount)
        {
            // Returns the current payroll year, period and run under the keys CurrentYear,
            // CurrentPeriod and CurrentPutNo. GetPaCurClsPeriod sorts newest first, so row 0 holds
            // the latest period among the returned rows. With no rows, all three values are boxed
            // zeros.
            DataTable dt = new DataTable();
            
            Hashtable hs = new Hashtable();
            dt = GetPaCurClsPeriod(userAccount);
            if(dt.Rows.Count>0)
            {
                hs.Add("CurrentYear",dt.Rows[0]["FYear"]);
                hs.Add("CurrentPeriod",dt.Rows[0]["FPeriod"]);
                hs.Add("CurrentPutNo",dt.Rows[0]["FPutNO"]);
            }
            else
            {
                hs.Add("CurrentYear",0);
                hs.Add("CurrentPeriod",0);
                hs.Add("CurrentPutNo",0);
            }
            
            return hs;
        }        
        #endregion

        #region GetPaCurClsPeriod (批量加减项设置功能加入2008-4-5修改)
        /// <summary>
        /// 取得当前工资帐套年会计期间
        /// </summary>
        /// <returns></returns>
        public DataTable GetPaCurClsPeriod(string userAccount)
        {
            // Lists the t_PA_Pama rows with Fmulti = 0, each with FclsID, name, year, period and
            // run, newest first by year, then period, then run. The left join adds Fcheck: the
            // matching FclsID from t_PAFilterPama filter 0, or null when there is no such row.
            string sql = "";
            DataTable dt = new DataTable();
            sql += @"SELECT DISTINCT a.FclsID,a.FclsName, a.Fmulti, 
				f.Fclsid Fcheck,a.FYear, a.FPeriod, a.FPutNo  
				FROM t_PA_Pama a 
				LEFT OUTER JOIN t_PAFilterPama f 
				ON  a.FClsID=f.FclsID AND f.FFilterID=0 ";
            sql +=" WHERE a.Fmulti=0  ";
            // This ordering is what lets GetPaCurClsYearPeriod take row 0 as the current period.
            // GetDataSource instead uses every FclsID returned.
            sql += @"
				ORDER BY a.FYear DESC, a.FPeriod DESC, a.FPutNo DESC";
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }
        #endregion

        #region 批量加减项设置功能权限检查(2008-4-5加入业务或于StatisticReportFacade类中的方法有重复)
        /// <summary>
        /// 取得用户的权限设置(批量加减项设置功能加入2008-4-5修改)
        /// </summary>
        /// <param name="userAccount">用户账号</param>
        /// <returns>true/false</returns>
        public static bool GetUserIsViewRight(string userAccount)
        {
            // Grants view rights when the account maps to a payroll user who is an administrator;
            // otherwise it asks PAItem for that user's view right. When GetPayUserID returns -1
            // the administrator check is skipped, and the view-right call is then made with -1.
            bool isRight = false;
            int userPayrollID = PAItem.GetPayUserID(userAccount);
            bool isPayAdmin = userPayrollID == -1 ? false : PAItem.GetUserIsAdmin(userPayrollID);
            if(isPayAdmin)
            {
                isRight = true;
            }
            else
            {
                isRight = PAItem.GetUserIsViewRight(userPayrollID);
            }
            return isRight;
        }
        #endregion
        #region 获取当前账套自定义项目(批量加减项设置功能加入2008-4-5修改)
        //获取当前账套自定义项目
        private DataTable getProject(string userAccount)
        {
            // Returns the payroll items that may appear as custom report columns: the constant
            // table name t_paNewData, the item name in the current culture and the item's
            // FEmpField column. The Condition and Project builders and GetDataSource all call it,
            // so they see the same item list.
            DataTable dt = new DataTable();
            string sql = "";
            string nameField = "FItemName";
            // The culture is compared case-sensitively. zh-CHT and en pick the translated name
            // columns, and every other culture, including zh-CHS, uses FItemName.
            if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
            {
                nameField = "t_PAItem.FItemName_Cht";
            }
            else if (HRResource.GetCultureInfo().Name.Equals("en"))
            {
                nameField = "t_PAItem.FItemName_EN";
            }
            else
            {
                nameField = "t_PAItem.FItemName";
            }
            // FSqlTableName is always the constant t_paNewData, which the Project builder writes
            // as each item's table attribute.
            sql = @" SELECT DISTINCT  't_paNewData' AS FSqlTableName, " + nameField + " AS FieldName, t_PAItem.FEmpField AS FSqlFieldName ";
            sql += " FROM t_PAItem ";
            UserInfo u = new UserInfo();
            bool setLoadClass = u.HasSet(userAccount);
            // Item rights apply only when UserInfo.HasSet is true for the account and PAItem
            // reports rights for the mapped payroll user. The inner join then keeps items granted
            // with FType 0 or 3 to that user or to any non-zero group the user belongs to.
            // Otherwise every item passing the filters below is returned.
            if (setLoadClass)
            {
                int userID = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PAItem.GetPayUserID(userAccount);
                bool isRight = userID == -1 ? false : Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PAItem.GetUserIsRight(userID);
                if (isRight)
                {
                    sql += @" INNER JOIN t_PaItemRight r
						On  r.FItemID = t_PAItem.FitemID AND (r.Ftype=0 or r.FType = 3)  AND (r.FUserID IN  
						(Select FGroupID From t_Group Where FGroupID <> 0  And FUserID=" + userID + @" ) OR r.FUserID=" + userID + ")";
                }
            }
            // Keeps items of FDataType 3, 5 or 6 with a positive FFieldType, excludes the
            // FPREPARERID, FCHECKERID and FRECHECKERID columns, and keeps only items visible in
            // the management view.
            sql += " WHERE t_PAItem.FDataType IN (3,5,6) AND t_PAItem.FFieldType>0 AND (t_paitem.FempField <> 'FPREPARERID' AND t_paitem.FempField <> 'FCHECKERID' AND t_paitem.FempField <> 'FRECHECKERID')";

            //只取管理视图主视图的项目
            sql += @" AND t_PAItem.FIsManagerVisable = 1";

            // The read runs at read-uncommitted isolation. Any exception is discarded and dt is
            // returned; dt is the empty table created above unless the call had already assigned
            // it, so callers then add no custom items.
            try
            {
                DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
            }
            return dt;
        }
        #endregion
        #region 加入自定义项目内容生成自定义数据表
        // 加入自定义项目内容生成自定义数据表
        public DataTable GetDataSource(XmlDocument SchemaContent, string userAccount, string[] rangs)
        {
            //数据库的原有查询过程
            SchemaContentParser schepaser = new SchemaContentParser(SchemaContent, true);

            // Builds and runs the report query from a schema document. The schema SQL gets the
            // relation columns and the employee-info join, payroll columns move into a summed
            // subquery joined as PA, and unit, range, period and approval filters are inserted as
            // text. Returns null for an unusable depth mode or period bounds, for status 2 under a
            // check setting, or when the query fails.
            string sSql = schepaser.Sql;
            XmlNode advance = schepaser.Advance;//高级设置
            XmlNode statMode = schepaser.StatMode;//统计方式


            UserInfo u = new UserInfo();
            // HasSet is read once here and controls both permission joins below: the one in the
            // summed payroll subquery and the one in the plain employee filter.
            bool setLoadClass = u.HasSet(userAccount);

            string strMefi = "";//项目
            string strPro = "";//自定义的项目
            string strByEx = "";//自定义的追加项目
            string strSelect = "";
            int IsCommonPro = 0;

            // Clause detection is a case-sensitive search for WHERE and ORDER anywhere in the
            // schema SQL. The flags describe the original text and later decide whether filters
            // start with WHERE or AND, and whether they go before ORDER or at the end.
            bool isWhere = sSql.IndexOf("WHERE") == -1 ? false : true;
            bool isOrder = sSql.IndexOf("ORDER")==-1?false:true;

            // These columns are always placed at the front of the select list. The last three get
            // culture-specific headings from HRResource. EmployeeName comes from
            // v_Report_StatInfo, which is why that view is joined below when the SQL lacks it.
            string relationColumns = "v_Report_Relation.EM_ID, v_Report_Relation.CompanyCode, v_Report_Relation.DepartmentCode, v_Report_Relation.CompanyOrderCode, ";
            relationColumns += "v_Report_Relation.DepartmentOrderCode, v_Report_Relation.PositionCode, v_Report_Relation.IsPrimary, ";
            relationColumns += "v_Report_Relation.CompanyName as '" + HRResource.GetResource("公司", "009004026948") + "', v_Report_Relation.DepartmentName as '" + HRResource.GetResource("部门", "009004025616") + "', ";
            relationColumns += "v_Report_StatInfo.EmployeeName as '" + HRResource.GetResource("职员名称", "009004026953") + "' ";
            // Without any t_paNewData column, the schema SQL is used as it stands and no payroll
            // subquery is built.
            if (sSql.IndexOf("t_paNewData") == -1)
            {
                strMefi = sSql;
            }
            else
            {
                #region 生成数据表
                string strFields = "";
                // strFields lists every permitted item as t_paNewData.<column> plus a comma, for
                // example t_paNewData.F1,t_paNewData.F2, and selected payroll columns are checked
                // against it.
                DataTable dt = this.getProject(userAccount);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strFields += "t_paNewData." + dt.Rows[i]["FSqlFieldName"].ToString() + ",";
                    }
                }
                #region 加入自定义项目
                int firstIndex = sSql.IndexOf("FROM");
                // Cuts out the select list on the assumption that the SQL starts with SELECT and a
                // space. For "SELECT a, b FROM t", FROM is at 12, so Substring(7, 5) gives "a, b "
                // and strRight is "FROM t".
                string strLeft = sSql.Substring(sSql.IndexOf("SELECT")+7, firstIndex-7);
                string strRight = sSql.Substring(firstIndex,sSql.Length-firstIndex);
                // The list is split on commas, so each column expression must itself contain no
                // comma.
                string[] arr = strLeft.Split(',');
                strSelect = "PA." + HRResource.GetResource("[会计期间]", "009004026949") + ",";
                strSelect += "PA." + HRResource.GetResource("[工资部门]", "009004026954") + ",";
                for (int i = 0; i < arr.Length; i++)
                {
                    // Ordinary columns stay in strMefi in their original order. Payroll columns
                    // are taken out here and rebuilt inside the subquery.
                    if (arr[i].Trim().IndexOf("t_paNewData") == -1)
                    {
                        strMefi += arr[i].Trim() + ",";
                    }
                    else
                    {
                        // The expression is the text before the first AS, and the alias is the
                        // text after AS and its following space. For "t_paNewData.F1 AS [Bonus]",
                        // crnt is t_paNewData.F1 and the alias is [Bonus].
                        int index = arr[i].Trim().IndexOf("AS");
                        string crnt = arr[i].Trim().Substring(0, index).Trim();
                        // The added commas make the match exact: t_paNewData.F1 matches only its
                        // own entry, not t_paNewData.F12. A match adds SUM(t_paNewData.F1) AS
                        // [Bonus] to strPro and PA.[Bonus] to strSelect. A payroll column not in
                        // the list is dropped from the query.
                        if (("," + strFields).IndexOf("," + crnt + ",")>=0)
                        {
                            strPro += "SUM(" + crnt + ") AS ";
                            strPro += arr[i].Trim().Substring(index + 3, arr[i].Trim().Length - index - 3).Trim() + ",";
                            strSelect += "PA." + arr[i].Trim().Substring(index + 3, arr[i].Trim().Length - index - 3).Trim() + ",";
                        }
                    }
                }
                // IsCommonPro records that every selected column was a payroll column. The rebuilt
                // list is then empty, and the relation columns inserted below must not be followed
                // by a comma.
                if (strMefi == "")
                {
                    IsCommonPro = 1;
                }
                if (strMefi != "")
                {
                    strMefi = strMefi.Substring(0, strMefi.Length - 1);
                }
                // The rebuilt statement is SELECT, the kept columns, a newline, then the original
                // text from FROM on. The PA columns are added before FROM later.
                strMefi = "SELECT " + strMefi;
                if (strPro != "")
                {
                    strPro = strPro.Substring(0, strPro.Length - 1);
                    strSelect = strSelect.Substring(0, strSelect.Length - 1);
                }
                strMefi = strMefi + "\n" + strRight;
                #endregion

                #endregion
            }

            // Inserts right after "SELECT ", ahead of the existing columns. "SELECT a FROM t"
            // becomes "SELECT v_Report_Relation.EM_ID, … ,a FROM t"; with an empty list, no
            // separating comma is added.
            if (IsCommonPro == 1)
            {
                strMefi = strMefi.Insert(strMefi.IndexOf("SELECT") + 7, relationColumns);
            }
            else
            {
                strMefi = strMefi.Insert(strMefi.IndexOf("SELECT") + 7, relationColumns + ",");
            }
            // The relation columns read v_Report_StatInfo, so the view is joined on EM_ID unless
            // the SQL already joins it (checked case-insensitively). The join is LEFT when LEFT
            // appears anywhere in the text and INNER otherwise. It goes before WHERE, else before
            // ORDER, else at the end.
            if (strMefi.ToUpper().IndexOf("JOIN V_REPORT_STATINFO") == -1)
            {
                string strstat = "";
                if (strMefi.IndexOf("LEFT") == -1)
                {
                    strstat = " INNER JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID ";
                }
                else
                {
                    strstat = " LEFT JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID ";
                }
                if (!isWhere)
                {
                    if (!isOrder)
                    {
                        strMefi = strMefi.Insert(strMefi.Length, strstat);
                    }
                    else
                    {
                        strMefi = strMefi.Insert(strMefi.IndexOf("ORDER")," " + strstat);
                    }						
                }
                else
                {
                    strMefi = strMefi.Insert(strMefi.IndexOf("WHERE")," " + strstat);
                }
            }
            //加条件
            string strOra = advance.InnerText;
            // The advanced option text is split on ~. Part 0 holds comma-separated unit codes,
            // parts 2 and 3 the period bounds, and part 4 the depth mode. At least five parts must
            // be present, because part 4 is always read.
            string[] arrOra = strOra.Split('~');
            string[] arrFinal = arrOra[0].Split(',');
            string strTj = "";

            // Mode 0 matches only the listed units exactly.
            if (arrOra[4].Trim() == "0")
            {
                for (int i = 0; i < arrFinal.Length; i++)
                {
                    strTj += " (v_Report_Relation.UnitCode = '" + SqlLiteral(arrFinal[i].Trim()) + "') OR";
                }
            }
            else if (arrOra[4].Trim() == "200")
            {
                // Mode 200 matches each listed unit and every unit whose code starts with it.
                for (int i = 0; i < arrFinal.Length; i++)
                {
                    strTj += " (v_Report_Relation.UnitCode LIKE '" + SqlLiteral(arrFinal[i].Trim()) + "%') OR";
                }
            }
            else
            {
                // Any other mode must be an integer depth limit, or the method returns null before
                // running anything. The limit is written with invariant-culture digits.
                long levelCount;
                if (!long.TryParse(arrOra[4].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out levelCount))
                {
                    return null;
                }
                for (int i = 0; i < arrFinal.Length; i++)
                {
                    strTj += " (v_Report_Relation.UnitCode LIKE '" + SqlLiteral(arrFinal[i].Trim()) + "%'";
                    // Depth is counted in four-character levels once dots are removed. For
                    // selected unit 0001.0002 (8 digits, 2 levels), unit 0001.0002.0003.0004 (16
                    // digits, 4 levels) is 2 levels deeper. It is kept for a limit of 2 or more
                    // and dropped for 1.
                    strTj +=" and (LEN(REPLACE(v_Report_Relation.UnitCode,'.',''))/4 - LEN(REPLACE('"+SqlLiteral(arrFinal[i].Trim())+"','.',''))/4 )<=" + levelCount.ToString(CultureInfo.InvariantCulture) + ") OR";
                }
            }
            // Each term ends with OR, and dropping the last two characters removes the final one.
            // Splitting always yields at least one code, so strTj is never empty. An empty part 0
            // gives UnitCode = '' in mode 0 and LIKE '%' in the prefix modes.
            strTj = strTj.Substring(0, strTj.Length - 2);
            // After this step the statement always contains a WHERE. The later insertions before
            // WHERE and the AND-prefixed range filter depend on it.
            if (!isWhere)
            {
                strTj = " WHERE " + strTj;
            }
            else
            {
                strTj = " AND (" + strTj + ")";
            }
            // The unit filter goes before ORDER when present and is appended otherwise.
            if (!isOrder)
            {
                strMefi = strMefi.Insert(strMefi.Length, strTj);
            }
            else
            {
                strMefi = strMefi.Insert(strMefi.IndexOf("ORDER"), strTj);
            }
            //计算自定义项目条件
            if (strPro != "")
            {
                // 计算加入多行处理
                strByEx = @"SELECT b.fhrid,LTRIM(STR(p.Fyear)) + '" + HRResource.GetResource("年第", "009004026950") + @"' + LTRIM(STR(p.Fperiod)) + '"+ HRResource.GetResource("期第", "009004026951") + @"' + LTRIM(STR(p.FPutno)) + '"+ HRResource.GetResource("次", "009004026952") + @"' AS " + HRResource.GetResource("[会计期间]", "009004026949") + @",d.FName AS " + HRResource.GetResource("[工资部门]", "009004026954") + @"," + strPro.Replace("t_paNewData", "p");
                // The subquery selects, per employee (b.fhrid), a period label built from year,
                // period and run with localised words between them. It also selects the payroll
                // department name and the SUM of each chosen item, with t_paNewData renamed to its
                // alias p. Payroll rows reach employees through t_PA_Item with FItemClassID 3 and
                // t_PA_Personal.
                strByEx += @" FROM t_PANewData p INNER JOIN t_PA_Item a ON p.FEmpID = a.FItemID 
						INNER JOIN t_PA_Personal b ON a.FItemID = b.FItemID AND a.FItemClassID=3";
                //处理权限
                if (setLoadClass)
                {
                    // The payroll user is looked up again here; -1 means no rights join is added.
                    int userPayrollID = PAItem.GetPayUserID(userAccount);
                    bool isRight = userPayrollID == -1 ? false : PAItem.GetUserIsRight(userPayrollID);
                    if (isRight)
                    {
                        // With rights in force, a row passes in two cases. Either its payroll
                        // department is granted to the user or one of the user's groups (type 2,
                        // extended to sub-departments whose number equals or starts with the
                        // granted number plus a dot), or the employee item itself is granted (type
                        // 1).
                        strByEx += @" INNER JOIN (SELECT DISTINCT  FItemID,FType FROM(
                            SELECT ir.fuserid,ir.fitemid,ir.ftype FROM t_paitemright ir 
                                Where ir.ftype = 1
                            Union 
                            SELECT b.fuserid,a.fitemid,b.ftype FROM t_pa_item a ,( 
                                SELECT a.Fnumber,ir.fuserid,ir.fitemid,2 AS ftype
                                    FROM t_paitemright ir
                                    INNER JOIN t_pa_item a ON ir.FItemID=a.FitemID AND ir.Ftype=2) b
                                    WHERE a.fnumber=b.fnumber OR a.fnumber LIKE b.fnumber+'.%') ir
                                WHERE (ir.FUserID IN  (Select FGroupID From t_Group Where FGroupID <> 0
							AND FUserID=" + userPayrollID + ") OR ir.FUserID=" + userPayrollID + ")) r ON ((p.FItemDepID = r.FItemID AND r.ftype = 2) OR (b.FItemID = r.FItemID AND r.ftype = 1)) ";
                    }
                }
                DataTable currClsPeriodDt = new DataTable();
                // All FclsID values from GetPaCurClsPeriod are joined with commas, so rows 3 and 5
                // give IN (3,5). With no rows the list is 0.
                currClsPeriodDt = this.GetPaCurClsPeriod(userAccount);
                string currClsIDs = "";
                if(currClsPeriodDt.Rows.Count!=0)
                {
                    for(int i=0;i<currClsPeriodDt.Rows.Count;i++)
                    {
                        currClsIDs+= currClsPeriodDt.Rows[i]["FclsID"].ToString() + ",";
                    }
                    currClsIDs = currClsIDs.Substring(0,currClsIDs.Length -1);
                }
                else
                {
                    currClsIDs = "0";
                }
                strByEx += @" INNER JOIN t_PA_Item d ON p.FItemDepID = d.FItemID 
					LEFT OUTER JOIN t_PA_department dep ON dep.FItemID = d.FItemID 
					WHERE p.fclsid IN (" + currClsIDs + ") ";
                long periodFrom;
                long periodTo;
                // Parts 2 and 3 must be integers in the same encoding as the filter below, or null
                // is returned.
                if (!long.TryParse(arrOra[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out periodFrom)
                    || !long.TryParse(arrOra[3].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out periodTo))
                {
                    return null;
                }
                // Periods are compared as year*10000 + period*100 + run, so period 12, run 1 of
                // year Y becomes Y*10000 + 1201. Both bounds are inclusive, and the order holds
                // while period and run stay below 100.
                strByEx += " AND (p.Fyear*10000 + p.FPeriod*100 + p.FPutNo>=" + periodFrom.ToString(CultureInfo.InvariantCulture) + " AND p.Fyear*10000 + p.FPeriod*100 + p.FPutNo<=" + periodTo.ToString(CultureInfo.InvariantCulture) + ") ";

                string status = statMode.InnerText;
                string[] arrSta = status.Split('~');
                // Status is part 2 of the statistic-mode text split on ~, so that text needs at
                // least three parts. The branches below read only the values 0, 1 and 2.
                string strStatus = arrSta[2].Trim();
                //审核与否
                string recheckSetting = "0";
                string checkSetting = "0";
                // Both system profile values in category PA default to 0 when their row is
                // missing. Only the exact texts 0 and 1 match the branches below; any other
                // combination adds no approval filter.
                string checkSql = @"Select FValue from t_systemprofile Where FCategory='PA' and FKey='HRViewDataCheck' ";
                string recheckSql = @"Select FValue from t_systemprofile Where FCategory='PA' and FKey='HRViewDataRecheck' ";

                DataTable profileRows = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.DataEngineUtils.RunSelectCommand(checkSql);
                if (profileRows != null && profileRows.Rows.Count > 0)
                {
                    checkSetting = profileRows.Rows[0][0].ToString();
                }

                profileRows = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.DataEngineUtils.RunSelectCommand(recheckSql);
                if (profileRows != null && profileRows.Rows.Count > 0)
                {
                    recheckSetting = profileRows.Rows[0][0].ToString();
                }

                // With neither setting on, status 1 keeps FChecked = 1, status 2 keeps FChecked =
                // 0, and any other status adds nothing.
                if (checkSetting == "0" && recheckSetting == "0")
                {
                    if (strStatus == "1")
                    {
                        strByEx += " AND p.FChecked = 1 ";
                    }
                    else if (strStatus == "2")
                    {
                        strByEx += " AND p.FChecked = 0 ";
                    }
                }
                else if (checkSetting == "1" && recheckSetting == "0")
                {
                    // With only HRViewDataCheck on, statuses 1 and 0 keep rows with FChecked or
                    // FReChecked set, and status 2 makes the whole method return null.
                    if (strStatus == "1" || strStatus == "0")
                    {
                        strByEx += @" AND ( p.FChecked = 1 or p.FReChecked=1 ) ";
                    }
                    else if (strStatus == "2")
                    {
                        return null;
                    }
                }

                else if (checkSetting == "0" && recheckSetting == "1")
                {
                    // With HRViewDataRecheck on, with or without the check setting, statuses 1 and
                    // 0 keep only FReChecked = 1 rows, and status 2 again returns null.
                    if (strStatus == "1" || strStatus == "0")
                    {
                        strByEx += " AND  p.FReChecked=1  ";
                    }
                    else if (strStatus == "2")
                    {
                        return null;
                    }
                }
                else if (checkSetting == "1" && recheckSetting == "1")
                {
                    if (strStatus == "1" || strStatus == "0")
                    {
                        strByEx += " AND  p.FReChecked=1  ";
                    }
                    else if (strStatus == "2")
                    {
                        return null;
                    }
                }
                // Grouping covers the year, period and run used in the label plus the encoded
                // period. Each employee therefore gets one summed row per department and period,
                // and the report can hold several rows per employee.
                strByEx += " GROUP BY b.fhrid,d.FName,p.Fyear*10000 + p.FPeriod*100 + p.FPutNo,p.Fyear,p.Fperiod,p.FPutno";
                //加入Inner Join子句
                string strinner = "INNER JOIN (" + strByEx + ") PA ON v_Report_Relation.EM_ID = PA.fhrid";
                // strSelect, made of PA.[period], PA.[department] and one PA column per item, goes
                // at the end of the main select list, just before the first FROM.
                strMefi = strMefi.Insert(strMefi.IndexOf("FROM"), "," + strSelect + " ");
                // The PA subquery is joined on EM_ID just before the first WHERE, which always
                // exists by now. As an inner join, it keeps only employees with payroll rows in
                // range.
                strMefi = strMefi.Insert(strMefi.IndexOf("WHERE"), " " + strinner + " ");
                //处理排序
                string strInnerOrder = "";
                if (!isOrder)
                {
                    // Rows are ordered by employee and then period label. When the SQL already had
                    // an ORDER BY, the period key is appended after its last key, which requires
                    // ORDER BY to end the statement.
                    strInnerOrder = " ORDER BY v_Report_StatInfo.EmployeeName ASC," + @"PA." + HRResource.GetResource("[会计期间]", "009004026949") + @" ASC";
                }
                else
                {
                    strInnerOrder = "," + @"PA." + HRResource.GetResource("[会计期间]", "009004026949") + @" ASC";
                }

                strMefi = strMefi.Insert(strMefi.Length, strInnerOrder);
            }
            else
            {
                if (setLoadClass)
                {
                    // Without payroll columns but with the rights setting, employees are still
                    // limited to those with payroll data. When PAItem reports rights, they are
                    // further limited to granted departments or employees. Unlike the summed
                    // branch, type 2 grants here do not extend to sub-departments.
                    strByEx = @"SELECT b.fhrid 
						FROM t_PANewData p INNER JOIN t_PA_Item a ON p.FEmpID = a.FItemID 
						INNER JOIN t_PA_Personal b ON a.FItemID = b.FItemID AND a.FItemClassID=3 ";
                    //处理权限
                    int userPayrollID = PAItem.GetPayUserID(userAccount);
                    bool isRight = userPayrollID == -1 ? false : PAItem.GetUserIsRight(userPayrollID);
                    if (isRight)
                    {
                        strByEx += " INNER JOIN (SELECT Distinct ir.fitemid,ir.ftype " +
                                @"FROM t_paitemright ir WHERE (ir.ftype = 2 OR ir.ftype = 1) 
				AND (ir.FUserID IN  (Select FGroupID FROM t_Group WHERE FGroupID <> 0 
				AND FUserID=" + userPayrollID + ") OR ir.FUserID=" + userPayrollID + ")) r ON ((p.FItemDepID = r.FItemID AND r.ftype = 2) OR (b.FItemID = r.FItemID AND r.ftype = 1)) ";
                    }
                    //处理完毕
                    //加入Inner Join子句
                    string strinner = "INNER JOIN (" + strByEx + ") PA ON v_Report_Relation.EM_ID = PA.fhrid";

                    // The subquery can return one row per payroll record, so an employee may match
                    // many times; DISTINCT below collapses those duplicates.
                    strMefi = strMefi.Insert(strMefi.IndexOf("WHERE"), " " + strinner + " ");
                }
                // DISTINCT is added after SELECT in this branch whether or not the rights join was
                // used.
                strMefi = strMefi.Insert(strMefi.IndexOf("SELECT") + 7, "DISTINCT ");
            }
            string bondTj = "";
            // rangs holds unit code prefixes, each turned into UnitCode LIKE 'prefix%' and joined
            // with OR. For example, 01 and 02 give AND ( (… LIKE '01%') OR (… LIKE '02%') ).
            for (int i = 0; i < rangs.Length; i++)
            {
                if (i == 0)
                {
                    bondTj = " AND (";
                }
                else
                {
                    bondTj += " OR ";
                }
                bondTj += " ( v_Report_Relation.UnitCode Like '" + SqlLiteral(rangs[i]) + "%') ";
            }
            if (bondTj != "")
            {
                bondTj += ") ";
            }
            else
            {
                // An empty array yields AND (1=2), so a caller with no permitted ranges gets an
                // empty table rather than every row.
                bondTj = " AND (1=2) ";
            }

            // The range filter starts with AND and relies on the WHERE added earlier. It goes
            // before ORDER BY or at the end.
            int orderByIndex = strMefi.IndexOf("ORDER BY");
            strMefi = strMefi.Insert(orderByIndex == -1 ? strMefi.Length : orderByIndex," " + bondTj + " ");

            DataTable result = null;
            try
            {
                // Any failure of the final query becomes null, the same value returned for
                // rejected options above, so callers cannot tell the two apart.
                result = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.DataEngineUtils.RunSelectCommand(strMefi);
            }
            catch
            {
                result = null;
            }
            return result;
        }
        #endregion
        #endregion
    }
}
