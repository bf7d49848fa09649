/*
 * Builds an XML report definition for the DPA report pages: a ReportList root holding one Report
 * element with its name, culture, description, filter conditions, sort fields, displayed columns
 * (Project) and an advanced-customization URL. GetXmlDoc splits the type argument, may resolve a
 * user name into the userid field, and then dispatches to a builder that appends the Comment,
 * Condition, Sort and Project sections. Those sections are assembled as XML strings from database
 * rows (DPA item definitions, employee property descriptions and salary items visible to the user)
 * and attached through InnerXml. The Excel builder reads userid, so it depends on GetXmlDoc having
 * set it first.
 */
using System;
using System.Text;
using Kingdee.ERP.HRMS.ExceptionManager;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.DPASystem
{
    public class DPAFilterXml
    {
        /// <summary>
        /// Stays 0 unless GetXmlDoc receives a "type|user" argument; a reused instance keeps the
        /// last resolved id for later calls without a user part. GetSalaryItem receives it through
        /// the Excel builder.
        /// </summary>
        protected int userid = 0;
        public DPAFilterXml() { }
        /// <summary>
        /// 读取XML
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public XmlDocument GetXmlDoc(string type)
        {
            string[] strType;
            string username;
            // For example, "DPAExcel|admin" yields type "DPAExcel" and username "admin"; any
            // segments after the second are ignored, and "DPAExcel|" gives an empty user name.
            if (type.IndexOf("|") >= 0)
            {
                strType = type.Split("|".ToCharArray());
                type = strType[0];
                username = strType[1];
                userid = GetUserID(username);
            }
            ///根据参数取得生成不同报表的xml
            XmlDocument doc = new XmlDocument();
            // The Report element is built detached and attached to this root only at the end,
            // after every section has been appended.
            doc.LoadXml("<ReportList></ReportList>");
            XmlElement new_reportElement = doc.CreateElement("Report");
            // The culture name recorded here is the same value getDPAItem and getDPAEmpAttribute
            // compare to choose the localized name column.
            new_reportElement.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name );
            // 名称
            XmlElement new_elementName = doc.CreateElement("Name");
            // The name is the type with any "|user" suffix already removed.
            new_elementName.AppendChild(doc.CreateTextNode(type));
            new_reportElement.AppendChild(new_elementName);
            string url = "";
            // DPACalc, DPADetail and DPAEditAndAudit all produce the calc layout (DPADetail
            // through a wrapper), and only DPAExcel uses the employee-property builder. Any other
            // type adds no Comment, Condition, Sort or Project, and url stays empty.
            switch (type)
            {
                case "DPACalc":
                    GetDPACalcXmlDoc(new_reportElement, doc);
                    url = "../DPASystem/DPACalcSchemaAdvance.aspx";
                    break;
                case "DPADetail":
                    GetDPADetailXmlDoc(new_reportElement, doc);
                    url = "../DPASystem/DPADetailSchemaAdvance.aspx";
                    break;
                case "DPAExcel":
                    GetDPAExcelXmlDoc(new_reportElement, doc);
                    url = "../DPASystem/DPAExcelAdvance.aspx";
                    break;
                case "DPAEditAndAudit":
                    GetDPACalcXmlDoc(new_reportElement, doc);
                    url = "../DPASystem/DPACalcSchemaAdvance.aspx";
                    break;
            }
            // 高级定制
            new_elementName = doc.CreateElement("HighLevel");
            // The HighLevel/Url element is appended for every type, with empty text when no case
            // matched.
            XmlElement subElement = doc.CreateElement("Url");
            subElement.AppendChild(doc.CreateTextNode(url));
            new_elementName.AppendChild(subElement);
            new_reportElement.AppendChild(new_elementName);
            doc.DocumentElement.AppendChild(new_reportElement);

            return doc;
        }
        /// <summary>
        /// 取接收发放计算方案归档
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetDPACalcXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // Sections are appended in the order Comment, Condition, Sort, Project. Each one
            // starts with the same four ORG_Unit fields and then adds one Variable per getDPAItem
            // row, so all three lists name the same fields in the same order.
            string sqlstr = "";
            string repstr = "";
            string sortstr = "";
            // 说明
            XmlElement annotation = doc.CreateElement("Comment");
            annotation.AppendChild(doc.CreateTextNode(HRResource.GetResource("部门薪资发放计算方案", "009004026882")));
            reportElement.AppendChild(annotation);
            
            // getDPAItem swallows query errors, so a failed read leaves only the four fixed
            // ORG_Unit fields in every section.
            DataTable dtchech = getDPAItem();
            // 条件部分
            XmlElement condition = doc.CreateElement("Condition");
            // The first Variable, with every attribute empty, is a blank leading entry in the
            // condition list. The localized resource text is placed directly into the fieldName
            // attributes.
            repstr = @"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""ORG_Unit"" field=""Name"" fieldName=""" + HRResource.GetResource("部门名称", "009004026884") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Unit"" field=""FullName"" fieldName=""" + HRResource.GetResource("全名称", "009004026885") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Unit"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织机构码", "009004026886") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Unit"" field=""SelfCode"" fieldName=""" + HRResource.GetResource("助记码", "009004026887") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			";
            
            // FValueType comes from the CASE in getDPAItem: FDataType 0, 1, 2 and 3 become
            // numeric, int, string and datetime, and any other value becomes string.
            if (dtchech.Rows.Count > 0)
            {
                for (int i = 0; i < dtchech.Rows.Count; i++)
                {
                    // Item names are escaped before being concatenated into XML; the table and
                    // field names are used as stored.
                    repstr += @"<Variable table=""" + dtchech.Rows[i]["FSqlTableName"] + @""" field=""" + dtchech.Rows[i]["FSqlFieldName"] + @""" fieldName=""" + XmlAttr(dtchech.Rows[i]["FieldName"]) + @"""  valueType=""" + dtchech.Rows[i]["FValueType"] + @""" displayType="""" valueRef=""""></Variable>";
                }
            }
            // InnerXml parses the concatenated string as child nodes of Condition, so the whole
            // string has to be a well-formed fragment or XmlDocument throws an XmlException.
            condition.InnerXml = repstr;
            reportElement.AppendChild(condition);
            
            //排序
            XmlElement sort = doc.CreateElement("Sort");
            // Every sort entry defaults to ascending with statistics turned off.
            sortstr = @"
			<Variable table=""ORG_Unit"" field=""Name"" fieldName=""" + HRResource.GetResource("部门名称", "009004026884") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""ORG_Unit"" field=""FullName"" fieldName=""" + HRResource.GetResource("全名称", "009004026885") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""ORG_Unit"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织机构码", "009004026886") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""ORG_Unit"" field=""SelfCode"" fieldName=""" + HRResource.GetResource("助记码", "009004026887") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";

            if (dtchech.Rows.Count > 0)
            {
                for (int i = 0; i < dtchech.Rows.Count; i++)
                {
                    sortstr += @"<Variable table=""" + dtchech.Rows[i]["FSqlTableName"] + @""" field=""" + dtchech.Rows[i]["FSqlFieldName"] + @""" fieldName=""" + XmlAttr(dtchech.Rows[i]["FieldName"]) + @""" " +
                        @"  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";
                }
            }

            sort.InnerXml = sortstr;
            reportElement.AppendChild(sort);
            XmlElement project = doc.CreateElement("Project");

            // Project lists the columns to output, and each one starts with checked="true".
            sqlstr = @"
			<Variable table=""ORG_Unit"" field=""Name"" fieldName=""" + HRResource.GetResource("部门名称", "009004026884") + @""" "
            + @" checked=""true"" ></Variable>
			<Variable table=""ORG_Unit"" field=""FullName"" fieldName=""" + HRResource.GetResource("全名称", "009004026885") + @""" "
            + @" checked=""true"" ></Variable>
			<Variable table=""ORG_Unit"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织机构码", "009004026886") + @""" "
            + @" checked=""true"" ></Variable>
			<Variable table=""ORG_Unit"" field=""SelfCode"" fieldName=""" + HRResource.GetResource("助记码", "009004026887") + @""" "
            + @" checked=""true"" ></Variable>
			";

            if (dtchech.Rows.Count > 0)
            {
                for (int i = 0; i < dtchech.Rows.Count; i++)
                {
                    sqlstr += @"<Variable table=""" + dtchech.Rows[i]["FSqlTableName"] + @""" field=""" + dtchech.Rows[i]["FSqlFieldName"] + @""" fieldName=""" + XmlAttr(dtchech.Rows[i]["FieldName"]) + @""" " +
                        @" checked=""true"" ></Variable> ";
                }
            }
            project.InnerXml = sqlstr;
            reportElement.AppendChild(project);
        }
        /// <summary>
        /// 获取明细表
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetDPADetailXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The detail report has exactly the calc layout; only the URL chosen in GetXmlDoc
            // differs.
            GetDPACalcXmlDoc(reportElement, doc);
        }

        /// <summary>
        /// 取EXCEL
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetDPAExcelXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            GetDPA_ExcelXmlDoc(reportElement, doc);
        }

        /// <summary>
        /// Conditions come from employee property descriptions only. Sort uses the same properties,
        /// and Project uses those properties followed by the salary items the current userid may
        /// see.
        /// </summary>
        private void GetDPA_ExcelXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            string sqlstr = "";
            string repstr = "";
            string sortstr = "";
            // Set when any property maps to the literal type "11", so the shared yes/no option
            // list is appended once after the loop rather than once per row.
            bool isshow = false; 
            // 说明
            XmlElement annotation = doc.CreateElement("Comment");
            annotation.AppendChild(doc.CreateTextNode(HRResource.GetResource("部门薪资发放计算方案", "009004026882")));
            reportElement.AppendChild(annotation);


            // Both queries swallow errors. GetSalaryItem runs with userid 0 when GetXmlDoc
            // received no user part.
            DataTable dtchech = getDPAEmpAttribute();
            DataTable DTsaloffrepot = GetSalaryItem(userid);
            // 条件部分
            XmlElement condition = doc.CreateElement("Condition");
            repstr = @"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />";

            if (null != dtchech && dtchech.Rows.Count > 0)
            {
                for (int index = 0; index < dtchech.Rows.Count; index++)
                {
                    // Column 0 is FPropid, the first column selected by getDPAEmpAttribute.
                    // Property id 1 takes the special branch, and every other id is handled by its
                    // mapped data type.
                    int datatype = int.Parse(dtchech.Rows[index][0].ToString());
                    // GetField returns "alias|field", so tablefield[0] is the table alias and
                    // tablefield[1] the column. The FSqlTableName column from the query is not
                    // used here.
                    string fieldstr = GetField(dtchech.Rows[index]["FSQLColumnName"].ToString());
                    string[] tablefield = fieldstr.Split('|');
                    switch (datatype)
                    {
                        case 1://性别
                            // This entry becomes a drop-down bound to Select_SendDown, and its two
                            // option elements, each with value equal to text, follow it directly
                            // in the same fragment.
                            repstr += @"<Variable table=""" + tablefield[0] + @""" field=""" + tablefield[1] + @""" fieldName=""" + XmlAttr(dtchech.Rows[index]["FieldName"]) + @"""  valueType=""" + dtchech.Rows[index]["FDataType"] + @""" displayType=""select"" valueRef=""Select_SendDown""></Variable> ";
                            repstr += string.Format(@"<Select_SendDown value=""{0}"" text=""{0}""></Select_SendDown>", HRResource.GetResource("男", "009004026891"));
                            repstr += string.Format(@"<Select_SendDown value=""{0}"" text=""{0}""></Select_SendDown>", HRResource.GetResource("女", "009004026892"));
                            break;
                        default://其他
                            // getDPAEmpAttribute returns the literal '11' for fdatatype 11. Such
                            // columns become int drop-downs bound to Select_SendDown1, while every
                            // other column keeps its mapped int, datetime, numeric or string type.
                            if (dtchech.Rows[index]["FDataType"] != DBNull.Value && dtchech.Rows[index]["FDataType"].ToString() == "11")
                            {
                                repstr += @"<Variable table=""" + tablefield[0] + @""" field=""" + tablefield[1] + @""" fieldName=""" + XmlAttr(dtchech.Rows[index]["FieldName"]) + @"""  valueType=""int"" displayType=""select"" valueRef=""Select_SendDown1""></Variable>";
                                isshow = true;
                            }
                            else
                                repstr += @"<Variable table=""" + tablefield[0] + @""" field=""" + tablefield[1] + @""" fieldName=""" + XmlAttr(dtchech.Rows[index]["FieldName"]) + @"""  valueType=""" + dtchech.Rows[index]["FDataType"] + @""" displayType="""" valueRef=""""></Variable>";
                            break;
                    }
                }
            }
            // Values 1 and 0 carry localized yes/no text and are placed after all Variable entries
            // that reference Select_SendDown1.
            if (isshow)
            {
                repstr += string.Format(@"<Select_SendDown1 value=""1"" text=""{0}""></Select_SendDown1>", HRResource.GetResource("是", "009004025587"));
                repstr += string.Format(@"<Select_SendDown1 value=""0"" text=""{0}""></Select_SendDown1>", HRResource.GetResource("否", "009004026890"));
            }

            condition.InnerXml = repstr;
            reportElement.AppendChild(condition);

            //排序
            XmlElement sort = doc.CreateElement("Sort");
            // Unlike Condition, Sort has no blank entry and no fixed fields, so an empty property
            // table leaves the Sort element empty.
            if (dtchech.Rows.Count > 0)
            {
                for (int index = 0; index < dtchech.Rows.Count; index++)
                {
                    string fieldstr = GetField(dtchech.Rows[index]["FSQLColumnName"].ToString());
                    string[] tablefield = fieldstr.Split('|');
                    sortstr += @"<Variable table=""" + tablefield[0] + @""" field=""" + tablefield[1] + @""" fieldName=""" + XmlAttr(dtchech.Rows[index]["FieldName"]) + @""" " +
                        @"  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";
                }
            }
            sort.InnerXml = sortstr;
            reportElement.AppendChild(sort);
            XmlElement project = doc.CreateElement("Project");

            // Property columns come first in Project, and salary items are appended after them at
            // the next step.
            if (dtchech.Rows.Count > 0)
            {
                for (int index = 0; index < dtchech.Rows.Count; index++)
                {
                    string fieldstr = GetField(dtchech.Rows[index]["FSQLColumnName"].ToString());
                    string[] tablefield = fieldstr.Split('|');
                    sqlstr += @"<Variable table=""" + tablefield[0] + @""" field=""" + tablefield[1] + @""" fieldName=""" + XmlAttr(dtchech.Rows[index]["FieldName"]) + @""" " +
                            @" checked=""true"" ></Variable> ";
                }
            }

            // Items whose FEmpField is FPreparerID, FCheckerID or FReCheckerID use alias hv, and
            // every other item uses alias tn. For example, FCheckerID gives table="hv"
            // field="FCheckerID".
            if (DTsaloffrepot.Rows.Count > 0)
            {
                for (int index = 0; index < DTsaloffrepot.Rows.Count; index++)
                {
                    if (DTsaloffrepot.Rows[index]["FEmpField"].ToString() == "FPreparerID" ||
                        DTsaloffrepot.Rows[index]["FEmpField"].ToString() == "FCheckerID" ||
                        DTsaloffrepot.Rows[index]["FEmpField"].ToString() == "FReCheckerID")
                    {
                        // FItemName already carries the localized prefix that GetSalaryItem
                        // concatenates in SQL, and it is escaped here like the other display
                        // names.
                        sqlstr += @"<Variable table=""hv"" field=""" + DTsaloffrepot.Rows[index]["FEmpField"] + @""" fieldName=""" +
                                 XmlAttr(DTsaloffrepot.Rows[index]["FItemName"]) + @""" " + @" checked=""true"" ></Variable> ";
                    }
                    else
                    {
                        sqlstr += @"<Variable table=""tn"" field=""" + DTsaloffrepot.Rows[index]["FEmpField"] + @""" fieldName=""" +
                                 XmlAttr(DTsaloffrepot.Rows[index]["FItemName"]) + @""" " + @" checked=""true"" ></Variable> ";
                    }
                }
            }

            project.InnerXml = sqlstr;
            reportElement.AppendChild(project);
        }
        /// <summary>
        /// 取得薪资项目信息
        /// </summary>
        /// <returns></returns>
        private DataTable getDPAItem()
        {
            // The name column is chosen by exact culture-name match: "zh-CHT" gives FName_CHT,
            // "en" gives FName_EN, and any other name, including "en-US" or "zh-CHS", falls back
            // to FName.
            DataTable retDt = new DataTable();
            string sqlcmd = "";
            string culture = "";
            try
            {
                //判断当前语系 
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))//是否为繁体
                {
                    culture = "FName_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))//是否为英文
                {
                    culture = "FName_EN";
                }
                else
                {
                    culture = "FName";
                }
                // The chosen column is aliased as FieldName, so callers can read the display name
                // without knowing the culture.
                sqlcmd = @" select FID," + culture + @" as FieldName,FSqlTableName,FSqlFieldName,
							FValueType=Case FDataType When 0 then 'numeric' when 1 then 'int' when 2 then 'string' when 3 then 'datetime' else 'string' end
							from HR_DPA_Item 							
						";
                //非规则校验条件
                sqlcmd += @" where FVisibled = 0 order by FCode,FName ";

                DbUtils.RunSelectCommand(sqlcmd, out retDt);
            }
            catch { }
            return retDt;
        }
        /// <summary>
        /// 获取员工附加属性
        /// </summary>
        /// <returns></returns>
        private DataTable getDPAEmpAttribute()
        {
            // The culture column is chosen the same way as in getDPAItem, by exact name match.
            DataTable retDt = new DataTable();
            string sqlcmd = "";
            string culture = "";
            try
            {

                //判断当前语系 
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))//是否为繁体
                {
                    culture = "FName_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))//是否为英文
                {
                    culture = "FName_EN";
                }
                else
                {
                    culture = "FName";
                }
                // {0} is replaced with the culture column by string.Format below; the query has no
                // other braces. Property ids 7, 8, 11, 12, 13 and 14 are labelled t_panewdata, and
                // data types are mapped to type names, with 11 kept as the literal '11' for yes/no
                // handling.
                sqlcmd = @"SELECT FPropid, {0} as FieldName, FSQLColumnName, 
                            CASE 
	                            WHEN fpropid in (7,8,11,12,13,14) THEN 't_panewdata' 
	                            ELSE 't_pa_personal' 
                            END AS FSqlTableName, 
                            CASE 
	                            WHEN fdatatype in(3,16,17,18,19,20,21) THEN 'int' 
	                            WHEN fdatatype in (7,133,134,135) THEN 'datetime' 
	                            WHEN fdatatype in (4,5,6,14) THEN 'numeric'
	                            WHEN fdatatype=11 THEN '11'
	                            ELSE 'string' 
                            END AS FDataType
                            FROM T_PA_ItemPropDesc 
                            WHERE FItemClassID = 3 
                            ORDER BY FPropid";

                // Format inserts only one of three fixed column names chosen above.
                sqlcmd = string.Format(sqlcmd, culture);

                DbUtils.RunSelectCommand(sqlcmd, out retDt);
            }
            catch { }
            return retDt;
        }
        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        private int GetUserID(string UserName)
        {
            string sqlcmd = "";
            object checkresult = null;
            try
            {
                // A null name is treated as empty, and each single quote is doubled before the
                // name goes inside the SQL literal, so O'Neil is matched as 'O''Neil'.
                sqlcmd = "select FUserID from t_user where FName = '" + (UserName ?? string.Empty).Replace("'", "''") + "'";
                checkresult = DbUtils.RunScalarCommand(sqlcmd.ToString());
            }
            catch { }
            // The id is read by parsing the string form of the scalar result.
            return int.Parse(checkresult.ToString());
        }
        /// <summary>
        /// 获取字段对应的表别名和字段名
        /// </summary>
        /// <param name="strfield"></param>
        /// <returns></returns>
        private string GetField(string strfield)
        {
            // Three foreign-key columns map to the FName column of the lookup aliases tpir, tpdp
            // and tpb, and any other name is kept under alias tpp. For example, "FBankID" gives
            // "tpb|FName" and "FCode" gives "tpp|FCode".
            string tablename = string.Empty;
            string fieldname = string.Empty;
            switch (strfield)
            {
                case "FEmpGroupID":
                    tablename = "tpir";
                    fieldname = "FName";
                    break;
                case "FItemDepID":
                    tablename = "tpdp";
                    fieldname = "FName";
                    break;
                case "FBankID":
                    tablename = "tpb";
                    fieldname = "FName";
                    break;
                default:
                    tablename = "tpp";
                    fieldname = strfield;
                    break;
            }
            return tablename + "|" + fieldname;
        }

        private static string XmlAttr(object value)
        {
            // Convert.ToString turns null and DBNull into an empty string. SecurityElement.Escape
            // then replaces <, >, &, " and ' with entities, so "A&B" becomes "A&amp;B" and the
            // name can sit inside a quoted attribute.
            return System.Security.SecurityElement.Escape(Convert.ToString(value));
        }

        /// <summary>
        /// 取普通薪资项目
        /// </summary>
        /// <returns></returns>
        private DataTable GetSalaryItem(int FUserID)
        {
            // There are three outcomes. Group-1 members get every qualifying t_PAItem row.
            // Otherwise, if the user or one of its groups has FDataVokeType of 2 or more, only
            // items granted through t_PaItemRight are returned. In every other case all qualifying
            // items are returned again.
            DataTable returns = new DataTable();
            StringBuilder checkSql = new StringBuilder();
            StringBuilder Sql = new StringBuilder();
            StringBuilder Sql1 = new StringBuilder();
            string sqlcmd = "";
            object o = null;
            object oo = null;
            try
            {
                checkSql.Append(" select Bool='true' from t_Group, t_User  where t_Group.FUserID = t_User.FUserID ");
                // FUserID is an int, so only digits are concatenated into this query.
                checkSql.Append(" And t_User.FUserID = " + FUserID + " and t_Group.FGroupID = 1 ");//判断操作的用户是否属于管理员组
                o = DbUtils.RunScalarCommand(checkSql.ToString());
                // Any non-null scalar counts as a match; the selected value itself is never read.
                if (o != null)
                {

                    // Each item name is prefixed with localized text inside SQL. Items with
                    // FFieldType of 0 or less, and five department, number and name fields, are
                    // left out.
                    sqlcmd = " select FItemID,'"+ HRResource.GetResource("项目.", "009004026889") + "'+FItemName as FItemName,FEmpField,FFieldType from t_PAItem ";
                    sqlcmd += " where FEmpField not in ('FItemDepNumber','FItemDepID','FDepFullName','FNumber','Fname') and FFieldType>0 ";
                    sqlcmd += " ORDER BY FItemID ";
                    DbUtils.RunSelectCommand(sqlcmd, out returns);
                }
                else
                {
                    Sql.Append(" select Bool = 'true' from (  Select FuserID,FDataVokeType From t_User Where ");
                    // Rights are checked both on the user row and on every group the user belongs
                    // to; FGroupID 0 is excluded.
                    Sql.Append(" FUserID IN  (Select FGroupID From t_Group Where FGroupID <> 0 And FUserID = " + FUserID);
                    Sql.Append(" ) OR FUserID = " + FUserID + "  )as a where FDataVokeType >= 2 ");
                    oo = DbUtils.RunScalarCommand(Sql.ToString());
                    if (oo != null)
                    {
                        // DISTINCT collapses an item granted both directly and through a group, or
                        // through several groups, into one row. Only grants with FType 0 or 3
                        // count.
                        Sql1.Append(" SELECT DISTINCT b.FItemID,'"+ HRResource.GetResource("项目.", "009004026889") + "'+b.FItemName as FItemName,b.FEmpField,b.FFieldType  FROM   t_PAItem b, t_PaItemRight c  ");
                        Sql1.Append(" WHERE c.FItemID = b.FitemID AND (c.Ftype=0 or c.FType = 3)  ");
                        Sql1.Append(" AND b.FEmpField not in ('FItemDepNumber','FItemDepID','FDepFullName','FNumber','Fname') and b.FFieldType>0 ");
                        Sql1.Append(" AND (c.FUserID IN  (Select FGroupID From t_Group Where FGroupID <> 0 ");
                        Sql1.Append(" And FUserID=" + FUserID + " ) OR c.FUserID= " + FUserID + "  ) ");
                        Sql1.Append(" ORDER BY b.FItemID");
                        DbUtils.RunSelectCommand(Sql1.ToString(), out returns);
                    }
                    else
                    {
                        // This fallback query is identical to the group-1 branch and returns every
                        // qualifying item.
                        sqlcmd = " select FItemID,'"+ HRResource.GetResource("项目.", "009004026889") + "'+FItemName as FItemName,FEmpField,FFieldType from t_PAItem ";
                        sqlcmd += " where FEmpField not in ('FItemDepNumber','FItemDepID','FDepFullName','FNumber','Fname') and FFieldType>0 ";
                        sqlcmd += " ORDER BY FItemID ";
                        DbUtils.RunSelectCommand(sqlcmd, out returns);
                    }
                }
            }
            catch { }
            // Any failure in the three queries is swallowed, and the table is returned as it
            // stands.
            return returns;
        }
    }
}
