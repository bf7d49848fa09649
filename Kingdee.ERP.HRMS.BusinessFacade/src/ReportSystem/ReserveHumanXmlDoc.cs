/*
 * Builds the XML configuration of the reserve-talent report: a ReportList root holding one Report,
 * whose Condition, Sort and Project sections list the fields a user may filter on, group and sort
 * by, or output. GetReserveHumanXmlDoc drives the build and calls one builder per section. Each
 * builder queries the report's registered fields for its own status value, narrows them by table
 * type using two session keys, writes fixed localized variables from a string method, then appends
 * one Variable per returned row. Every step reads the current culture and the HttpContext session,
 * so it must run inside a web request that has session state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem 
{
	/// <summary>
	/// 返回后备人才报表内容
	/// </summary>
    public class ReserveHumanXmlDoc
	{
		/// <summary>
		/// 返回后备人才报表配置XmlDocument
		/// </summary>
		/// <param name="reportName">报表名称</param>
		/// <param name="reportDesc">报表描述</param>
		/// <param name="highLevelUrl">高级设置url</param>
		/// <param name="statisticModeUrl">统计方式url</param>
        public XmlDocument GetReserveHumanXmlDoc(string reportName, string reportDesc, string highLevelUrl, string statisticModeUrl)
		{
			// Builds a single-report document: the root ReportList holds one Report element whose
			// children are Name, Comment, Condition, Sort, Project, HighLevel, StatisticMode and
			// From, in that order. The culture name is stored on the Report as currentInfo and is
			// passed down as the language that picks the localised strings.
			XmlDocument xDoc = new XmlDocument();
			// LoadXml gives the document its ReportList root, so DocumentElement exists when the
			// finished Report is attached at the end. Every element below is created through xDoc,
			// so it can be appended to this document directly. A node made by a different
			// XmlDocument would need ImportNode first.
			xDoc.LoadXml("<ReportList></ReportList>");

			//每个报表加一个节点
			XmlElement xe = xDoc.CreateElement("Report");
			// Every localised switch below lower-cases this name and matches only "en" and
			// "zh-cht". Any other culture, including Simplified Chinese, falls through to the
			// Simplified Chinese text.
			string language = HRResource.GetCultureInfo().Name;
			// The attribute keeps the culture name exactly as it is returned, casing included. The
			// section builders receive the same string and lower-case it themselves before they
			// match it.
			xe.SetAttribute("currentInfo", language);
			
			//报表名称
			XmlElement node = xDoc.CreateElement("Name");
			// When the document is written, CreateTextNode escapes characters such as < and &, so
			// any report name can be stored here. The fragments set later through InnerXml do not
			// get this escaping. The same reportName is the key each section query matches against
			// PUB_ReportFieldMembers.ReportName.
			node.AppendChild(xDoc.CreateTextNode(reportName));
			// The append order fixes the order of the Report's children. Moving any block in this
			// method changes the shape of the output document.
			xe.AppendChild(node);
			
			//报表描述
			node = xDoc.CreateElement("Comment");
			// The description is stored only as plain text and plays no part in the queries. Only
			// the report name reaches the database.
			node.AppendChild(xDoc.CreateTextNode(reportDesc));
			xe.AppendChild(node);

			//条件变量
			xe.AppendChild(MakeConditionElement(xDoc, reportName, language));
			
			//分组、排序变量
			xe.AppendChild(MakeSortElement(xDoc, reportName, language));
			
			//输出项变量
			xe.AppendChild(MakeProjectElement(xDoc, reportName, language));

			//高级的设置节点
			node = xDoc.CreateElement("HighLevel");
			// HighLevel and StatisticMode have the same shape: a single Url child that holds the
			// caller's address as text. Neither URL is checked or resolved here.
			XmlElement xeURL = xDoc.CreateElement("Url");
			xeURL.AppendChild(xDoc.CreateTextNode(highLevelUrl));
			node.AppendChild(xeURL);
			xe.AppendChild(node);

			//统计方式
			node = xDoc.CreateElement("StatisticMode");
			// StatisticMode gets a new Url element instead of reusing xeURL, because an XmlElement
			// can have only one parent. Appending xeURL again would move it out of HighLevel and
			// leave HighLevel empty.
			XmlElement urlNode = xDoc.CreateElement("Url");
			urlNode.AppendChild(xDoc.CreateTextNode(statisticModeUrl));
			node.AppendChild(urlNode);
			xe.AppendChild(node);

			//要查询的表
			node = xDoc.CreateElement("From");
			// From holds exactly one FromTable child whose text is fixed. It does not change with
			// the report name, the language or the session.
			XmlElement nodeFromTable = xDoc.CreateElement("FromTable");
			// The report always queries v_Report_Relation. The fixed variables elsewhere also name
			// v_Report_StatInfo and v_HR_ReserveHuman as their table.
			nodeFromTable.AppendChild(xDoc.CreateTextNode("v_Report_Relation"));
			node.AppendChild(nodeFromTable);
			xe.AppendChild(node);

			//增加到文档中
			xDoc.DocumentElement.AppendChild(xe);
			// The returned document holds one ReportList root with one Report child. Nothing is
			// cached, so every call rebuilds the whole document and reruns every query.
			return xDoc;
		}

		/// <summary>
		/// 条件变量
		/// </summary>
		public XmlElement MakeConditionElement(XmlDocument doc, string reportName, string language) 
		{
			// The same three-way table filter is built in MakeConditionElement, MakeSortElement
			// and MakeProjectElement. If it changes, change all three so the sections offer the
			// same tables. Table type 1 is always included. The session then decides which type-2
			// tables are added.
			string strSelectMultiTable = "";
			// First branch: a non-blank SelectedMultiTable adds exactly that one type-2 table,
			// matched by id.
			if(HttpContext.Current.Session["SelectedMultiTable"] != null && 
				HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
			{
				// Doubling any single quote keeps the session value inside the quoted SQL literal
				// it is concatenated into.
				string selectedMultiTableId = HttpContext.Current.Session["SelectedMultiTable"].ToString().Replace("'", "''");			
				// Example: a stored id of ab'c becomes ab''c, the filter reads C.id = 'ab''c', and
				// SQL treats the single quote as part of the value. Type-1 tables stay in the
				// result alongside the one chosen table.
				strSelectMultiTable = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '"+selectedMultiTableId+"')) ";
			}
			else if(HttpContext.Current.Session["SetMultiTableSingletonValue"] != null &&
				bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
			{
				// This branch is reached only when SelectedMultiTable is missing or blank.
				// bool.Parse accepts True or False in any letter case and throws FormatException
				// on any other text, so a non-boolean value stored under this key stops the whole
				// report build. The EXISTS subquery is tied to the outer row by H.ID = C.id, and
				// it adds every type-2 table filed under the one fixed category.
				strSelectMultiTable = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
																				FROM HRMS_Tables H
																				Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																				Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																				And H.Tabletype = 2 and  H.ID = C.id )) ";
			}
			else
			{
				// Fallback: only type-1 tables are offered.
				strSelectMultiTable = " And C.TableType = 1 ";
			}

			// DISTINCT collapses the duplicate rows that appear when a table belongs to several
			// categories through the B join. Rows come out in table FSequence order, and that
			// order becomes the order of the generated Variable nodes. The left joins bring in the
			// reference table, the reference field and the display field, which stay NULL for
			// fields that have no reference.
			string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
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
									Where
									 A.ID NOT IN (
									'4BB13316-C86E-43F9-B8F4-EE3F2DB67442', --职位编码
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
									)
                                    AND A.ID <> 'BA67FADA-E67A-46AF-9E02-CB5D0CD13281'
                                    AND A.ID <> 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
									AND C.ID <> 'AD248BA8-2428-435C-A966-DDA67B3CEF11' --后备人才信息表
									And D.ReportName = ?
                                    And A.DataType <> 'ntext'
									And D.status = ? " + strSelectMultiTable + "Order by C.FSequence";
			

			// Unlike the sort and output queries, this condition query also leaves out two more
			// field IDs, so those fields can be output and sorted on but are never offered as
			// conditions. The strSelectMultiTable fragment is placed between the status test and
			// Order by. Each of its three forms must therefore begin with And and end with a
			// space, because Order by is joined on directly after it.
			DataTable dt;
			// The parameters are positional "?" markers. The report name must be passed before the
			// status, matching the order the markers appear in the SQL. The report name is sized
			// to 50 characters.
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
				DbUtils.MakeInt32InParam("status", 2));

			// Child order inside Condition: first a Variable with every attribute empty, then the
			// fixed variables, then the option and tree definitions, then one Variable per
			// database row. Each database field may also add its own option elements just before
			// its Variable.
			XmlElement nodeCondition = doc.CreateElement("Condition");
			// Assigning InnerXml replaces every child of nodeCondition. The fixed fragments are
			// therefore joined first and set once, before any per-row node is appended. Setting
			// InnerXml after the loop would throw away every database Variable and option.
			System.Text.StringBuilder conditionXml = new System.Text.StringBuilder();
			// This placeholder Variable has every attribute empty. It always comes first, ahead of
			// any real field.
			conditionXml.Append("<Variable table=\"\" field=\"\" fieldName=\"\" valueType=\"\" displayType=\"\" valueRef=\"\"></Variable>");
			conditionXml.Append(this.GetVariableString(language));
			// The fixed variables and the definitions they name are chosen by the same language
			// argument, so a fixed Variable and its Select_* or *Tree target always come from the
			// same language set.
			conditionXml.Append(this.GetConditionString(language));
			// Setting InnerXml parses the concatenated strings as a fragment, so each fixed string
			// must be well-formed XML on its own.
			nodeCondition.InnerXml = conditionXml.ToString();

			// When no rows come back, Condition still holds the placeholder and every fixed
			// variable and definition. A single row can add many option elements as well as its
			// Variable, so Condition can grow much larger than the row count.
			foreach(DataRow dr in dt.Rows) 
			{
				// MakeConditionVariable appends to nodeCondition itself, unlike the sort and
				// project builders, which return a node for the caller to append.
				MakeConditionVariable(doc, dr, nodeCondition, language);
			}
			// The element is created in doc but is not attached here. GetReserveHumanXmlDoc
			// appends it to the Report after the Name and Comment elements.
			return nodeCondition;
		}
		
		
		/// <summary>
		/// 分组排序
		/// </summary>
		public XmlElement MakeSortElement(XmlDocument doc, string reportName, string language) 
		{
			// The same table filter as in MakeConditionElement. Keep the three copies in step.
			string strSelectMultiTable = "";
			// The three branches are tested in order and the first match wins: first a non-blank
			// selected table, then the singleton flag, then the fallback that keeps only type-1
			// tables.
			if(HttpContext.Current.Session["SelectedMultiTable"] != null && 
				HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
			{
				string selectedMultiTableId = HttpContext.Current.Session["SelectedMultiTable"].ToString().Replace("'", "''");			
				// Only the id text has its quotes doubled. The type-2 test is still applied, so an
				// id that names a type-1 table adds nothing beyond the type-1 set that is already
				// included.
				strSelectMultiTable = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '"+selectedMultiTableId+"')) ";
			}
			else if(HttpContext.Current.Session["SetMultiTableSingletonValue"] != null &&
				bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
			{
				strSelectMultiTable = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
																				FROM HRMS_Tables H
																				Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																				Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																					And H.Tabletype = 2 and  H.ID = C.id ))  ";
			}
			else
			{
				strSelectMultiTable = " And C.TableType = 1 ";
			}

			// This query has no reference-table joins because sort variables carry only the table,
			// the field and a name.
			string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
									A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
                                   AND A.ID NOT IN (
									'4BB13316-C86E-43F9-B8F4-EE3F2DB67442', --职位编码
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
									)
									AND C.ID <> 'AD248BA8-2428-435C-A966-DDA67B3CEF11' --后备人才信息表
                                    And A.DataType <> 'ntext'
									And D.status = ? " + strSelectMultiTable + "Order by C.FSequence";

			// The sort section uses status 4, while the condition section uses 2 and the output
			// section uses 1. One report name can therefore expose a different set of fields in
			// each section.
			DataTable dt;
			// The two parameters bind by position to the two ? markers, the report name first and
			// the status second. If they were swapped, the report name would be compared with the
			// status column.
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
				DbUtils.MakeInt32InParam("status", 4));

			// Unlike Condition, Sort receives no option or tree definitions, because sort
			// variables carry no valueRef for a picker to resolve.
			XmlElement nodeSort = doc.CreateElement("Sort");
			// The fixed sort variables come first, followed by the database fields in FSequence
			// order.
			nodeSort.InnerXml = this.GetSortString(language);
			foreach(DataRow dr in dt.Rows) 
			{
				// MakeSortVariable returns a node created in doc but not yet attached. It is
				// attached here, so database sort fields follow FSequence order.
				nodeSort.AppendChild(MakeSortVariable(doc, dr, language));
			}
			return nodeSort;
		}

		/// <summary>
		/// 输出项变量
		/// </summary>
		public XmlElement MakeProjectElement(XmlDocument doc, string reportName, string language) 
		{
			string strSelectMultiTable = "";
			// The session is read again for each builder, and once more for each output row in
			// MakeProjectVariable. Every read goes to the current request's session, so all three
			// sections see the same values only if nothing changes them between calls.
			if(HttpContext.Current.Session["SelectedMultiTable"] != null && 
				HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
			{
				string selectedMultiTableId = HttpContext.Current.Session["SelectedMultiTable"].ToString().Replace("'", "''");			
				strSelectMultiTable = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '"+selectedMultiTableId+"')) ";
			}
			else if(HttpContext.Current.Session["SetMultiTableSingletonValue"] != null &&
				bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
			{
				strSelectMultiTable = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
																				FROM HRMS_Tables H
																				Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																				Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																				And H.Tabletype = 2 and  H.ID = C.id )) ";
			}
			else
			{
				strSelectMultiTable = " And C.TableType = 1 ";
			}

			// This picks the per-language column that can override the reference display field. If
			// that column is NULL or empty for a field, the query falls back to the system name of
			// the field referenced by RefShowFieldID. For example, under "en", a blank
			// FRefShowFieldName_EN yields G.sys_field_name_.
			string displayField = string.Empty;
			// The lower-cased culture name picks the column. For example, zh-CHT becomes zh-cht
			// and selects FRefShowFieldName_CHT, while zh-CN falls to the default
			// FRefShowFieldName.
			switch(language.ToLower())
			{
				// Only the exact lower-cased names en and zh-cht are special cases. Culture names
				// such as en-US or en-GB lower-case to en-us and en-gb, so they take the default
				// branch here and in every other language switch in this class.
				case "en":
					displayField = "FRefShowFieldName_EN";
					break;
				case "zh-cht":
					displayField = "FRefShowFieldName_CHT";
					break;
				default:
					displayField = "FRefShowFieldName";
					break;
			}

            // displayField is one of three fixed column names chosen above and never comes from
            // input. F.TableType is read here only, and it feeds the refTableType attribute of
            // each output Variable.
            string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,F.TableType As RefTableType,						
										E.sys_field_name_ AS RefFieldSysName, 
										CASE WHEN A." + displayField + @" IS NULL OR A." + displayField + @" = '' THEN G.sys_field_name_ ELSE A." + displayField + @" END AS RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where  D.ReportName = ?
                                   AND  A.ID NOT IN (
									'4BB13316-C86E-43F9-B8F4-EE3F2DB67442', --职位编码
									'5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
									)
									AND C.ID <> 'AD248BA8-2428-435C-A966-DDA67B3CEF11' --后备人才信息表
                                    And A.DataType <> 'ntext'
									And D.status = ? " + strSelectMultiTable + "Order by C.FSequence";
			
			// Status 1 selects the output membership rows for this report name. Otherwise the
			// query is bound exactly like the condition and sort queries.
			DataTable dt;
			// The parameters bind by position in the same order as the other two queries. Only the
			// status value differs between the three.
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
				DbUtils.MakeInt32InParam("status", 1));

			// InnerXml is set before any row is inserted or appended, because assigning it
			// afterwards would wipe out the database variables.
			XmlElement nodeProject = doc.CreateElement("Project");
			nodeProject.InnerXml = this.GetProjectString(language);
			// The row with this ID, if the query returns it, is placed ahead of everything else,
			// including the fixed output variables. It is then removed from the table so the loop
			// below does not add it a second time. Removing it before the foreach begins keeps the
			// loop from modifying the collection while it is being enumerated.
			DataRow[] adrs = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");
			// DataTable.Select returns an empty array, not null, when nothing matches, so the
			// length test is the only check needed before adrs[0] is read.
			if(adrs.Length>0)
			{
				// InsertBefore with FirstChild puts the node at position 0. Because
				// GetProjectString always returns several variables, FirstChild is not null here.
				nodeProject.InsertBefore(MakeProjectVariable(doc, adrs[0], language),
					nodeProject.FirstChild);
				// Rows.Remove takes the row out of the collection entirely instead of marking it
				// deleted, so the foreach below never reaches it.
				dt.Rows.Remove(adrs[0]);
			}
			// The remaining rows keep FSequence order and are placed after the fixed output
			// variables and the one row moved to the front.
			foreach(DataRow dr in dt.Rows) 
			{
				nodeProject.AppendChild(MakeProjectVariable(doc, dr, language));
			}
			// The element is returned unattached. The caller appends it after Sort, which makes
			// Project the last of the three variable sections in Report.
			return nodeProject;
		}

		/// <summary>
		/// 为XmlDocument添加"条件变量"节点
		/// </summary>
		private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language) 
		{
			// Builds one condition Variable from a field row. valueType comes from the SQL type
			// name in DataType. displayType and valueRef say how the value is entered: "dialog"
			// opens the tree element named by valueRef, "select" lists the option elements named
			// by valueRef, and empty means free input. Option elements made for reference and
			// drop-down fields are appended to parentElem before this Variable.
			XmlElement node = doc.CreateElement("Variable");
			// table and field are read from the query aliases TableSysName and FieldSysName.
			// Together they identify the column that a condition built from this Variable will
			// filter on.
			node.SetAttribute("table", dr == null? string.Empty :dr["TableSysName"].ToString());
			node.SetAttribute("field", dr == null? string.Empty :dr["FieldSysName"].ToString());

			// fieldName follows the same language rule as the rest of the file: "en" reads
			// Name_En, "zh-cht" reads Name_CHT, and anything else reads Name.
			string fieldName;
			switch(language.ToLower())
			{
				case "en":
					fieldName = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					fieldName = dr["Name_CHT"].ToString();
					break;
				default:
					fieldName = dr["Name"].ToString();
					break;
			}

			node.SetAttribute("fieldName", dr == null? string.Empty :fieldName);

			if(dr == null)
			{
				node.SetAttribute("valueType", string.Empty);
			}
			else 
			{
				// The parse ignores case here, so "nvarchar" and "NVarChar" both parse. A
				// DataType value that is not a SqlDbType name is read as Variant and takes the
				// default type. The queries already drop ntext fields, so the NText case is not
				// reached through them.
				SqlDbType type;
				// Examples: nvarchar parses to NVarChar and becomes string, smalldatetime becomes
				// datetime, and money becomes numeric. float and date parse to SqlDbType members
				// that have no case below, so they fall to the default and become string. numeric
				// is not a member name, so its parse fails, it becomes Variant, and it also ends
				// as string.
				if (!System.Enum.TryParse(dr["DataType"].ToString(), true, out type)) type = SqlDbType.Variant;
				switch(type)
				{
					// Both date types map to the single datetime value type, so the date precision
					// is not passed on.
					case SqlDbType.SmallDateTime:
					case SqlDbType.DateTime:
						node.SetAttribute("valueType", "datetime");
						break;
					// Money and Decimal share the numeric value type. SmallMoney and Real are not
					// listed, so they fall to the default and become string.
					case SqlDbType.Money:
					case SqlDbType.Decimal:
						node.SetAttribute("valueType", "numeric");
						break;
					case SqlDbType.VarChar:
					case SqlDbType.NVarChar:
					case SqlDbType.NChar:
					case SqlDbType.Char:
						// These two character fields are reported as Guid instead of string, so
						// they are compared as identifiers. The ID is upper-cased first, which
						// makes the match insensitive to case.
						if(dr["ID"].ToString().ToUpper()== "7E66B2E5-9E7D-46BD-A843-4DE70344F31F"
							|| dr["ID"].ToString().ToUpper()== "FBE8457C-D399-4F10-BB95-524DECC60685")
						{
							node.SetAttribute("valueType", "Guid");
						}
						else
						{ 
							node.SetAttribute("valueType", "string");
						}
						break;
					// All four integer widths map to the single int value type, so the column
					// width is not passed on.
					case SqlDbType.TinyInt:				
					case SqlDbType.SmallInt:
					case SqlDbType.Int:
					case SqlDbType.BigInt:
						node.SetAttribute("valueType", "int");
						break;
					// A uniqueidentifier column is reported with the same Guid value type as the
					// two character fields handled above.
					case SqlDbType.UniqueIdentifier:
						node.SetAttribute("valueType", "Guid");
						break;
					case SqlDbType.NText:
						node.SetAttribute("valueType", "text");
						break;
					// bit gets its own value type. The picker for a bit field is chosen further
					// down from the DataType text, not from this value.
					case SqlDbType.Bit:
						node.SetAttribute("valueType", "bit");
						break;
					// Every other type, including Variant after a failed parse, is treated as
					// string, so an unrecognised DataType never stops the build.
					default:
						node.SetAttribute("valueType", "string");
						break;
				}
			}
			// Fields with a fixed picker are matched here by upper-cased ID. Every valueRef in
			// these cases must name an element defined in GetConditionString, or the picker has
			// nothing to open.
			switch(dr["ID"].ToString().ToUpper())
			{
				// These ID cases are tested before the default branch. A listed field therefore
				// always gets its fixed picker, even if it also has a reference field, and no
				// IsExistFieldInCode query or option loading runs for it.
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "UnitLevelTree");
					break;
				// XML element names are case-sensitive, so a valueRef must match its definition's
				// name exactly, for example UnitTree and not unittree.
				case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "UnitTree");
					break;
				case "C360A2DF-CC20-4A33-8710-C5F798A99694" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "PositionTree");
					break;
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0" :
					// Three of these cases use select with option lists built into
					// GetConditionString: Select_SendDown, Select_Health and Select_MarridStatus.
					// All the other listed IDs open a dialog tree.
					node.SetAttribute("displayType", "select");
					node.SetAttribute("valueRef", "Select_SendDown");
					break;
				// NationTree is one of the definitions served by a page under Trees/, not by the
				// shared Public/F7Select.aspx page that the unit, position and job trees use.
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "NationTree");
					break;
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963" :
					node.SetAttribute("displayType", "select");
					node.SetAttribute("valueRef", "Select_Health");
					break;
				case "7598AFFF-373F-419F-91F0-59066549AE7E" :
					node.SetAttribute("displayType", "select");
					node.SetAttribute("valueRef", "Select_MarridStatus");
					break;
				case "46AADBBE-A802-481F-8CBA-9230D4C64F16" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "WorkTypeTree");
					break;
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "JobTree");
					break;
				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "BloodTypeTree");
					break;
				case "E840944C-3EAB-4425-B767-205C2A4224AB" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "RetireTypeTree");
					break;
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "DimissionTypeTree");
					break;
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "FireTypeTree");
					break;
				// ContractCategoryTree and CostCenterTree are the last fixed pickers. In
				// GetConditionString, CostCenterTree opens F7Select with SelectType=pubcode and
				// its own InParam, the same kind of call that PositionTypeTree makes.
				case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "ContractCategoryTree");
					break;
				case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205" :
					node.SetAttribute("displayType", "dialog");
					node.SetAttribute("valueRef", "CostCenterTree");
					break;
                default:

                    // No referenced field. The input style then decides: IsDefaultSingletonValue
                    // and bit fields get the shared Yes/No list, drop-down fields get their own
                    // option list, and everything else is free input.
                    if (dr["RefFieldSysName"] == System.DBNull.Value)
                    {
                        // The field name is compared trimmed and in lower case, so any casing of
                        // IsDefaultSingletonValue matches.
                        if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                        {
                            // The name test runs before the input type is read. An
                            // IsDefaultSingletonValue field therefore uses the shared 0/1 list
                            // even if it is set up as a drop-down with its own options.
                            node.SetAttribute("displayType", "select");
                            node.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                        }
                        else
                        {                       
                            // The column is read as inputtype while the query names it InputType.
                            // This works because DataRow lookup by name matches without regard to
                            // case when only one column fits. A DBNull input type reads as an
                            // empty string and is not treated as a drop-down.
                            if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                            {                           
                                // A bit drop-down reuses Select_IsDefaultSingletonValue, whose
                                // values are 0 and 1, instead of loading per-field options.
                                if(dr["DataType"].ToString().ToLower().Trim() == "bit")
                                {
                                    node.SetAttribute("displayType", "select");
                                    node.SetAttribute("valueRef", "Select_IsDefaultSingletonValue"); 
                                }
                                else
                                {
                                    node.SetAttribute("displayType", "select");
                                    // The valueRef is the table system name joined directly to the
                                    // field system name, with no separator. For table "T" and
                                    // field "F" it is "TF". MakeInputOptionSelectNode names its
                                    // option elements with the same string, so the two must be
                                    // built identically.
                                    node.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                                    // The options are appended to parentElem now, and the Variable
                                    // itself is appended only at the end of this method. A
                                    // drop-down's option elements therefore always sit just before
                                    // their Variable in Condition.
                                    MakeInputOptionSelectNode(doc, dr, parentElem);
                                }                            
                            }
                            else if(dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                // A bit field that is not a drop-down also gets the 0/1 list, so
                                // every bit field without a reference becomes a select, whatever
                                // its input type.
                                node.SetAttribute("displayType", "select");
                                node.SetAttribute("valueRef", "Select_IsDefaultSingletonValue"); 
                            }
                            else
                            {
                                // An empty displayType and valueRef mean free input, and no option
                                // elements are added for the field.
                                node.SetAttribute("displayType", string.Empty);
                                node.SetAttribute("valueRef", string.Empty);
                            }
                        }
                    }
                    else
                    {
                        // A referenced field becomes a drop-down only when its reference table
                        // belongs to one of the code-table categories. Otherwise it falls back to
                        // free input, and no options are loaded.
                        if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            node.SetAttribute("displayType", "select");
                            // The valueRef is built the same way as for drop-down fields, so the
                            // Variable alone does not show which kind it is. The two kinds differ
                            // only in where their options come from: reference-table data through
                            // MakeSelectNode, or configured options through
                            // MakeInputOptionSelectNode.
                            node.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // This runs one reference-data query per qualifying field. Options for
                            // large reference tables are written out in full.
                            MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // A reference to a table outside those categories is left as free
                            // input, even though the field holds a referenced value.
                            node.SetAttribute("displayType", string.Empty);
                            node.SetAttribute("valueRef", string.Empty);
                        }
                    }

                    break;
			}
			// Appending here, at the end, is what places any option elements added above ahead of
			// this Variable.
			parentElem.AppendChild(node);
		}


        /// <summary>
        /// Returns true when the named table is a member of at least one of the three listed
        /// categories. An unknown name returns false. The name is sized to 50 characters.
        /// </summary>
        private bool IsExistFieldInCode(string tableSysName)
        {			
            // This method runs once for every condition field that has a reference field and is
            // not one of the fixed-picker IDs, so the number of extra queries grows with the
            // number of such fields.
            DataTable dt;
            // Only the three listed category IDs count. A reference table outside them never
            // becomes a select in the condition list.
            string sql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
															'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
															'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
															'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
			// The table name is passed as a parameter, not concatenated, so quote characters in it
			// need no doubling. Only the row count is used; the selected B.Name values are never
			// read.
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
			
			// A table that belongs to more than one of the categories returns several rows, and
			// that still counts as true.
			return dt.Rows.Count > 0;
        }


		/// <summary>
		/// 创建一个Select节点和它的Option子节点
		/// </summary>
		/// <param name="dr">参照表数据行</param>
		private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem) 
		{
			// This must produce the same valueRef string as line 471, so the Variable and its
			// options stay linked.
			string valueRef = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			// refTableSysName starts as the plain reference table name from the query row. A
			// business type suffix may be added to it below.
			string refTableSysName = dr["RefTableSysName"].ToString();
			// When the field has a business type, it is appended after a "!" separator, for
			// example "RefTab!<business type id>". GetRefFieldDataTable receives that combined
			// string as the table argument.
			if(dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
			{
				// Example: reference table RefTab with business type X gives RefTab!X. A DBNull
				// business type reads as an empty string through ToString, so no suffix is added.
				refTableSysName += "!" +  dr["FBusinessTypeID"].ToString();
			}
			// The returned table is expected to expose ID and Name columns. Those become each
			// option's value and text.
			DataTable refDt = TableDB.GetRefFieldDataTable(refTableSysName, 
				dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());

			// Rows are written in the order GetRefFieldDataTable returns them. Nothing here sorts
			// them or removes duplicates.
			for(int i=0; i< refDt.Rows.Count; i++) 
			{
				// Each option is an element named after valueRef, not a generic Option element. An
				// empty reference table adds no options, and the select is left with nothing to
				// list.
				XmlElement node = doc.CreateElement(valueRef);
				node.SetAttribute("value", refDt.Rows[i]["ID"].ToString());
				// A DBNull ID or Name produces an empty attribute, because DBNull.ToString returns
				// an empty string.
				node.SetAttribute("text", refDt.Rows[i]["Name"].ToString());
				// Options go directly into the Condition element as siblings of the Variables,
				// with no wrapper element, so the element name alone links them to their Variable.
				parentElem.AppendChild(node);
			}
		}

        /// <summary>
        /// Options for drop-down fields come from the field's configured option list, keyed by the
        /// field ID. The Guid constructor throws if the ID text is not a valid GUID. Each option
        /// reads its value from FieldValue and its text from Text_.
        /// </summary>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // A new TableFactory is created on each call, which means one for each drop-down field
            // in the condition list.
            BusinessFacade.BaseSystem.TableFactory factory = new BusinessFacade.BaseSystem.TableFactory();
            // The valueRef is built with the same concatenation as in MakeConditionVariable, so
            // these option elements carry exactly the name the Variable's valueRef points to.
            string valueRef = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // The ID column is read as id, which relies on DataRow's lookup by name ignoring case.
            // The ID text is parsed into a Guid before it is used as the key for the option list.
            DataTable dt = factory.GetOptions(new Guid(dr["id"].ToString()));
            // An empty option list adds nothing, so the select has no choices, the same result as
            // an empty reference table in MakeSelectNode.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The element name is the concatenated valueRef, so the table and field system
                // names together must form a valid XML name. CreateElement throws XmlException
                // when they do not.
                XmlElement node = doc.CreateElement(valueRef);
                node.SetAttribute("value", dt.Rows[i]["FieldValue"].ToString());
                node.SetAttribute("text", dt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(node);
            }
        }

		/// <summary>
		/// 为XmlDocument添加"分组变量"节点
		/// </summary>
		private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr, string language) 
		{
			// Database sort fields always start ascending, with statistics off and hidden. Only
			// some of the fixed entries in GetSortString start with statistics on.
			XmlElement nodeProject = doc.CreateElement("Variable");
			// Sort variables carry only the table, field, display name and three fixed flags. No
			// reference information is needed to group or order by a column.
			nodeProject.SetAttribute("table", dr == null? string.Empty :dr["TableSysName"].ToString());
			nodeProject.SetAttribute("field", dr == null? string.Empty :dr["FieldSysName"].ToString());
			
			string fieldName;
			switch(language.ToLower())
			{
				case "en":
					fieldName = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					fieldName = dr["Name_CHT"].ToString();
					break;
				default:
					fieldName = dr["Name"].ToString();
					break;
			}

			nodeProject.SetAttribute("fieldName", dr == null? string.Empty :fieldName);
			// The flags are written as the strings ASC and false, the same spelling the fixed
			// entries in GetSortString use.
			nodeProject.SetAttribute("sort", "ASC");
			nodeProject.SetAttribute("displayStatistic", "false");
			nodeProject.SetAttribute("statistic", "false");
			// The node is returned unattached, and MakeSortElement appends it to Sort.
			return nodeProject;
		}

		/// <summary>
		/// 为XmlDocument添加"输出项变量"节点
		/// </summary>
		private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language) 
		{
			// Builds one output-item Variable. IsDefaultSingletonValue fields are pointed at the
			// public code table, so 0 and 1 display as names. All other fields take their
			// reference table, field, type, display field and business type straight from the
			// query row.
			XmlElement nodeProject = doc.CreateElement("Variable");
			// The IsDefaultSingletonValue test compares trimmed, lower-cased text. This is the
			// same rule MakeConditionVariable applies, so the condition and output sections treat
			// the field alike.
			if(dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
			{
				nodeProject.SetAttribute("table", dr == null? string.Empty :dr["TableSysName"].ToString());
				nodeProject.SetAttribute("field", dr == null? string.Empty :dr["FieldSysName"].ToString());
				// These reference settings repeat the IsDefaultSingletonValue entry in
				// GetProjectString. A database field with this name is therefore output the same
				// way as the fixed entry, with 0 and 1 looked up in HR_Base_PublicCode.
				nodeProject.SetAttribute("refTable", "HR_Base_PublicCode");
				nodeProject.SetAttribute("refField", "FEnum");
				nodeProject.SetAttribute("refTableType", "0"); 
				// This switch matches the culture name exactly and is case-sensitive, not the
				// lower-cased language parameter. "zh-CHS" and any unmatched name both use FName.
				switch(Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name)
				{
					// Culture names are compared exactly as written: zh-CHS, zh-CHT and en. A
					// lower-case zh-cht, or a name such as en-US, does not match any case here and
					// shows FName.
					case "zh-CHS":
						nodeProject.SetAttribute("showField", "FName");
						break;
					case "zh-CHT":
						nodeProject.SetAttribute("showField", "FName_CHT");
						break;
					case "en":
						nodeProject.SetAttribute("showField", "FName_EN");
						break;
					default:
						nodeProject.SetAttribute("showField", "FName");
						break;
				}
				// The business type ID is a fixed value and is the same as the fBusinessTypeID on
				// the fixed IsDefaultSingletonValue output entry.
				nodeProject.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
			}
			else
			{
				nodeProject.SetAttribute("table", dr == null? string.Empty :dr["TableSysName"].ToString());
				nodeProject.SetAttribute("field", dr == null? string.Empty :dr["FieldSysName"].ToString());
				// refTable, refField, refTableType, showField and fBusinessTypeID come from the
				// left-joined columns. For a field without a reference they are DBNull, and
				// ToString turns them into empty strings.
				nodeProject.SetAttribute("refTable", dr == null? string.Empty :dr["RefTableSysName"].ToString());
				nodeProject.SetAttribute("refField", dr == null? string.Empty :dr["RefFieldSysName"].ToString());
				// RefTableType is the TableType of the referenced field's table. Only the output
				// query selects it.
				nodeProject.SetAttribute("refTableType", dr == null? string.Empty :dr["RefTableType"].ToString());
				// showField holds the CASE result from the query: the language's override column,
				// or the referenced display field when that column is blank.
				nodeProject.SetAttribute("showField", dr == null? string.Empty :dr["RefDisplayFieldSysName"].ToString());
				nodeProject.SetAttribute("fBusinessTypeID", dr == null? string.Empty :dr["FBusinessTypeID"].ToString());
			}

			string fieldName;
			switch(language.ToLower())
			{
				case "en":
					fieldName = dr["Name_En"].ToString();
					break;
				case "zh-cht":
					fieldName = dr["Name_CHT"].ToString();
					break;
				default:
					fieldName = dr["Name"].ToString();
					break;
			}

			// fieldName is chosen using the lower-cased language parameter, while showField above
			// uses the raw culture name, so the two can follow different branches for the same
			// culture.
			nodeProject.SetAttribute("fieldName", dr == null? string.Empty :fieldName);
			
			// The three listed IDs are always checked by default. For any other field, it is
			// checked only when its table is the one held in SelectedMultiTable. That comparison
			// trims and upper-cases the session value and upper-cases TableID.
			switch(dr["ID"].ToString().ToUpper())
			{
				// This ID is also the row that MakeProjectElement moves to the front, so that
				// variable is both first in Project and checked.
				case "5C5420A1-CBC6-4263-AD63-0E801A3511A9" :
					nodeProject.SetAttribute("checked", "true");
					break;
				case "8762B980-A695-4C87-8BF3-B21060D8C920" :
					nodeProject.SetAttribute("checked", "true");
					break;
				case "0314703F-843C-46F1-8887-DF363372523A" :
					nodeProject.SetAttribute("checked", "true");
					break;
				default :
					// The key only has to be present here, without the non-blank test used in the
					// query filter. A blank value never equals a TableID, so it leaves the field
					// unchecked.
					if(HttpContext.Current.Session["SelectedMultiTable"] != null)
					{
						// Example: a session value of " ab-12 " is trimmed and upper-cased to
						// AB-12, and it matches a TableID of ab-12. The TableID side is only
						// upper-cased, not trimmed.
						string selectedMultiTableId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
						if(selectedMultiTableId.ToUpper().Trim() == dr["TableID"].ToString().ToUpper())
						{
							nodeProject.SetAttribute("checked","true");
						}
						else
						{
							nodeProject.SetAttribute("checked","false");
						}
					}
					else
					{
						// Every Variable produced by this method carries an explicit checked
						// attribute with the value true or false.
						nodeProject.SetAttribute("checked","false");		
					}
					break;
			}
			return nodeProject;
		}

		/// <summary>
		/// 获取报表默认条件变量的配置字符串
		/// </summary>
		/// <param name="language">报表消息语言</param>
		private string GetConditionString(string language) 
		{
			// These strings must contain every element that a condition valueRef can name: the
			// Select_* option lists, and the *Tree dialog definitions with their URL, title and
			// window features. Renaming an element here breaks every Variable that refers to it.
			// Option values are the stored codes that the report compares against, while text is
			// only what is shown.
			switch(language.ToLower())
			{
				// The status, pass and attendance lists use words in the current language as their
				// values, so a saved condition holds language-specific text. The gender, marital,
				// health, score grade and IsDefaultSingletonValue lists use the same codes in
				// every language, and only their text changes. Ampersands in the url attributes
				// are written as &amp; because the string is parsed as XML; after parsing, the
				// attribute values contain plain & characters.
				case "en":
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
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""Contract Category Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
				// The Traditional Chinese set must define the same element names as the other two
				// languages, because valueRef strings do not change with language.
				case "zh-cht":
					// Apart from the text, the url and feature strings here are the same as in the
					// English set, so each dialog opens the same page at the same size in every
					// language.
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
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
			}
			// This is the default set, used for Simplified Chinese and any unmatched culture.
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
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
		}

		/// <summary>
		/// 得到报表输出项(可选择)的配置字符串
		/// </summary>
		/// <param name="language">报表消息语言</param>
		private string GetProjectString(string language) 
		{
			// These are the fixed output columns placed before the database fields. Items marked
			// checked="true" are selected by default. The name-column field differs by language
			// (FTypeName_EN, FTypeName_CHT, FTypeName), and so do the position type name and the
			// showField of IsDefaultSingletonValue.
			switch(language.ToLower())
			{
				// Only the last entry carries refTable, refField, refTableType, showField and
				// fBusinessTypeID. The other fixed output variables have no reference settings at
				// all.
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""SexType"" fieldName=""Sex"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""FTypeName_EN"" fieldName=""Reserve Human Category"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""positionName"" fieldName=""Succeedable Position"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""Succeedable Position Order"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""JobName"" fieldName=""Succeedable Job"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""Succeedable Job Category"" checked=""false"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""JobOrder"" fieldName=""Succeedable Job Order"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""FCredenceDate"" fieldName=""Succeedable Position Date"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""InPositionDate"" fieldName=""In Position Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""InPosionName"" fieldName=""In Position"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""inUnitFullName"" fieldName=""In Position Belong Unit"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" checked=""false""></Variable> 
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""In Position Rank Name"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""In Position Job "" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""In Position Category"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""Professional Title"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeNameEN"" fieldName=""Succeedable Position Type"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""Remark"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" refTable=""HR_Base_PublicCode"" refField=""FEnum"" refTableType=""0"" showField=""FName_EN"" fBusinessTypeID=""36923DC7-D782-4A8E-AB5E-BB97F80D069B"" fieldName=""Is Single Row Show"" checked=""false"" ></Variable>
							";
				// The zh-cht set reads FTypeName_CHT and PositionTypeNameCHT, and its
				// IsDefaultSingletonValue entry shows FName_CHT.
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""SexType"" fieldName=""性別"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""FTypeName_CHT"" fieldName=""後備類別"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""positionName"" fieldName=""可接替職位"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""該職位後備順序號"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""JobName"" fieldName=""可接替職務"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替職務類型"" checked=""false"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""JobOrder"" fieldName=""在該職務後備順序號"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""FCredenceDate"" fieldName=""可到位日期"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""InPositionDate"" fieldName=""入職日期"" checked=""true"" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""InPosionName"" fieldName=""現任職職位"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""inUnitFullName"" fieldName=""現任職職位所屬組織單元"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""現任職職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""現任職職務"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""現任職職務類型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""職稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeNameCHT"" fieldName=""可接替職位分類屬性"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""備註"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" refTable=""HR_Base_PublicCode"" refField=""FEnum"" refTableType=""0"" showField=""FName_CHT"" fBusinessTypeID=""36923DC7-D782-4A8E-AB5E-BB97F80D069B"" fieldName=""是否單行資訊顯示"" checked=""false"" ></Variable>
							";
			}
			// This default set serves zh-CN and any unmatched culture. It reads the unsuffixed
			// FTypeName and PositionTypeName columns and shows FName.
			return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""SexType"" fieldName=""性别"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""FTypeName"" fieldName=""后备类别"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""positionName"" fieldName=""可接替职位"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""该职位后备顺序号"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""JobName"" fieldName=""可接替职务"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替职务类型"" checked=""false"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""JobOrder"" fieldName=""在该职务后备顺序号"" checked=""true"" ></Variable>	
                            <Variable table=""v_HR_ReserveHuman "" field=""FCredenceDate"" fieldName=""可到位日期"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""InPositionDate"" fieldName=""入职日期"" checked=""true"" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""InPosionName"" fieldName=""现任职职位"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman "" field=""inUnitFullName"" fieldName=""现任职职位所属组织单元"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""现任职职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""现任职职务"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""现任职职务类型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""职称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeName"" fieldName=""可接替职位分类属性"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""备注"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" refTable=""HR_Base_PublicCode"" refField=""FEnum"" refTableType=""0"" showField=""FName"" fBusinessTypeID=""36923DC7-D782-4A8E-AB5E-BB97F80D069B"" fieldName=""是否单行信息显示"" checked=""false"" ></Variable>
							";
		}

		/// <summary>
		/// 获取报表条件变量的配置字符串
		/// </summary>
		/// <param name="language">报表消息语言</param>
		private string GetVariableString(string language) 
		{
			// These are the fixed condition variables, placed between the empty placeholder and
			// the option definitions. Every non-empty valueRef here must match an element in
			// GetConditionString.
			switch(language.ToLower())
			{
				// Each fixed variable states its own valueType and picker, because these variables
				// do not pass through MakeConditionVariable. For example, TopDiploma is a Guid
				// chosen through the DiplomaDegreeTree dialog, while Age is free int input.
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""Succeedable Position Order"" valueType=""int"" displayType="""" valueRef=""""  ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobCatergoryID"" fieldName=""Succeedable Job Category"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""Succeedable Job Category Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""In Position Grade"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""In Position Grade Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""In Position Grade Order"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""In Position Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""In Position Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""In Position Job Category"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""In Position Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""Employment Unit"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionType"" fieldName=""Succeedable Position Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeNameEN"" fieldName=""Succeedable Position Type Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""Remark"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""Is Single Row Show"" valueType=""string"" displayType=""select"" valueRef=""Select_IsDefaultSingletonValue""></Variable>
							";
				// The zh-cht set has the same variables in the same order as the English set, with
				// Traditional Chinese display names and the PositionTypeNameCHT column.
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""該職位後備順序號"" valueType=""int"" displayType="""" valueRef=""""  ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobCatergoryID"" fieldName=""可接替職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""現任職職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""現任職職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""現任職職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""現任職職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""現任職職務名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""現任職職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""現任職職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""錄用組織單元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionType"" fieldName=""可接替職位分類屬性"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeNameCHT"" fieldName=""可接替職位分類屬性名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""備註"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""是否單行資訊顯示"" valueType=""string"" displayType=""select"" valueRef=""Select_IsDefaultSingletonValue""></Variable>
							";
			}
			// Several fields appear twice: once as an ID chosen through a tree dialog, and once as
			// a name searched as free text. For example, JobID uses JobTree, while JobName is a
			// plain string.
			return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""PositionOrder"" fieldName=""该职位后备顺序号"" valueType=""int"" displayType="""" valueRef=""""  ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobCatergoryID"" fieldName=""可接替职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""现任职职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""现任职职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""现任职职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""现任职职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""现任职职务名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""现任职职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""现任职职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""录用组织单元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionType"" fieldName=""可接替职位分类属性"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeName"" fieldName=""可接替职位分类属性名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""备注"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""是否单行信息显示"" valueType=""string"" displayType=""select"" valueRef=""Select_IsDefaultSingletonValue""></Variable>
							";
		}

		/// <summary>
		/// 获取报表分组排序变量的配置字符串
		/// </summary>
		/// <param name="language">报表消息语言</param>
		private string GetSortString(string language) 
		{
			// These are the fixed grouping and sorting variables. The department and category
			// entries start with statistics on, and the category entry sorts descending. Every
			// other entry sorts ascending with no statistics.
			switch(language.ToLower())
			{
				// The English set takes position, company and department codes from
				// v_Report_Relation, the table written into From.
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_Relation"" field=""PositionCode"" fieldName=""Position"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_Relation"" field=""CompanyOrderCode"" fieldName=""Company"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""Remark"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""Is Single Row Show"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_Relation"" field=""DepartmentOrderCode"" fieldName=""Department"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""FTypeName_EN"" fieldName=""Reserve Human Category""  sort=""DESC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionTypeNameEN"" fieldName=""Position Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
				// The zh-cht set takes the job, position, company and department fields from
				// v_HR_ReserveHuman.
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobName"" fieldName=""可接替職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""現任職職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_ReserveHuman"" field=""PositionCode"" fieldName=""可接替職位"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""CompanyOrderCode"" fieldName=""可接替職位所屬公司"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""備註"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""是否單行資訊顯示"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""DepartmentOrderCode"" fieldName=""可接替職位所屬部門"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""FTypeName"" fieldName=""後備類別""  sort=""DESC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeName"" fieldName=""可接替職位分類屬性"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
			}
			// This default set serves zh-CN and any unmatched culture. Its entries, order and
			// flags match the zh-cht set, with Simplified Chinese names.
			return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobName"" fieldName=""可接替职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""JobCatergory"" fieldName=""可接替职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""现任职职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_ReserveHuman"" field=""PositionCode"" fieldName=""可接替职位"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""CompanyOrderCode"" fieldName=""可接替职位所属公司"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""FRemark"" fieldName=""备注"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""IsDefaultSingletonValue"" fieldName=""是否单行信息显示"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""DepartmentOrderCode"" fieldName=""可接替职位所属部门"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReserveHuman "" field=""FTypeName"" fieldName=""后备类别""  sort=""DESC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_ReserveHuman"" field=""PositionTypeName"" fieldName=""可接替职位分类属性"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
		}

	}
}
