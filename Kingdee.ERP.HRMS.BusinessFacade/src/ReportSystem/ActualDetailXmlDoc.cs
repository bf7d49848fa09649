/*
 * Builds the XML definition of the business-completion detail report and runs the matching detail
 * queries. A constructor reads a '~'-separated high-level filter string, either from a saved
 * filter scheme or from the ActualHighLevels session value, and takes field 3 as a business-type
 * id list and field 6 as the exam type it was saved for. GetXmlDoc then assembles Name, Comment,
 * Condition, Sort, Project, HighLevel, StatisticMode and From under a Report element. The
 * Condition, Sort and Project sections start from fixed columns chosen by __examType and are
 * extended with per-field Variable elements from GetFields. GetFields returns database fields only
 * when the saved exam type matches the current one; the two query methods splice the same fields
 * into their SELECT lists.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class ActualDetailXmlDoc
    {
        /// <summary>
        /// 1 selects the organizational-unit view and labels; any other value, including the 0 left
        /// by the parameterless constructor, selects the employee view.
        /// </summary>
        private int __examType;
        /// <summary>
        /// Comma-separated business-type ids, spliced into an IN clause by GetFields.
        /// </summary>
        private string __typeId;
        /// <summary>
        /// Exam type the filter string was saved under; fields are loaded only when it equals
        /// __examType.
        /// </summary>
        private int __oldExamType;
        public ActualDetailXmlDoc()
        {
            __typeId = "";
            __oldExamType = 0;
            try
            {
                // A missing session entry or a string with fewer than seven '~' parts throws, and
                // the catch falls back to no types and exam type 0.
                string strHighLevels = HttpContext.Current.Session["ActualHighLevels"].ToString();
                if(strHighLevels != "")
                {
                    string[] strAdvHigh = strHighLevels.Split('~');
                    __typeId = strAdvHigh[3];
                    __oldExamType = Convert.ToInt32(strAdvHigh[6]);
                }
            }
            catch
            {
                __typeId = "";
                __oldExamType = 0;
            }
        }

        public ActualDetailXmlDoc(int examType, Guid schemeId)
        {
            __examType = examType;
            __typeId = "";
            __oldExamType = 0;
            string strHighLevels = "";
            try
            {
                // A non-empty scheme id takes precedence over the session value.
                if(schemeId != Guid.Empty)
                {
                    //根据方案ID取出高级筛选组合
                    FilterSchema schemeInfo = new FilterSchema(schemeId);
                    strHighLevels = schemeInfo.HighLevels;
                }
                else
                {
                    strHighLevels = HttpContext.Current.Session["ActualHighLevels"].ToString();
                }
                if(strHighLevels != "")
                {
                    string[] strAdvHigh = strHighLevels.Split('~');
                    __typeId = strAdvHigh[3];
                    __oldExamType = Convert.ToInt32(strAdvHigh[6]);
                }
            }
            catch
            {
                __typeId = "";
                __oldExamType = 0;
            }
        }
        public XmlDocument GetXmlDoc(string reportName)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");

            XmlElement report = doc.CreateElement("Report");
            // Tags the report with the current culture name, the same culture GetFields uses to
            // pick localized field names.
            report.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            XmlElement name = doc.CreateElement("Name");
            name.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(name);

            XmlElement comment = doc.CreateElement("Comment");
            comment.AppendChild(doc.CreateTextNode(HRResource.GetResource("业务完成数据的明细报表", "009004026852")));
            report.AppendChild(comment);
            // Fetched once and shared by the three section builders, so all of them list the same
            // dynamic fields in the same order.
            DataTable Dt = GetFields();
            report.AppendChild(MakeConditionElement(Dt, doc, reportName));
            report.AppendChild(MakeSortElement(Dt, doc, reportName));
            report.AppendChild(MakeProjectElement(Dt, doc, reportName));

            XmlElement highLevel = doc.CreateElement("HighLevel");
            XmlElement url = doc.CreateElement("Url");
            url.AppendChild(doc.CreateTextNode("../Appraisal/ActualDetailAdvance.aspx"));
            highLevel.AppendChild(url);
            report.AppendChild(highLevel);

            XmlElement statisticMode = doc.CreateElement("StatisticMode");
            XmlElement url2 = doc.CreateElement("Url");
            statisticMode.AppendChild(url2);
            report.AppendChild(statisticMode);

            XmlElement from = doc.CreateElement("From");
            XmlElement fromTable = doc.CreateElement("FromTable");
            // FromTable is always v_Report_ActualDetail, whatever __examType is.
            fromTable.AppendChild(doc.CreateTextNode("v_Report_ActualDetail"));
            from.AppendChild(fromTable);
            report.AppendChild(from);

            doc.DocumentElement.AppendChild(report);
            return doc;
        }

        private XmlElement MakeConditionElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement condition = doc.CreateElement("Condition");
            string strEmp_No = "";
            string strEmp_Name = "";
            string strDimissionDate = "";
            string viewname = "";
            // The same branch appears in all three section builders and must stay in step: the
            // view name and the three leading column labels change together.
            if(__examType == 1)
            {
                strEmp_No = HRResource.GetResource("组织单元名称", "009004049019");
                strEmp_Name = HRResource.GetResource("组织单元全名称", "009004049020");
                strDimissionDate = HRResource.GetResource("组织单元负责人", "009004049021");
                viewname = "HR_V_AP_Report_ActualUnitDetail";
            }
            else
            {
                strEmp_No = HRResource.GetResource("部门", "009004049022");
                strEmp_Name = HRResource.GetResource("职位", "009004049023");
                strDimissionDate = HRResource.GetResource("姓名", "009004049024");
                viewname = "v_Report_ActualDetail";
            }
            // Resource labels are spliced unescaped into attribute values, so a label containing a
            // double quote, '<' or '&' makes this assignment throw XmlException. The leading blank
            // Variable and the two Select_IsDefaultSingletonValue options (1 and 0) are part of
            // the fixed markup. Bit fields point to those options through valueRef.
            condition.InnerXml = @"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""" + viewname + @""" field=""UnitName"" fieldName=""" + strEmp_No + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""" + viewname + @""" field=""PositionName"" fieldName=""" + strEmp_Name + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""" + viewname + @""" field=""EmpName"" fieldName=""" + strDimissionDate + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""" + viewname + @""" field=""BusiTypeName"" fieldName=""" + HRResource.GetResource("业务类别名称", "009004026859") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""" + viewname + @""" field=""PeriodName"" fieldName=""" + HRResource.GetResource("业务统计期间名称", "009004026853") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""" + viewname + @""" field=""ValidFrom"" fieldName=""" + HRResource.GetResource("期间开始日期", "009004026854") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""" + viewname + @""" field=""ValidTo"" fieldName=""" + HRResource.GetResource("期间截止日期", "009004026855") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Select_IsDefaultSingletonValue value=""1"" text=""" + HRResource.GetResource("是", "009004025587") + @"""></Select_IsDefaultSingletonValue>			
			<Select_IsDefaultSingletonValue value=""0"" text=""" + HRResource.GetResource("否", "009004025588") + @"""></Select_IsDefaultSingletonValue>
			";
            // Dynamic fields are appended after the fixed entries, in the Sequence_ order returned
            // by GetFields.
            foreach(DataRow dr in dt.Rows)
            {
                MakeConditionVariable(doc, dr, condition);
            }
            return condition;
        }

        private XmlElement MakeSortElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement sort = doc.CreateElement("Sort");
            string strEmp_No = "";
            string strEmp_Name = "";
            string strDimissionDate = "";
            string viewname = "";
            if(__examType == 1)
            {
                strEmp_No = HRResource.GetResource("组织单元名称", "009004049019");
                strEmp_Name = HRResource.GetResource("组织单元全名称", "009004049020");
                strDimissionDate = HRResource.GetResource("组织单元负责人", "009004049021");
                viewname = "HR_V_AP_Report_ActualUnitDetail";
            }
            else
            {
                strEmp_No = HRResource.GetResource("部门", "009004049022");
                strEmp_Name = HRResource.GetResource("职位", "009004049023");
                strDimissionDate = HRResource.GetResource("姓名", "009004049024");
                viewname = "v_Report_ActualDetail";
            }
            // Every fixed column sorts ascending and carries no statistics.
            sort.InnerXml = @"			
			<Variable table=""" + viewname + @""" field=""UnitName"" fieldName=""" + strEmp_No + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""" + viewname + @""" field=""PositionName"" fieldName=""" + strEmp_Name + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
			<Variable table=""" + viewname + @""" field=""EmpName"" fieldName=""" + strDimissionDate + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""" + viewname + @""" field=""BusiTypeName"" fieldName=""" + HRResource.GetResource("业务类别名称", "009004026859") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""" + viewname + @""" field=""PeriodName"" fieldName=""" + HRResource.GetResource("业务统计期间名称", "009004026853") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""" + viewname + @""" field=""ValidFrom"" fieldName=""" + HRResource.GetResource("期间开始日期", "009004026854") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
			<Variable table=""" + viewname + @""" field=""ValidTo"" fieldName=""" + HRResource.GetResource("期间截止日期", "009004026855") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
			";
            // Each dynamic field gets the same ascending, no-statistic sort settings as the fixed
            // columns.
            foreach(DataRow dr in dt.Rows)
            {
                sort.AppendChild(MakeSortVariable(doc, dr));
            }
            return sort;
        }
        private XmlElement MakeProjectElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement project = doc.CreateElement("Project");
            string strEmp_No = "";
            string strEmp_Name = "";
            string strDimissionDate = "";
            string viewname = "";
            if(__examType == 1)
            {
                strEmp_No = HRResource.GetResource("组织单元名称", "009004049019");
                strEmp_Name = HRResource.GetResource("组织单元全名称", "009004049020");
                strDimissionDate = HRResource.GetResource("组织单元负责人", "009004049021");
                viewname = "HR_V_AP_Report_ActualUnitDetail";
            }
            else
            {
                strEmp_No = HRResource.GetResource("部门", "009004049022");
                strEmp_Name = HRResource.GetResource("职位", "009004049023");
                strDimissionDate = HRResource.GetResource("姓名", "009004049024");
                viewname = "v_Report_ActualDetail";
            }
            // All fixed columns start checked, so they are selected for display by default.
            project.InnerXml = @"
			<Variable table=""" + viewname + @""" field=""UnitName"" fieldName=""" + strEmp_No + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""PositionName"" fieldName=""" + strEmp_Name + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""EmpName"" fieldName=""" + strDimissionDate + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""BusiTypeName"" fieldName=""" + HRResource.GetResource("业务类别名称", "009004026859") + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""PeriodName"" fieldName=""" + HRResource.GetResource("业务统计期间名称", "009004026853") + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""ValidFrom"" fieldName=""" + HRResource.GetResource("期间开始日期", "009004026854") + @""" checked=""true""></Variable>
			<Variable table=""" + viewname + @""" field=""ValidTo"" fieldName=""" + HRResource.GetResource("期间截止日期", "009004026855") + @""" checked=""true""></Variable>
			";

            foreach(DataRow dr in dt.Rows)
            {
                project.AppendChild(MakeProjectVariable(doc, dr));
            }
            return project;
        }

        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            XmlElement xmlVariable = doc.CreateElement("Variable");
            // The three shared attributes come from TableSysName, FieldSysName and Name, the
            // aliases chosen in the GetFields query.
            xmlVariable.SetAttribute("table", (dr == null) ? string.Empty : dr["TableSysName"].ToString());
            xmlVariable.SetAttribute("field", (dr == null) ? string.Empty : dr["FieldSysName"].ToString());
            xmlVariable.SetAttribute("fieldName", (dr == null) ? string.Empty : dr["Name"].ToString());
            if(dr == null)
            {
                xmlVariable.SetAttribute("valueType", string.Empty);
            }
            else
            {
                SqlDbType sqlType;
                // Parses DataType case-insensitively as a SqlDbType name; unknown text falls back
                // to Variant and so to "string". For example, "money" yields "numeric" and
                // "smalldatetime" yields "datetime".
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                switch(sqlType)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        xmlVariable.SetAttribute("valueType", "datetime");
                        break;

                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        xmlVariable.SetAttribute("valueType", "numeric");
                        break;

                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        xmlVariable.SetAttribute("valueType", "string");
                        break;

                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        xmlVariable.SetAttribute("valueType", "int");
                        break;

                    case SqlDbType.Bit:
                        xmlVariable.SetAttribute("valueType", "bit");
                        break;

                    default:
                        xmlVariable.SetAttribute("valueType", "string");
                        break;
                }
            }

            // Only bit fields get a select control, bound to the yes/no options in the Condition
            // markup.
            if(dr["DataType"].ToString().ToLower().Trim() == "bit")
            {
                xmlVariable.SetAttribute("displayType", "select");
                xmlVariable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
            }
            else
            {
                xmlVariable.SetAttribute("displayType", string.Empty);
                xmlVariable.SetAttribute("valueRef", string.Empty);
            }
            parentElem.AppendChild(xmlVariable);
        }

        private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement xmlVariable = doc.CreateElement("Variable");
            xmlVariable.SetAttribute("table", (dr == null) ? string.Empty : dr["TableSysName"].ToString());
            xmlVariable.SetAttribute("field", (dr == null) ? string.Empty : dr["FieldSysName"].ToString());
            xmlVariable.SetAttribute("fieldName", (dr == null) ? string.Empty : dr["Name"].ToString());
            // Dynamic fields carry the same fixed sort settings as the built-in columns.
            xmlVariable.SetAttribute("sort", "ASC");
            xmlVariable.SetAttribute("displayStatistic", "false");
            xmlVariable.SetAttribute("statistic", "false");
            return xmlVariable;
        }
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement xmlVariable = doc.CreateElement("Variable");
            xmlVariable.SetAttribute("table", (dr == null) ? string.Empty : dr["TableSysName"].ToString());
            xmlVariable.SetAttribute("field", (dr == null) ? string.Empty : dr["FieldSysName"].ToString());
            xmlVariable.SetAttribute("fieldName", (dr == null) ? string.Empty : dr["Name"].ToString());
            // Reference attributes stay empty for every dynamic field; only checked is set to
            // true.
            xmlVariable.SetAttribute("refTable", string.Empty);
            xmlVariable.SetAttribute("refField", string.Empty);
            xmlVariable.SetAttribute("showField", string.Empty);
            xmlVariable.SetAttribute("checked", "true");
            return xmlVariable;
        }

        /// <summary>
        /// 根据业务类别集返回字段数据集
        /// </summary>
        /// <returns></returns>
        private DataTable GetFields()
        {
            DataTable dtFields = new DataTable();
            string strsql;
            // Without a type list, with a mismatched exam type, or with disallowed characters in
            // the list, no query runs. In that case the result is an empty DataTable with no
            // columns, so the loops over its rows add nothing.
            if(this.__typeId != "" && this.__oldExamType == __examType && IsSafeIdList(this.__typeId))
            {
                strsql = @"
							SELECT distinct A.ID, A.Name, A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
								A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.Sequence_ 	
							FROM HRMS_Fields A
							Inner Join HRMS_Tables C ON A.TableID = C.ID
							Inner join AP_Item D on D.FieldID=A.ID
							inner join AP_BusiItem E on E.ItemID = D.ID
							inner join AP_ItemType F on F.ID=D.ItemTypeID";
                // Keeps fields whose business item is not forbidden for any listed type and
                // excludes uniqueidentifier columns. DISTINCT collapses a field shared by several
                // types into one row.
                strsql = strsql + "	where A.DataType<>'uniqueidentifier' and E.IsForbid=0 and E.BusiTypeID in (" + this.__typeId + ") ";

                strsql += " Order by A.Sequence_";
                string currentInfo = HRResource.GetCultureInfo().Name.ToLower();
                // The culture check swaps the Name column for its localized variant while keeping
                // the alias Name. Any culture other than en or zh-cht keeps the base Name.
                if(currentInfo == "en")
                {
                    strsql = strsql.Replace("A.Name", "A.Name_EN As Name");
                }
                else if(currentInfo == "zh-cht")
                {
                    strsql = strsql.Replace("A.Name", "A.Name_CHT As Name");
                }
                DbUtils.RunSelectCommand(strsql, out dtFields);
            }
            return dtFields;
        }

        private static bool IsSafeIdList(string ids)
        {
            foreach(char ch in ids)
            {
                // Only hex digits, '-', ',', single quote, space and braces pass; any other
                // character makes GetFields skip its query.
                if(!(Uri.IsHexDigit(ch) || ch == '-' || ch == ',' || ch == '\'' || ch == ' ' || ch == '{' || ch == '}'))
                {
                    return false;
                }
            }
            return true;
        }

        public DataTable GetActualDetailByEmpAndPeriod(Guid em_id)
        {
            string strFilter = @"Select v_Report_ActualDetail.Id,v_Report_ActualDetail.EM_ID,
						v_Report_ActualDetail.UnitName,v_Report_ActualDetail.PositionName,v_Report_ActualDetail.EmpName 
							,v_Report_ActualDetail.BusiTypeName,v_Report_ActualDetail.PeriodName,v_Report_ActualDetail.ValidFrom 
							,v_Report_ActualDetail.ValidTo #ActualDetailFields]# 
								 From v_Report_ActualDetail Inner Join AP_ActualDetail On v_Report_ActualDetail.ID = AP_ActualDetail.ID  
									Where v_Report_ActualDetail.EM_ID = ? Order By v_Report_ActualDetail.PCode";
            // The placeholder is replaced by the dynamic field list, or by nothing when GetFields
            // returns no rows.
            strFilter = strFilter.Replace("#ActualDetailFields]#", GetActualDetailFields());
            DataTable dt;
            // The employee id is bound to the '?' placeholder rather than concatenated into the
            // SQL.
            DbUtils.RunSelectCommand(strFilter, out dt, DbUtils.MakeGuidInParam("v_Report_ActualDetail.EM_ID", em_id));
            return dt;
        }

        public DataTable GetActualDetailByUnitAndPeriod(Guid unitid)
        {
            string strFilter = @"
						Select HR_V_Report_ActualDetail_Unit.Id,HR_V_Report_ActualDetail_Unit.EM_ID,       
						HR_V_Report_ActualDetail_Unit.UnitName,HR_V_Report_ActualDetail_Unit.UnitPrincipalName,
						HR_V_Report_ActualDetail_Unit.BusiTypeName,HR_V_Report_ActualDetail_Unit.PeriodName,HR_V_Report_ActualDetail_Unit.ValidFrom,
						HR_V_Report_ActualDetail_Unit.ValidTo #ActualDetailFields]#            
						From HR_V_Report_ActualDetail_Unit 
						Inner Join AP_ActualDetail On HR_V_Report_ActualDetail_Unit.ID = AP_ActualDetail.ID             
						Where HR_V_Report_ActualDetail_Unit.EM_ID = ? 
						Order By HR_V_Report_ActualDetail_Unit.UnitCode
						";
            strFilter = strFilter.Replace("#ActualDetailFields]#", GetActualDetailFields());
            DataTable dt;
            // The unit id is bound to the EM_ID column of the unit view.
            DbUtils.RunSelectCommand(strFilter, out dt, DbUtils.MakeGuidInParam("HR_V_Report_ActualDetail_Unit.EM_ID", unitid));
            return dt;
        }

        private string GetActualDetailFields()
        {
            // 增加选择条件哪些列
            DataTable dtProject = GetFields();
            string strViewFields = "";
            // Each field adds ",AP_ActualDetail.<FieldSysName> AS [<Name>]" with a leading comma,
            // so the result can follow the last fixed column directly. For two fields, the result
            // is two such fragments back to back.
            foreach(DataRow drProject in dtProject.Rows)
            {
                strViewFields += ",";
                strViewFields += "AP_ActualDetail." + drProject["FieldSysName"].ToString();
                strViewFields += " AS [" + drProject["Name"].ToString() + "]";
            }
            return strViewFields;
        }
    }
}
