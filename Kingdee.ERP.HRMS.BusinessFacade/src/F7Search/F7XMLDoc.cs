/*
 * Builds an XML description of a report's filter conditions and display columns from field
 * metadata held in the HRMS database. GetXmlDoc and GetProjectXmlDoc create a ReportList/Report
 * document and fill it with a Name, a Comment, a Condition element (GetXmlDoc only), a Project
 * element and a fixed From table. MakeConditionElement and MakeProjectElement each run one
 * metadata query keyed on the report name and turn every returned field row into a Variable
 * element. The condition side also adds option lists whose element names match the variables'
 * valueRef attributes. The current culture name decides which localized name columns and which
 * fixed option texts are used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Data;
using System.Collections.Generic;
namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// Has no fields, so calls share no state: every public call builds a new XmlDocument and
	/// issues its own database queries, and the result reflects the metadata at the moment of the
	/// call.
	/// </summary>
	public class F7XMLDoc
	{
		/// <summary>
		/// Parameterless because the class keeps nothing to initialize.
		/// </summary>
		public F7XMLDoc(){}

		#region 创建xml文档
		/// <summary>
		/// Returns a document shaped as ReportList &gt; Report(currentInfo) &gt; Name, Comment,
		/// Condition, Project, From &gt; FromTable, in that child order. reportName both labels the
		/// Name node and selects the metadata rows and per-report SQL filters, so an unrecognized
		/// name still produces a document but takes the default branches. The Condition is built
		/// before the Project, and each runs its own query, so one call issues at least two
		/// metadata queries plus further lookups for referenced and drop-down fields.
		/// </summary>
		public XmlDocument GetXmlDoc(string reportName,string comment)
		{
			XmlDocument xmlDoc=new XmlDocument();
			// The root is parsed from a literal so that DocumentElement exists; the Report element
			// is filled while detached and is attached to the root only at the end.
			xmlDoc.LoadXml("<ReportList></ReportList>");
			XmlElement xmlRe=xmlDoc.CreateElement("Report");

			//设置节点属性
			string currentLanguage = HRResource.GetCultureInfo().Name;
			// The culture name is stored on the Report element and the same string is passed down
			// to the builders, so localized names and option texts follow it. Names other than
			// "en" or "zh-CHT" (compared lower-cased) take the default branches: the Name column,
			// FRefShowFieldName and the Simplified Chinese option texts. For example, "en-US" is
			// not treated as "en".
			xmlRe.SetAttribute("currentInfo",currentLanguage);
			
			//报表名称节点
			XmlElement xmlName=xmlDoc.CreateElement("Name");		
			// CreateTextNode escapes the text when the document is written, so a report name
			// containing < or & still yields well-formed XML.
			xmlName.AppendChild(xmlDoc.CreateTextNode(reportName));
			xmlRe.AppendChild(xmlName);

			//报表注释节点
			xmlName=xmlDoc.CreateElement("Comment");
			xmlName.AppendChild(xmlDoc.CreateTextNode(comment));
			xmlRe.AppendChild(xmlName);

			//报表条件节点
			xmlRe.AppendChild(MakeConditionElement(xmlDoc,reportName,currentLanguage));

			//报表显示字段节点
			xmlRe.AppendChild(MakeProjectElement(xmlDoc,reportName,currentLanguage));

			
			// Every document names the same single source view whatever reportName is; only the
			// field lists change from report to report.
			XmlElement xmlFrom=xmlDoc.CreateElement("From");
			XmlElement xmlFromTable=xmlDoc.CreateElement("FromTable");
			xmlFromTable.AppendChild(xmlDoc.CreateTextNode("v_Report_Relation"));
			xmlFrom.AppendChild(xmlFromTable);
			xmlRe.AppendChild(xmlFrom);
			xmlDoc.DocumentElement.AppendChild(xmlRe);

			return xmlDoc;
		}

        /// <summary>
        /// Produces the same document as GetXmlDoc except that the Condition element is left out.
        /// Only the display-column query runs, and no option lists or condition variables are
        /// produced, so nothing under Report/Condition exists for a reader to find.
        /// </summary>
        public XmlDocument GetProjectXmlDoc(string reportName, string comment)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<ReportList></ReportList>");
            XmlElement xmlRe = xmlDoc.CreateElement("Report");

            //设置节点属性
            string currentLanguage = HRResource.GetCultureInfo().Name;
            xmlRe.SetAttribute("currentInfo", currentLanguage);

            //报表名称节点
            XmlElement xmlName = xmlDoc.CreateElement("Name");
            xmlName.AppendChild(xmlDoc.CreateTextNode(reportName));
            xmlRe.AppendChild(xmlName);

            //报表注释节点
            xmlName = xmlDoc.CreateElement("Comment");
            xmlName.AppendChild(xmlDoc.CreateTextNode(comment));
            xmlRe.AppendChild(xmlName);

            //报表显示字段节点
            xmlRe.AppendChild(MakeProjectElement(xmlDoc, reportName, currentLanguage));

            // Identical to the From block in GetXmlDoc; the two have to change together if the
            // source view changes.
            XmlElement xmlFrom = xmlDoc.CreateElement("From");
            XmlElement xmlFromTable = xmlDoc.CreateElement("FromTable");
            xmlFromTable.AppendChild(xmlDoc.CreateTextNode("v_Report_Relation"));
            xmlFrom.AppendChild(xmlFromTable);
            xmlRe.AppendChild(xmlFrom);
            xmlDoc.DocumentElement.AppendChild(xmlRe);

            return xmlDoc;
        }
		#endregion

		#region 创建Condition节点

		/// <summary>
		/// Produces the Condition element. It holds the static option and dialog definitions from
		/// GetConditionString first, then one Variable for each field whose PUB_ReportFieldMembers
		/// entry for this report has status 2. reportName selects a table category and an exclusion
		/// list. For the position and org-unit dictionaries it also pins the query to one table
		/// through C.ID.
		/// </summary>
		private XmlElement MakeConditionElement(XmlDocument doc,string reportName,string language)
		{
			string strWhere = "";
			string categoryID = "";

			// The string switch is case-sensitive and recognizes only three report names. Any
			// other name, including a different casing of these, takes the default branch. That
			// branch uses the same category as the employee dictionary but excludes only the first
			// eight of its eleven IDs.
			switch(reportName)
			{
				case "F7EmployeeDictionaryXML": //人员字典
					// These strings are spliced into the SQL after "D.status = 2", so each must
					// begin with And. The -- comments end at the line breaks inside the verbatim
					// literal; joining these lines into one would turn the closing parenthesis and
					// the ORDER BY into comment text.
					strWhere = @"And A.ID not in ('5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态字段
                                                    ,'654E2717-DCA8-4DAF-8E1E-86EAAC0A87CC' --离职时间
                                                    ,'B4AAE086-7C63-46C6-B57E-A1D1916FF483' --离退休时间
                                                    ,'91B677FD-3538-419C-B01B-08DEBF67554A' --用户ID
                                                    ,'37CFF7E1-16E5-4DB7-B680-21AABB4BE88A' --工资代码
                                                    ,'1BD55F2A-CBE3-40B0-9030-29651BB76B0D' --员工ID
                                                    ,'CB25FACB-5849-47AB-8142-CDD91F1FA3A3' --员工姓名
							,'E4CF25D5-BE8E-44F5-B171-73E938735E8A' --职员代码
                                                    ,'BA67FADA-E67A-46AF-9E02-CB5D0CD13281' --任职信息表中的职级字段
                                                    , 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
							,'ECABC9C6-AB1B-4B7D-815F-46B2B4246C79' --合同类别
                                                    ) ";
					// categoryID is concatenated into the join condition as a quoted literal.
					// Every branch assigns one of the fixed values, so the join never compares
					// against an empty string.
					categoryID = "6E1D1B8A-127D-4F92-AD56-3646A8CF0215"; // 员工信息表
					break;
						
				case "F7PositionDictionaryXML": //职位字典
					// Besides the category, this branch restricts rows to a single table through
					// C.ID, so fields of other tables in the same category are not offered as
					// conditions.
					strWhere = @" and C.ID='D494FB51-EC9D-4169-A069-9C1AF78EE38A' 
                                    And A.ID not in ('4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
							,'5C5420A1-CBC6-4263-AD63-0E801A3511A9'--职位名称
                                                    ,'7A2E73EA-7D52-40FD-8F65-5C5615A03FBF' --是否删除
                                                    ,'F2748FD0-A626-4F01-A38F-EC4FA58BDD28' --编制
							                            ,'66763E25-9553-488A-864B-DF3E69BF72DC' --上级职位
                                                    )  ";
					categoryID = "F9124E57-BB27-4AD0-8149-865BEA519B53"; // 职位细节
				break;
						
				case "F7OrgUnitDictionaryXML"://组织单元字典
					// As in the position branch, C.ID limits the rows to one table before the
					// listed field IDs are excluded.
					strWhere = @" and C.ID='1864963E-B762-41F2-960A-A615224E41BF' 
                                    And A.ID not in ('634E64FD-EF93-4D6C-B7CB-6BD68322A75F' --排序
                                                    ,'531D3DA5-CC26-41F7-8DEC-980F2D7C9197' --状态
                                                    ,'F4E41CE0-1DCA-48C0-AFE8-B3F48D5CAAE0' --组织单元类别
                                                    ,'4FE9ABE9-DC64-4DDD-B441-C7823CDE16D3' --结束时间
                                                    ,'9CA63094-B0C1-48EB-BDF4-425703E33037' --组织单元Code
                                                    ) ";
					categoryID = "DD64B17D-C4D3-487A-B04D-3F4789B2A3FF"; // 组织单元
				break;
					
				default:
					// Same first eight IDs as the employee branch; the last three IDs of that list
					// stay eligible as conditions for any unrecognized report name.
					strWhere = @"And A.ID not in ('5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态字段
                                                    ,'654E2717-DCA8-4DAF-8E1E-86EAAC0A87CC' --离职时间
                                                    ,'B4AAE086-7C63-46C6-B57E-A1D1916FF483' --离退休时间
                                                    ,'91B677FD-3538-419C-B01B-08DEBF67554A' --用户ID
                                                    ,'37CFF7E1-16E5-4DB7-B680-21AABB4BE88A' --工资代码
                                                    ,'1BD55F2A-CBE3-40B0-9030-29651BB76B0D' --员工ID
                                                    ,'CB25FACB-5849-47AB-8142-CDD91F1FA3A3' --员工姓名
							,'E4CF25D5-BE8E-44F5-B171-73E938735E8A' --职员代码
                                                    ) ";
					categoryID = "6E1D1B8A-127D-4F92-AD56-3646A8CF0215"; // 人力资源
				break;
			}

			// Returns one row per field with its localized names, system names, data type, input
			// type and owning table. Through the three left joins it also returns the system names
			// of the referenced table, key field and display field; these stay DBNull when the
			// field has no matching RefFieldID or RefShowFieldID. The report name is the only
			// bound value (the ? placeholder). C.FSequence is selected because SELECT DISTINCT
			// requires ORDER BY columns to be in the select list, and it orders the variables by
			// table sequence.
			string strQuery =	@"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,									
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID And B.CategoryID = '" + categoryID + @"'
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where D.ReportName = ? And D.status = 2
                                    /*--------------------------下列字段不做条件过滤-----------------------------*/
                                    " + strWhere
                                    + " Order by C.FSequence ";

			DataTable dt;
			// reportName is bound to the placeholder with a declared NVarChar size of 50. An empty
			// result leaves the Condition with only the static definitions.
			DbUtils.RunSelectCommand(strQuery,out dt,DbUtils.MakeNVarCharInParam("ReportName",reportName,50));
	
			XmlElement condition = doc.CreateElement("Condition");
			StringBuilder sb=new StringBuilder();
			sb.Append(GetConditionString(language));
			// InnerXml is assigned before any Variable is appended, because assigning InnerXml
			// replaces all existing children; reversing the order would discard the variables. The
			// fragment must be well-formed, which is why its URLs escape & as &amp;.
			condition.InnerXml = sb.ToString();
			foreach (DataRow dr in dt.Rows) 
			{		
				// Each row appends its Variable, and possibly option elements, directly into
				// condition. The options of a drop-down field therefore sit beside the Variable
				// elements rather than inside them.
				MakeConditionVariable(doc,dr,condition,language);				
			}
			return condition;
		}
		#endregion

		#region 创建Condition 条件里的变量
		/// <summary>
		/// Turns one metadata row into a Variable with table, field, fieldName (the last two both
		/// hold the system field name), localized showName, valueType from the SQL type, and
		/// displayType/valueRef describing the input control. Attributes are set in stages and a
		/// later SetAttribute overwrites an earlier one, so the fixed-ID switch and the reference
		/// checks win over the Bit defaults from the type switch. Any option elements a select
		/// needs are appended to parentElem first; the Variable itself is appended last.
		/// </summary>
		private void MakeConditionVariable(XmlDocument doc,DataRow dr,XmlElement parentElem,string language)
		{
			XmlElement variable = doc.CreateElement("Variable");
			// Precondition: dr must be non-null, because the name switch and the ID switch below
			// index it without a check.
			variable.SetAttribute("table",(dr==null?string.Empty:dr["TableSysName"].ToString()));
			variable.SetAttribute("field",dr==null?string.Empty:dr["FieldSysName"].ToString());
			variable.SetAttribute("fieldName",dr==null?string.Empty:dr["FieldSysName"].ToString());

			string fieldName = "";

			// Only the exact lower-cased names "en" and "zh-cht" pick the English and Traditional
			// columns. For example, "en-US" lowers to "en-us" and reads the Name column.
			switch(language.ToLower())
			{
				case "en":fieldName = dr["Name_En"].ToString();break;
				case "zh-cht":fieldName = dr["Name_CHT"].ToString();break;
				default:fieldName = dr["Name"].ToString();break;
			}
			variable.SetAttribute("showName",(dr==null?string.Empty:fieldName));
            
			// BigInt is only a starting value for the variable that the later Bit checks read; it
			// is replaced by the parsed type whenever dr is present.
			System.Data.SqlDbType columnDataType = System.Data.SqlDbType.BigInt;
			if(dr==null)
			{
				variable.SetAttribute("valueType",string.Empty);
			}
			else
			{
				// Enum.Parse with ignoreCase true accepts the stored type name in any case, so
				// "nvarchar" gives SqlDbType.NVarChar. Text that names no SqlDbType member throws
				// ArgumentException, which ends the whole document build.
				columnDataType = (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType) ,dr["DataType"].ToString(),true);
				switch(columnDataType)
				{
					case System.Data.SqlDbType.DateTime :
					case System.Data.SqlDbType.SmallDateTime:
						// DateTime and SmallDateTime map to datetime. Date and DateTime2 are not
						// listed and fall to the default, string.
						variable.SetAttribute("valueType","datetime");
						break;
					case System.Data.SqlDbType.Decimal:
					case System.Data.SqlDbType.Money:
						variable.SetAttribute("valueType","numeric");
						break;
					case System.Data.SqlDbType.Char:
					case System.Data.SqlDbType.NChar:
					case System.Data.SqlDbType.NVarChar:
					case System.Data.SqlDbType.VarChar:
						// Two specific field IDs are reported as Guid even though they are stored
						// as character types. The stored ID is upper-cased first, so a lower-case
						// GUID still matches.
						if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" ||
							dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685") 
						{
							variable.SetAttribute("valueType", "Guid");
						}
						else
						{
							variable.SetAttribute("valueType","string");
						}
						break;
					case System.Data.SqlDbType.BigInt:
					case System.Data.SqlDbType.Int:			
					case System.Data.SqlDbType.SmallInt:
					case System.Data.SqlDbType.TinyInt:
						variable.SetAttribute("valueType","int");
						break;
					case System.Data.SqlDbType.Image:
					case System.Data.SqlDbType.NText:
					case System.Data.SqlDbType.Text:
						variable.SetAttribute("valueType","text");
						break;
					case System.Data.SqlDbType.UniqueIdentifier:
						variable.SetAttribute("valueType","Guid");
						break;
					// Bit fields get a select bound to the Select_IsBit list that
					// GetConditionString defines. These attributes survive unless a later branch
					// overwrites them, which is why the empty Bit branches further down leave them
					// in place.
					case System.Data.SqlDbType.Bit:
							variable.SetAttribute("valueType","bit");
							variable.SetAttribute("displayType","select");
							variable.SetAttribute("valueRef", "Select_IsBit");
						break;
					// Any other SqlDbType, such as Float or Xml, is treated as string.
					default:
						variable.SetAttribute("valueType","string");
						break;
				}
			}

			// Fields with these fixed IDs get a named dialog or select. The valueRef must match an
			// element name in GetConditionString; for example, UnitLevelTree points at the
			// UnitLevelTree element with its url and window features. Upper-casing the ID makes
			// the match independent of how the GUID is stored. These cases skip the reference and
			// input-type logic in the default branch.
			switch(dr["ID"].ToString().ToUpper())
			{
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":    ///组织级别
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","UnitLevelTree");
					break;
				case "C360A2DF-CC20-4A33-8710-C5F798A99694":     ///职位
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","PositionTree");
					break;
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":   ///性别
					variable.SetAttribute("displayType","select");
					variable.SetAttribute("valueRef","Select_SendDown");
					break;
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":   ///民族
					variable.SetAttribute("displayType", "dialog");
					variable.SetAttribute("valueRef", "NationTree");
					break;
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":  ///健康状况
					variable.SetAttribute("displayType","select");
					variable.SetAttribute("valueRef","Select_Health");
					break;
				case "7598AFFF-373F-419F-91F0-59066549AE7E":   ///婚姻状况
					variable.SetAttribute("displayType","select");
					variable.SetAttribute("valueRef","Select_MarridStatus");
					break;
					
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":   ///职务
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","JobTree");
					break;
				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":   ///血型
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","BloodTypeTree");
					break;
				case "E840944C-3EAB-4425-B767-205C2A4224AB":    ///离退类型
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","RetireTypeTree");
					break;
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD":     ///辞职类型
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","DimissionTypeTree");
					break;
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1":     ///辞退类型
					variable.SetAttribute("displayType","dialog");
					variable.SetAttribute("valueRef","FireTypeTree");
					break;
				default:
                    // With no referenced field (RefFieldID unset, or the left join found nothing,
                    // giving DBNull), the control is decided from the field itself. The checks run
                    // in order: the isdefaultsingletonvalue system name, then a drop-down input
                    // type, then Bit, otherwise a plain input with empty displayType and valueRef.
                    if( dr["RefFieldSysName"]== DBNull.Value)
					{
						#region
						// The name is lower-cased and trimmed before comparing, so "
						// IsDefaultSingletonValue" also matches. Such fields use the fixed list
						// Select_IsDefaultSingletonValue.
						if (dr["FieldSysName"] != null && dr["FieldSysName"] != DBNull.Value 
														&& dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
						{
							variable.SetAttribute("displayType","select");
							variable.SetAttribute("valueRef","Select_IsDefaultSingletonValue");
						}
						else
                        {
                            // The column is looked up as "inputtype". DataRow lookup falls back to
                            // a case-insensitive match when no exact name exists, so this finds
                            // the InputType column.
                            if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                            {
                                // A Bit drop-down reuses the static Select_IsDefaultSingletonValue
                                // list instead of querying options. The raw DataType text is
                                // lower-cased and trimmed first, so "Bit" or " BIT" match too.
                                if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                                {
                                    variable.SetAttribute("displayType", "select");
                                    variable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                }
                                else
                                {
									variable.SetAttribute("displayType", "select"); 
                                    // valueRef is the table system name followed directly by the
                                    // field system name; table "T_A" and field "FB" give "T_AFB".
                                    // MakeInputOptionSelectNode names each option element with the
                                    // same string, so a Variable and its options share one key.
                                    variable.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString()  );
                                    MakeInputOptionSelectNode(doc, dr, parentElem);
                                }
                            }
                            else if (columnDataType == System.Data.SqlDbType.Bit)
                            { 
                            }
							else
                            {
                                // Empty values are written rather than leaving the attributes out,
                                // so every Variable on this path carries both displayType and
                                // valueRef.
                                variable.SetAttribute("displayType","");
                                variable.SetAttribute("valueRef","");
                            }
						}
						#endregion					
					}
					else
					{
                        #region
                        // When a referenced field exists, a coded select is built only if the
                        // referenced table belongs to one of the categories checked by
                        // IsExistFieldInCode. This costs one extra query per such row.
                        if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            variable.SetAttribute("displayType", "select");
                            variable.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // MakeSelectNode appends option elements named like valueRef. This
                            // break leaves the switch, just as the break after the if/else does.
                            MakeSelectNode(doc, dr, parentElem);
                            break;
                        }
                        else
                        {
                            // Referenced tables outside those categories get no control, except
                            // Bit fields, which keep the Select_IsBit settings from the type
                            // switch.
                            if (columnDataType == System.Data.SqlDbType.Bit)
                            { }
                            else
                            {
                                variable.SetAttribute("displayType", "");
                                variable.SetAttribute("valueRef", "");
                            }
                        }
                        #endregion
                    }
					break;	

			}
			// Appended after any option elements added above, so within Condition a field's
			// options come before its Variable.
			parentElem.AppendChild(variable);
		}
		#endregion

		#region  是否存在字段的单选下拉框
        /// <summary>
        /// 是否存在字段的单选下拉框
        /// </summary>
        /// <param name="tableSysName"></param>
        /// <returns></returns>
		private Boolean IsExistFieldInCode(string tableSysName)
		{
			DataTable dt;
			string strSql = 
				@"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE 
									A.CategoryID IN ( '3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',	
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE')
								And B.sys_table_name = ?";

			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("sys_table_name",tableSysName,50));
            return dt.Rows.Count > 0;

		}
		#endregion

		#region 输出一个Variable下拉框节点
		/// <summary>
		/// Appends one option element for each row of the referenced data, each named
		/// TableSysName+FieldSysName, with value taken from the ID column and text from the Name
		/// column of the returned table. parentElem is the Condition element, so the options become
		/// siblings of the Variables. Nothing is appended when the lookup returns no rows.
		/// </summary>
		private void MakeSelectNode(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			string tableName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
			string tableSysName = dr["RefTableSysName"].ToString();
			// A non-empty business type ID is appended after an exclamation mark, so "T_Ref" with
			// type "X1" becomes "T_Ref!X1". DBNull converts to an empty string and adds nothing.
			if(dr["FBusinessTypeID"]!=null && dr["FBusinessTypeID"].ToString() != string.Empty)
			{
				tableSysName +="!"+dr["FBusinessTypeID"].ToString();
			}
			// The display and key field names come from the joined G and E rows. The loop below
			// reads ID and Name columns from the returned table.
			DataTable dt = TableDB.GetRefFieldDataTable(tableSysName,dr["RefDisplayFieldSysName"].ToString(),dr["RefFieldSysName"].ToString());
			for(int i=0;i<dt.Rows.Count;i++)
			{
				XmlElement opt =  doc.CreateElement(tableName);
				opt.SetAttribute("value",dt.Rows[i]["ID"].ToString());
				opt.SetAttribute("text",dt.Rows[i]["Name"].ToString());
				parentElem.AppendChild(opt);
			}					
		}
		#endregion

		#region 创建Project节点
		/// <summary>
		/// Builds the Project element that lists the display columns. These are the fields whose
		/// PUB_ReportFieldMembers row for this report has status 1, minus six IDs excluded for
		/// every report and a per-report list. Unlike the condition query, the display-field column
		/// is chosen per language with a fallback. One row can be moved to the front before the
		/// rest are appended in query order.
		/// </summary>
		private XmlElement MakeProjectElement(XmlDocument doc,string reportName,string language)
		{
			string strWhere = "";
			string categoryID = "";

			switch(reportName)
			{
				case "F7EmployeeDictionaryXML": //人员字典
					// The employee dictionary excludes one more ID here. The condition side
					// excludes more IDs for this report, so some fields hidden from the condition
					// list can still appear as columns.
					strWhere = @" And A.ID not in ( 'E4CF25D5-BE8E-44F5-B171-73E938735E8A') ";
					categoryID = "6E1D1B8A-127D-4F92-AD56-3646A8CF0215"; // 员工信息表
					break;

				case "F7OrgUnitDictionaryXML"://组织单元字典
					strWhere = @" and C.ID='1864963E-B762-41F2-960A-A615224E41BF' 
                                    And A.ID not in ('634E64FD-EF93-4D6C-B7CB-6BD68322A75F' --排序
                                                    ,'531D3DA5-CC26-41F7-8DEC-980F2D7C9197' --状态
                                                    ,'F4E41CE0-1DCA-48C0-AFE8-B3F48D5CAAE0' --组织单元类别
                                                    ,'4FE9ABE9-DC64-4DDD-B441-C7823CDE16D3' --结束时间
                                                    ,'9CA63094-B0C1-48EB-BDF4-425703E33037' --组织单元Code
                                                    ) ";
					categoryID = "DD64B17D-C4D3-487A-B04D-3F4789B2A3FF"; // 组织单元
				break;

				case "F7PositionDictionaryXML": //职位字典
					strWhere = @" and C.ID='D494FB51-EC9D-4169-A069-9C1AF78EE38A' 
                                    And A.ID not in ('4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                                    ,'7A2E73EA-7D52-40FD-8F65-5C5615A03FBF' --是否删除
							,'F2748FD0-A626-4F01-A38F-EC4FA58BDD28' --编制'		
							,'5C5420A1-CBC6-4263-AD63-0E801A3511A9'--职位名称                                                    
                                                    ) ";
					categoryID = "F9124E57-BB27-4AD0-8149-865BEA519B53"; // 职位细节
				break;
				default:
					// Unrecognized report names add no extra filter, so only the six shared
					// exclusions apply.
					categoryID = "6E1D1B8A-127D-4F92-AD56-3646A8CF0215"; // 人力资源
				break;
			}

			string strQuery="";

			string fieldName_Lang = "";

			switch(language.ToLower())
			{
				// The column chosen here feeds the CASE expression below. For example, "zh-CHT"
				// lowers to "zh-cht" and uses FRefShowFieldName_CHT, while "zh-CHS" or "en-GB" use
				// FRefShowFieldName.
				case "en":fieldName_Lang = "FRefShowFieldName_EN";break;
				case "zh-cht":fieldName_Lang = "FRefShowFieldName_CHT";break;
				default:fieldName_Lang = "FRefShowFieldName";break;
			}

			// fieldName_Lang is always one of three fixed column names, so the spliced text can
			// take only those forms. RefDisplayFieldSysName uses the field's own per-language
			// override when it is non-null and non-empty, otherwise the system name of the
			// RefShowFieldID field; FRefShowFieldName_EN = '' falls back to G.sys_field_name_. The
			// -- comments in the trailing verbatim part end at its line breaks. strWhere follows
			// the closing parenthesis, so it must start with a space and And.
			strQuery ="SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,"
								+ " A.sys_field_name_ As FieldSysName, A.DataType, A.InputType,"
								+ " A.TableID, A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, "
								+ " F.sys_table_name As RefTableSysName,"										
								+ " E.sys_field_name_ AS RefFieldSysName,"
				+ " CASE WHEN A." + fieldName_Lang + " IS NULL OR A." + fieldName_Lang + " = '' THEN G.sys_field_name_ ELSE A." + fieldName_Lang + " END AS RefDisplayFieldSysName"
								+ " FROM HRMS_Fields A"
								+ " Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID And B.CategoryID = '" + categoryID + "'"
								+ " Inner Join HRMS_Tables C ON A.TableID = C.ID"
								+ " Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID"
								+ " LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID"
								+ " LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID"
								+ " LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID"
								+ " Where " 
								+ " D.ReportName = ?"
								+ " And D.status = 1 "
								+ @" /*--------------------------下列字段不做条件过滤-----------------------------*/
                                    And A.ID not in ('5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态字段
                                                    ,'654E2717-DCA8-4DAF-8E1E-86EAAC0A87CC' --离职时间
                                                    ,'B4AAE086-7C63-46C6-B57E-A1D1916FF483' --离退休时间
                                                    ,'91B677FD-3538-419C-B01B-08DEBF67554A' --用户ID
                                                    ,'37CFF7E1-16E5-4DB7-B680-21AABB4BE88A' --工资代码
                                                    ,'1BD55F2A-CBE3-40B0-9030-29651BB76B0D' --员工ID
                                                    ) "
								+ strWhere
						+ @" Order by C.FSequence ";

			DataTable dt;
			// ReportName is bound to the single placeholder as in the condition query. An empty
			// result yields an empty Project element.
			DbUtils.RunSelectCommand(strQuery , out dt, DbUtils.MakeNVarCharInParam("ReportName", reportName, 50));

			XmlElement project = doc.CreateElement("Project");

			//调整一下条件节点的次序---->职位名称放到第一
			DataRow[] rowJobName = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");
			// For F7PositionDictionaryXML the query's own exclusion list contains this ID, so
			// nothing is found for that report and the order stays as queried.
			if(rowJobName.Length > 0)
			{
				// Project is still empty here, so FirstChild is null and InsertBefore with a null
				// reference appends the node. The row is then removed from dt so the loop below
				// does not add it twice. The removal happens before the foreach starts, which
				// matters because changing Rows during enumeration throws.
				project.InsertBefore(MakeProjectVariable(doc,rowJobName[0],language),project.FirstChild);
				dt.Rows.Remove(rowJobName[0]);
			}
			foreach (DataRow dr in dt.Rows) 
			{
            	project.AppendChild(MakeProjectVariable(doc,dr,language));
			}

			return project;
		}
		#endregion

		#region 创建Project 显示字段里的变量
		/// <summary>
		/// Builds one display-column Variable. It records where the value lives (table, field), how
		/// references resolve (refTable, refField, showField, fBusinessTypeID), its valueType,
		/// localized showName, and whether it is checked by default. Unlike MakeConditionVariable,
		/// it returns the element for the caller to place and appends nothing else.
		/// </summary>
		private XmlElement MakeProjectVariable(XmlDocument doc,DataRow dr,string language)
		{
			XmlElement variable = doc.CreateElement("Variable");

			// Fields named isdefaultsingletonvalue (any case, trimmed) ignore their metadata
			// references and always resolve against FEnum in HR_Base_PublicCode with a fixed
			// business type ID.
			if (dr["FieldSysName"] != null && dr["FieldSysName"] != DBNull.Value 
				&& dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
			{
				variable.SetAttribute("table",dr==null?string.Empty:dr["TableSysName"].ToString());
				variable.SetAttribute("field",dr==null?string.Empty:dr["FieldSysName"].ToString());
				variable.SetAttribute("fieldName",dr==null?string.Empty:dr["FieldSysName"].ToString());
				variable.SetAttribute("refTable","HR_Base_PublicCode");
				variable.SetAttribute("refField","FEnum");
				variable.SetAttribute("refTableType","0");
				// This switch reads the culture again, case-sensitively, instead of using the
				// language argument. "zh-CHT" maps to FName_CHT, exactly "en" maps to FName_EN,
				// and any other name maps to FName. The two choices agree only while the caller
				// passes the current culture name, as GetXmlDoc and GetProjectXmlDoc do.
				switch(HRResource.GetCultureInfo().Name)
				{
					case "zh-CHS":variable.SetAttribute("showField","FName");break;
					case "zh-CHT":variable.SetAttribute("showField","FName_CHT");break;
					case "en":variable.SetAttribute("showField","FName_EN");break;
					default:variable.SetAttribute("showField","FName");break;
				}
				variable.SetAttribute("columnWidth",dr==null?string.Empty:"50PX");
				variable.SetAttribute("fBusinessTypeID","36923DC7-D782-4A8E-AB5E-BB97F80D069B");
			}
			else
			{
				variable.SetAttribute("table",dr==null?string.Empty:dr["TableSysName"].ToString());
				variable.SetAttribute("field",dr==null?string.Empty:dr["FieldSysName"].ToString());
				variable.SetAttribute("fieldName",dr==null?string.Empty:dr["FieldSysName"].ToString());
				// For ordinary fields the reference names come straight from the query. For fields
				// without a reference they are empty strings, because DBNull converts to an empty
				// string.
				variable.SetAttribute("refTable",dr==null?string.Empty:dr["RefTableSysName"].ToString());
				variable.SetAttribute("refField",dr==null?string.Empty:dr["RefFieldSysName"].ToString());
				// showField is the language-resolved column produced by the CASE expression in
				// MakeProjectElement.
				variable.SetAttribute("showField",dr==null?string.Empty:dr["RefDisplayFieldSysName"].ToString());
				// Every column gets the same fixed width string.
				variable.SetAttribute("columnWidth",dr==null?string.Empty:"50PX");
				variable.SetAttribute("fBusinessTypeID",dr==null?string.Empty:dr["FBusinessTypeID"].ToString());
			}

			if(dr==null)
			{
				variable.SetAttribute("valueType",string.Empty);
			}
			else
			{
				// Parsed by the same rule as on the condition side, but the mapping is narrower.
				// NChar, Image, Text and UniqueIdentifier are not listed and fall to "string", and
				// the two ID-specific Guid overrides are not applied. A field's valueType can
				// therefore differ between its Condition and Project Variables.
				System.Data.SqlDbType columnDataType = (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType) ,dr["DataType"].ToString(),true);
				switch(columnDataType)
				{
					case System.Data.SqlDbType.DateTime :
					case System.Data.SqlDbType.SmallDateTime:
						variable.SetAttribute("valueType","datetime");
						break;
					case System.Data.SqlDbType.Decimal:
					case System.Data.SqlDbType.Money:
						variable.SetAttribute("valueType","numeric");
						break;
					case System.Data.SqlDbType.Char:
					case System.Data.SqlDbType.NVarChar:
					case System.Data.SqlDbType.VarChar:
						variable.SetAttribute("valueType","string");
						break;
					case System.Data.SqlDbType.BigInt:
					case System.Data.SqlDbType.Int:			
					case System.Data.SqlDbType.SmallInt:
					case System.Data.SqlDbType.TinyInt:
						variable.SetAttribute("valueType","int");
						break;
					case System.Data.SqlDbType.NText:
						variable.SetAttribute("valueType","text");
						break;
					// Bit columns also get select/Select_IsBit here. The matching Select_IsBit
					// elements exist only inside a Condition element, which GetProjectXmlDoc does
					// not build.
					case System.Data.SqlDbType.Bit:
						variable.SetAttribute("valueType","bit");
						variable.SetAttribute("displayType","select");
						variable.SetAttribute("valueRef", "Select_IsBit");
						break;
					default:
						variable.SetAttribute("valueType","string");
						break;
				}
			}

			string fieldName = "";

			// Same name-column choice as in MakeConditionVariable, using the language argument.
			switch(language.ToLower())
			{
				case "en":fieldName = dr["Name_En"].ToString();break;
				case "zh-cht":fieldName = dr["Name_CHT"].ToString();break;
				default:fieldName = dr["Name"].ToString();break;
			}
			variable.SetAttribute("showName",(dr==null?string.Empty:fieldName));

			//性别默认选中
			if(dr["ID"].ToString().ToUpper() == "9AF80184-3E19-4A05-AF69-37802AA6ADF0")
			{
				// Only this one ID is pre-checked; the stored ID is upper-cased before the
				// comparison.
				variable.SetAttribute("checked","true");
			}
			else
			{
				// Every other column is written with checked="false" explicitly rather than
				// leaving the attribute out.
				variable.SetAttribute("checked","false");
			}

			return variable;
		}
		#endregion

		#region 返回条件状态的字符串
		/// <summary>
		/// Returns the static part of the Condition element as an XML fragment in one of three
		/// languages: exact lower-cased "en", "zh-cht", or Simplified Chinese otherwise. Each
		/// element name is a key a Variable's valueRef can point to. Select_* elements are option
		/// lists with value and text, and *Tree elements describe a dialog with url, title and a
		/// window feature string. The fragment is parsed through InnerXml, so it must stay
		/// well-formed.
		/// </summary>
		private string GetConditionString(string language)
		{
			switch (language.ToLower())
			{
				case "en":
					// In Select_NoteStatus, Select_ActivityStatus, Select_IsPass and
					// Select_IsAttended the value equals the localized text, so the value stored
					// differs by language. Select_ScoreGrade, Select_IsBit, Select_SendDown,
					// Select_MarridStatus, Select_Health and Select_IsDefaultSingletonValue keep
					// the same values in every language.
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
							
							<Select_IsBit value=""1"" text=""Yes"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""No"" ></Select_IsBit>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""Course Nature"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""Training Type"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		
							<Select_SendDown value=""1"" text=""Male""></Select_SendDown>
							<Select_SendDown value=""2"" text=""Female""></Select_SendDown>
							<Select_SendDown value=""9"" text=""Unspecified""></Select_SendDown>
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
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Company Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Department Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二级菜单-人事管理报表"" title=""Rank Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""Job Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""Job Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""Professional Title Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""Professional Title Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""Professional Title Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";
				// Keep the same element names as the other branches, because the valueRef values
				// set in MakeConditionVariable do not depend on language.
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

							<Select_IsBit value=""1"" text=""是"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""否"" ></Select_IsBit>

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""課程性質"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""培訓類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		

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
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部門樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二級功能表-人事管理報表"" title=""職等樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""職務樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""職務類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""職稱樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""職稱級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""職稱類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";
				// Taken for every culture name other than "en" and "zh-CHT", in any casing.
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

							<Select_IsBit value=""1"" text=""是"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""否"" ></Select_IsBit>
			

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""课程性质"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""培训类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		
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
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部门树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二级菜单-人事管理报表"" title=""职等树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""职务树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""职务类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""职称树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""职称级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""职称类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""组织级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""离退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辞职类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辞退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";
			}
		}
		#endregion

		#region 返回条件Project的字符串
		/// <summary>
		/// Returns a fixed fragment of nine Variable elements over v_Report_StatInfo in one of
		/// three languages, with checked="true" on four of them. Here fieldName holds the localized
		/// label, whereas MakeProjectVariable puts the system field name in fieldName and the label
		/// in showName.
		/// </summary>
		private string GetProjectString(string language)
        {
			switch(language.ToLower())
			{
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""Professional Title"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>";
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""false"" ></Variable>
							";
				default:
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" checked=""false"" ></Variable>
							"; 
			}
		}
		#endregion

		#region 返回条件变量的字符串
		/// <summary>
		/// Returns a fixed fragment of twelve condition Variables over v_Report_StatInfo, each with
		/// a valueType. Dialog-backed ones have a valueRef naming a *Tree element from
		/// GetConditionString, such as JobTree or GradeTree. As in GetProjectString, fieldName is
		/// the localized label. Three fields come in pairs: an ID variant bound to a dialog and a
		/// name variant entered as a plain string.
		/// </summary>
		private string GetVariableString(string language)
        {
			switch(language.ToLower())
			{
				case "en":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
				case "zh-cht":
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
				default:
					return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
			}
		}
		#endregion

		/// <summary>
		/// Handles drop-down fields that have no reference. It reads the field's configured options
		/// through TableFactory.GetOptions, keyed by the field ID, and appends one element per
		/// option named TableSysName+FieldSysName to match the Variable's valueRef. Each element's
		/// value comes from FieldValue and its text from Text_. The ID must parse as a GUID,
		/// otherwise the Guid constructor throws FormatException. A new TableFactory is created on
		/// each call, so once per drop-down field.
		/// </summary>
		private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory factory = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory();
            string tableName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            DataTable optionDt = factory.GetOptions(new Guid(dr["id"].ToString()));
            for (int i = 0; i < optionDt.Rows.Count; i++)
            {
                // CreateElement throws XmlException if the concatenated names form an invalid XML
                // name, for example one starting with a digit; MakeSelectNode builds names the
                // same way.
                XmlElement opt = doc.CreateElement(tableName);
                opt.SetAttribute("value", optionDt.Rows[i]["FieldValue"].ToString());
                opt.SetAttribute("text", optionDt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(opt);
            }
        }
	}
}
