/*
 * Builds an XML report definition for an employee statistics report, taking the list of filterable
 * fields from HRMS metadata tables. GetHRBaseInfoReportXmlDoc assembles a ReportList/Report
 * skeleton and calls MakeConditionElement. That method picks a table-type filter from session
 * state, queries the field metadata, seeds a Condition element with fixed localized XML, and then
 * hands each field row to MakeConditionVariable. MakeConditionVariable maps the row's SQL type and
 * ID to valueType, displayType and valueRef attributes. For reference or dropdown fields it also
 * calls IsExistFieldInCode, MakeSelectNode or MakeInputOptionSelectNode to append option elements.
 * All nodes are created from one XmlDocument, and the current culture name decides which localized
 * text is used.
 */
#region Using Directives

using System;
using System.Data;
using System.Xml;
using System.Text;
using System.Web;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.Common; 
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// Keeps no fields, so one instance can be reused. Its output depends on the database, the
	/// current culture and the ASP.NET session of the current request.
	/// </summary>
	public class HRBaseInfoReportXmlDoc
	{
		public HRBaseInfoReportXmlDoc()
		{
		}

		/// <summary>
		/// Returns a new document whose root ReportList holds one Report element, with children
		/// added in a fixed order: Name, Comment, Condition, empty Sort and Project, HighLevel and
		/// StatisticMode each wrapping a page Url, and From naming HM_Employees. reportName is
		/// written as the Name text and is also the key that selects which fields appear under
		/// Condition. A name with no registered fields yields a Condition holding only the fixed
		/// entries.
		/// </summary>
		public XmlDocument GetHRBaseInfoReportXmlDoc(string reportName)
		{
			XmlDocument doc = new XmlDocument();
			// The root is parsed from a literal so that DocumentElement is non-null when the
			// finished Report is appended at the end.
			doc.LoadXml("<ReportList></ReportList>");
			

			XmlElement report = doc.CreateElement("Report");
			// The culture name is stored on the Report and passed down to choose localized text.
			// Only names equal to "en" or "zh-cht", ignoring case, select the English or
			// traditional Chinese variants later, so a name such as "en-US" takes the default
			// branch.
			string language = HRResource.GetCultureInfo().Name;
			report.SetAttribute("currentInfo", language);
			//名称
			XmlElement chlid = doc.CreateElement("Name");
			// CreateTextNode stores reportName as text, so characters such as < or & in the name
			// are escaped rather than read as markup.
			chlid.AppendChild(doc.CreateTextNode(reportName));
			report.AppendChild(chlid);
			//说明
			chlid = doc.CreateElement("Comment");
			// This text is a fixed literal and is not switched by language, unlike the field names
			// under Condition.
			chlid.AppendChild(doc.CreateTextNode("职员基本情况统计表"));
			report.AppendChild(chlid);

			//生成查询条件
			report.AppendChild(this.MakeConditionElement(doc,reportName,language));

			//排序
			report.AppendChild(doc.CreateElement("Sort"));

			//显示项目
			report.AppendChild(doc.CreateElement("Project"));

			//报表格式
			chlid = doc.CreateElement("HighLevel");
			// HighLevel and StatisticMode carry relative page paths as plain text nodes; nothing
			// here resolves or checks them.
			XmlElement node = doc.CreateElement("Url");
			node.AppendChild(doc.CreateTextNode("../Report/HRBaseInfoReport_Select.aspx"));
			chlid.AppendChild(node);
			report.AppendChild(chlid);

			//统计方式
			chlid = doc.CreateElement("StatisticMode");
			node = doc.CreateElement("Url");
			node.AppendChild(doc.CreateTextNode("../Report/HRBaseInfoReport_StatSet.aspx"));
			chlid.AppendChild(node);
			report.AppendChild(chlid);


			//生成From表
			chlid = doc.CreateElement("From");
			node = doc.CreateElement("FromTable");
			node.AppendChild(doc.CreateTextNode("HM_Employees"));
			chlid.AppendChild(node);
			report.AppendChild(chlid);

			// Report is built detached and attached only once complete. Nodes made with
			// doc.CreateElement already belong to doc, so the earlier AppendChild calls are valid
			// before this point.
			doc.DocumentElement.AppendChild(report);
			return doc;
		}

		/// <summary>
		/// 生成查询条件XML
		/// </summary>
		private XmlElement MakeConditionElement(XmlDocument doc,string reportName,string language)
		{
			// excludeField is an extra SQL fragment appended to the WHERE clause. Each branch
			// starts with " And " and ends with a space, so the "Order by" that follows stays
			// separated.
			string excludeField = "";
			// Three cases are checked in order. A non-blank SelectedMultiTable session value
			// admits table type 1 plus the one type-2 table with that id. Otherwise a true
			// SetMultiTableSingletonValue admits type 1 plus type-2 tables in a fixed category,
			// and otherwise only type 1 is admitted. HttpContext.Current and its Session must
			// exist, so this runs only inside a web request with session state.
			if(HttpContext.Current.Session["SelectedMultiTable"]!=null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim()!=string.Empty)
			{
				// Single quotes are doubled because the id goes inside a quoted SQL literal rather
				// than a parameter; for example a value O'x becomes O''x.
				string tableid = HttpContext.Current.Session["SelectedMultiTable"].ToString().Replace("'", "''");
				// C.TableType and C.id refer to the HRMS_Tables alias in the main query below, so
				// the fragment only works when appended to that query.
				excludeField = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '"+tableid+"')) ";

			}
			else if(HttpContext.Current.Session["SetMultiTableSingletonValue"]!=null && bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString())==true)
			{
				// bool.Parse accepts only "True" or "False" text in any case, so any other session
				// value throws before this fragment is built. The Exists subquery correlates on
				// C.id, tying each candidate type-2 table to category membership.
				excludeField = " And ( C.TableType = 1 Or Exists(SELECT H.ID \r\n"+
								"																																								FROM HRMS_Tables H\r\n"+
								"																																								Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID\r\n"+
								"																																								Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'\r\n"+
								"																																									And H.Tabletype = 2 and  H.ID = C.id )) ";

			}
			else
			{
				// This is the fallback when neither session key applies: only tables with
				// TableType 1 contribute fields.
				excludeField = " And C.TableType = 1 ";
			}

			// Lists the fields registered for this report name with the given status, along with
			// their owning table. Through left joins it also returns the referenced field, its
			// table and its display field, which are DBNull when the field has no reference;
			// MakeConditionVariable branches on that. A few fixed field IDs are excluded. DISTINCT
			// collapses rows that the HRMS_TableCategoryMembers join repeats when a table belongs
			// to several categories. Because SQL Server requires ORDER BY columns to appear in the
			// select list under DISTINCT, C.FSequence must stay selected.
			string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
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
									Where (A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
                                    And A.ID <> '4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                    AND A.ID <>'BA67FADA-E67A-46AF-9E02-CB5D0CD13281')
                                    AND A.ID <> 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
									And D.ReportName = ?
									And D.status = ? "+excludeField
									+"Order by C.FSequence";

			//语言字段需要根据语言动态取值
			DataTable dt;
			// The two ? markers correspond to the ReportName and status arguments in that order,
			// so reordering either changes which value binds where. Status is fixed to
			// MetaDataStatus.Used, so fields in any other status are left out.
			DbUtils.RunSelectCommand(strSql,out dt,DbUtils.MakeNVarCharInParam("ReportName",reportName,50),DbUtils.MakeInt32InParam("status",(int)MetaDataStatus.Used));
			// Condition receives, in order: an empty placeholder Variable, the fixed view-based
			// Variables, and the fixed option and tree entries. After those come one Variable per
			// queried field and any option elements generated for it.
			XmlElement rootElem = doc.CreateElement("Condition");

			StringBuilder strValueType=new StringBuilder();
			// The first child is a Variable with all six attributes empty, placed ahead of every
			// real field.
			strValueType.Append("<Variable table=\"\" field=\"\" fieldName=\"\" valueType=\"\" displayType=\"\" valueRef=\"\"></Variable>");
			strValueType.Append(this.GetVariableString(language));
			strValueType.Append(this.GetConditionString(language));
			// Setting InnerXml parses the whole concatenation as an XML fragment, so every piece
			// must be well-formed; that is why the URLs inside use &amp; rather than a bare
			// ampersand. InnerXml replaces any existing children, so it must be set before the
			// loop appends field Variables.
			rootElem.InnerXml=strValueType.ToString();		
			
			// Rows arrive sorted by FSequence, so field Variables follow that order. An empty
			// result leaves Condition with only the fixed entries.
			foreach(DataRow dr in dt.Rows)
			{
				this.MakeConditionVariable(doc,dr,rootElem,language);
			}
			return rootElem;
		}

		/// <summary>
		/// Builds one Variable for a field row and appends it to parentElem only at the end. Any
		/// option elements added by the dropdown or reference branches therefore sit just before
		/// their Variable. The row must come from the MakeConditionElement query, since
		/// TableSysName, DataType, ID, InputType and the Ref columns are read by name.
		/// </summary>
		private void MakeConditionVariable(XmlDocument doc,DataRow dr,XmlElement parentElem,string language)
		{
			XmlElement elem = doc.CreateElement("Variable");
			elem.SetAttribute("table",dr == null ? string.Empty:dr["TableSysName"].ToString());
			elem.SetAttribute("field",dr == null ? string.Empty:dr["FieldSysName"].ToString());
			string fieldName;
			// The display-name column is chosen by language: "en" reads Name_En, "zh-cht" reads
			// Name_CHT, and any other culture name reads Name.
			switch(language.ToLower())
			{
				case "en" :
					fieldName = dr["Name_En"].ToString();
					break;
				case "zh-cht" :
					fieldName = dr["Name_CHT"].ToString();
					break;
				default :
					fieldName = dr["Name"].ToString();
					break;
			}	
			elem.SetAttribute("fieldName",dr == null ? string.Empty:fieldName);
			if(dr == null)
			{
				elem.SetAttribute("valueType",string.Empty);
			}
			else
			{
				// DataType holds the type name as text and is parsed case-insensitively, so
				// "nvarchar" becomes SqlDbType.NVarChar and yields "string". Text that names no
				// SqlDbType member makes Enum.Parse throw. A member not listed below, such as
				// Float, falls to the default and also yields "string".
				SqlDbType dbType = (SqlDbType) Enum.Parse(typeof (SqlDbType),dr["DataType"].ToString(),true);
				switch(dbType)
				{
					case SqlDbType.DateTime:
					case SqlDbType.SmallDateTime:
						elem.SetAttribute("valueType","datetime");
						break;
					case SqlDbType.Decimal:
					case SqlDbType.Money:
						elem.SetAttribute("valueType","numeric");
						break;
					case SqlDbType.Char:
					case SqlDbType.NVarChar:
					case SqlDbType.VarChar:
						elem.SetAttribute("valueType","string");
						break;
					case SqlDbType.BigInt:
					case SqlDbType.Int:
					case SqlDbType.SmallInt:
					case SqlDbType.TinyInt :
						elem.SetAttribute("valueType","int");
						break;
					// Image is grouped with the text types, so binary columns are reported with
					// valueType "text".
					case SqlDbType.Image:
					case SqlDbType.NText :
					case SqlDbType.Text:
						elem.SetAttribute("valueType","text");
						break;
					// Generated Variables use lowercase "guid" here, while the fixed entries from
					// GetVariableString write "Guid".
					case SqlDbType.UniqueIdentifier :
						elem.SetAttribute("valueType","guid");
						break;
					case SqlDbType.Bit:
						elem.SetAttribute("valueType","bit");
						break;
					default :
						elem.SetAttribute("valueType","string");
						break;

				}
			}

			// The upper-cased field ID selects a fixed display: dialog fields point valueRef at a
			// tree entry, and select fields at an option list, both among the fixed elements from
			// GetConditionString. Adding a case here needs a matching element in all three
			// language variants there; otherwise valueRef names an element that Condition does not
			// contain.
			switch (dr["ID"].ToString().ToUpper())
			{
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":	//机构级别
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","UnitLevelTree");
					break;
				
				case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B":	//单位隶属关系
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","UnitTree");
					break;

				case "C360A2DF-CC20-4A33-8710-C5F798A99694":	//职位
					elem.SetAttribute("displayType","dialog");					
					elem.SetAttribute("valueRef","PositionTree"); 
					break;
					
				// This case uses a select list rather than a dialog. Its option values 1, 2 and 9
				// are the same in every language variant, and only the text changes.
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":	//性别
					elem.SetAttribute("displayType","select");
					elem.SetAttribute("valueRef","Select_SendDown");
					break;
				
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":	//民族
					elem.SetAttribute("displayType","dialog");					
					elem.SetAttribute("valueRef","NationTree");
					break;
				
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":	//健康
					elem.SetAttribute("displayType","select");
					elem.SetAttribute("valueRef","Select_Health");
					break;

				case "7598AFFF-373F-419F-91F0-59066549AE7E":	//MarridStatus    
					elem.SetAttribute("displayType","select");
					elem.SetAttribute("valueRef","Select_MarridStatus");
					break;

				case "46AADBBE-A802-481F-8CBA-9230D4C64F16":	//职务性质  员工类型
					elem.SetAttribute("displayType","dialog");					
					elem.SetAttribute("valueRef","WorkTypeTree");
					break;
				
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":	//职务
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","JobTree");
					break;

				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":	//血型
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","BloodTypeTree");
					break;

				case "E840944C-3EAB-4425-B767-205C2A4224AB":	//离退类型
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","RetireTypeTree");
					break;
					
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD":	//辞职类型
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","DimissionTypeTree");
					break;
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1":	//辞退类型
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","FireTypeTree");
					break;
				case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205":	//成本中心
					elem.SetAttribute("displayType","dialog");
					elem.SetAttribute("valueRef","CostCenterTree");
					break;
				// Any other field is classified by its columns. With no referenced field, it
				// becomes a Yes/No select when its system name is isdefaultsingletonvalue or its
				// type is bit. It becomes a select built from its input options when its input
				// type is dropdownlist, and a plain entry otherwise. With a referenced field, it
				// becomes a select only when the referenced table passes IsExistFieldInCode.
				default :
					// DBNull here comes from the left joins in the query: a field with no
					// RefFieldID has no matching E row.
					if(dr["RefFieldSysName"] == DBNull.Value)
					{
						// The name test trims and lower-cases, so " IsDefaultSingletonValue " with
						// surrounding spaces also matches.
						if ((dr["FieldSysName"] != null) && (dr["FieldSysName"] != DBNull.Value) && (dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue"))
						{
							elem.SetAttribute("displayType", "select");
							elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
							// A break inside these nested ifs leaves the whole switch, not just
							// the if, so control still reaches the AppendChild after the switch.
							break;
						}
						else
						{
							// The column is looked up as "inputtype" though the query selects
							// InputType. DataRow lookup by name falls back to a case-insensitive
							// match, so the same column is read.
							if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
							{
								// A bit field takes the shared Yes/No list even when configured as
								// a dropdown, so MakeInputOptionSelectNode is not called for it.
								if (dr["DataType"].ToString().ToLower().Trim() == "bit")
								{
									elem.SetAttribute("displayType", "select");
									elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
									break;
								}
								else
								{
									elem.SetAttribute("displayType", "select");
							// valueRef is the table and field system names joined with nothing
							// between them. For table T1 and field F1 it is T1F1, the same element
							// name MakeInputOptionSelectNode gives each option, which ties the
							// Variable to its options.
							elem.SetAttribute("valueRef",dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
							// The options are appended to parentElem now, so they come before this
							// Variable, which is appended only after the switch.
							this.MakeInputOptionSelectNode(doc,dr,parentElem);	
								}
							}
							else
							{
								if (dr["DataType"].ToString().ToLower().Trim() == "bit")
								{
									elem.SetAttribute("displayType", "select");
									elem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
									break;
								}
								else
								{
									// Empty displayType and valueRef mark a free-entry field with
									// no option list or dialog.
									elem.SetAttribute("displayType",string.Empty);
									elem.SetAttribute("valueRef",string.Empty);
								}
							}
						}
						break;
					}
					else
					{
						// Each referenced field costs one extra database query here, so the query
						// count grows with the number of referenced fields in the report.
						if(this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
						{
							elem.SetAttribute("displayType","select");
							elem.SetAttribute("valueRef",dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
							// Options use the same TableSysName plus FieldSysName element name as
							// valueRef, and land in parentElem before this Variable.
							this.MakeSelectNode(doc,dr,parentElem);	
						}
						else
						{
							// A reference into a table outside the checked categories gets no
							// picker and is handled like a plain field.
							elem.SetAttribute("displayType",string.Empty);
							elem.SetAttribute("valueRef",string.Empty);
						}
					}
					break;
			}
			
			// Every path through the switch reaches this append, including the early breaks, so
			// each row yields one Variable.
			parentElem.AppendChild(elem);
		}
		
		/// <summary>
		/// Returns true when some table with the given system name belongs to at least one of three
		/// fixed categories. The name is passed as a 50-character NVarChar parameter, and a name
		/// with no matching row returns false.
		/// </summary>
		private bool IsExistFieldInCode(string tableSysName)
		{
			DataTable dt;
			string strSql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
			DbUtils.RunSelectCommand(strSql,out dt,DbUtils.MakeNVarCharInParam("sys_table_name",tableSysName,50));
			// Only the row count matters; the selected B.Name value is not read.
			return dt.Rows.Count>0;
		}

		/// <summary>
		/// 生成下拉列表中的选项(用于基础资料)
		/// </summary>
		private void MakeSelectNode(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			// nodeName must equal the valueRef set by MakeConditionVariable. It must also be a
			// valid XML name, since CreateElement throws on names such as ones containing spaces.
			string nodeName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			string businessType = dr["RefTableSysName"].ToString();
			// When FBusinessTypeID is present it is appended after an exclamation mark, so
			// reference table R with business type 7 gives the key R!7. A DBNull value converts to
			// an empty string, so it is treated the same as missing.
			if(dr["FBusinessTypeID"]!=null && dr["FBusinessTypeID"].ToString()!=string.Empty)
			{
				businessType = businessType+"!"+dr["FBusinessTypeID"].ToString();
			}
			
			// The lookup receives the key, the display field and the key field of the referenced
			// table. The returned table must expose ID and Name columns, which become each
			// option's value and text.
			DataTable dt = DataAccess.BaseSystemDB.TableDB.GetRefFieldDataTable(businessType,dr["RefDisplayFieldSysName"].ToString(),dr["RefFieldSysName"].ToString());
			// One option element is added per returned row, in returned order; no rows means the
			// select gets no options of its own.
			for(int i=0; i<dt.Rows.Count; i++)
			{
				XmlElement elem = doc.CreateElement(nodeName);
				elem.SetAttribute("value",dt.Rows[i]["ID"].ToString());
				elem.SetAttribute("text",dt.Rows[i]["Name"].ToString());
				parentElem.AppendChild(elem);
			}
		}

		/// <summary>
		/// 生成下拉列表中的选项(用于字段录入选项)
		/// </summary>
		private void MakeInputOptionSelectNode(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			// Loads the field's configured input options through TableFactory.GetOptions, keyed by
			// the field's ID. It appends one element per option, named like the Variable's
			// valueRef.
			TableFactory tf = new TableFactory();
			string nodeName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			// new Guid throws FormatException if the ID text is not a GUID. The lowercase "id"
			// finds the ID column through DataRow's case-insensitive lookup.
			DataTable dt = tf.GetOptions(new Guid(dr["id"].ToString()));
			for(int i=0; i<dt.Rows.Count; i++)
			{
				XmlElement elem = doc.CreateElement(nodeName);
				// FieldValue becomes the option's value and Text_ its shown text; both columns are
				// read from the table GetOptions returns.
				elem.SetAttribute("value",dt.Rows[i]["FieldValue"].ToString());
				elem.SetAttribute("text",dt.Rows[i]["Text_"].ToString());
				parentElem.AppendChild(elem);
			}
		}
	
		/// <summary>
		/// Returns the fixed option lists and tree dialog entries in one of three languages. Option
		/// lists are elements sharing a name, each with value and text; tree entries carry url,
		/// title and feature. Values such as 1, 2 and 9, or 000 to 003, match across languages. The
		/// status lists, however, use the localized text as the value too, so their values differ
		/// per language.
		/// </summary>
		private string GetConditionString(string language)
		{
			switch(language.ToLower())
			{
				case "en":
					// A new element name here must also be added to the zh-cht and default
					// strings, because the culture decides which single string gets parsed.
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
								<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
								<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
								";
				// Traditional Chinese variant, chosen when the culture name equals "zh-cht"
				// ignoring case.
				case "zh-cht":
					return @"
								<Select_NoteStatus value=""未開始"" text=""未開始"" ></Select_NoteStatus>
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
								<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
								<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
								";

			}
			// Default for every culture name other than "en" and "zh-cht", including regional
			// names such as "en-US".
			return @"
								<Select_NoteStatus value=""未开始"" text=""未开始"" ></Select_NoteStatus>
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
								<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
								<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
								";
		}

		/// <summary>
		/// Returns fixed Variable entries over the v_Report_StatInfo view, offered alongside the
		/// metadata fields, using the same six attributes as the generated Variables. Apart from
		/// fieldName text, the three lists differ only in their last entry's field:
		/// PositionTypeNameEN, PositionTypeNameCHT or PositionTypeName. Each language therefore
		/// filters on a different column there.
		/// </summary>
		private string GetVariableString(string language)
		{
			switch(language.ToLower())
			{
				case "en":
					// Each non-empty valueRef, such as PositionTree or DiplomaDegreeTree, names an
					// element supplied by GetConditionString, so both strings must change
					// together.
					return @"
                            <Variable table=""v_Report_StatInfo"" field=""PositionID"" fieldName=""Position"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""PositionName"" fieldName=""Position Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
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
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""Position Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionTypeNameEN"" fieldName=""Position Type Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							";
				case "zh-cht":
					return @"
                            <Variable table=""v_Report_StatInfo"" field=""PositionID"" fieldName=""職位"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""PositionName"" fieldName=""職位名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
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
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""職位分類屬性"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionTypeNameCHT"" fieldName=""職位分類屬性名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							";
			}
			// Default list for any culture name not matched above.
			return @"
                            <Variable table=""v_Report_StatInfo"" field=""PositionID"" fieldName=""职位"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""PositionName"" fieldName=""职位名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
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
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""职位分类属性"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionTypeName"" fieldName=""职位分类属性名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							";
		}


	}
}
