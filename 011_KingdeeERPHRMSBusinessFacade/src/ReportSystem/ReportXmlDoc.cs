using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using Operator.KDEAS;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.DataRuleSystem;
using System.Web;
using Kingdee.ERP.HRMS.Web.Utils.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.AccreditManager;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表XML文档
    /// </summary>
    public partial class ReportXmlDoc
    {
        private static Dictionary<string, string> _isNotNeedToCheckRight;
        private TableRight _tableRightHelper;
        private FieldRight _fieldRightHelper;
        /// <summary>
        /// 获取组织员工统计查询的XML文档
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <returns>XmlDocument文档对象</returns>
        public XmlDocument GetUnitEmployeeStatXmlDoc(string reportName)
        {
            // The document root is always a ReportList that holds a single Report element.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");

            XmlElement report = doc.CreateElement("Report");

            // The culture name is stored on the report and passed to every section builder, so
            // that field captions are chosen in the same language.
            String language = HRResource.GetCultureInfo().Name;
            report.SetAttribute("currentInfo", language);
            //报表名称
            XmlElement nameEle = doc.CreateElement("Name");
            nameEle.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(nameEle);
            //说明
            nameEle = doc.CreateElement("Comment");
            nameEle.AppendChild(doc.CreateTextNode("组织每月实有人数统计表"));
            report.AppendChild(nameEle);
            //条件
            report.AppendChild(this.MakeConditionElementWithoutAddedSet(doc, reportName, language));
            //排序
            report.AppendChild(this.MakeSortElementWithoutAddedSet(doc, reportName, language));
            //选项
            report.AppendChild(this.MakeProjectElementWithoutAddedSet(doc, reportName, language));

            //高级
            nameEle = doc.CreateElement("HighLevel");
            XmlElement tempEle = doc.CreateElement("Url");
            tempEle.AppendChild(doc.CreateTextNode("../Report/CustomUnitEmployeeAdvance.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //统计方式
            nameEle = doc.CreateElement("StatisticMode");
            tempEle = doc.CreateElement("Url");
            tempEle.AppendChild(doc.CreateTextNode("../Report/CustomUnitEmployeeStatSet.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //数据源
            nameEle = doc.CreateElement("From");
            tempEle = doc.CreateElement("FromTable");
            // Both headcount and employee-detail reports read from the same view. They differ only
            // in their field sets and pages.
            tempEle.AppendChild(doc.CreateTextNode("v_HR_ReportOrgPostionEmployee"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);
            
            // The Report element is attached only after it is complete. Each call returns a new
            // document.
            doc.DocumentElement.AppendChild(report);

            return doc;
        }
        /// <summary>
        /// 获取XML文档
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <returns>XmlDocument文档对象</returns>
        public XmlDocument GetXmlDoc(string reportName)
        {
            // Builds the employee detail report definition from the standard condition, sort and
            // project builders.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");

            XmlElement report = doc.CreateElement("Report");
            //报表当前语言版本增加此属性值
            String language = HRResource.GetCultureInfo().Name;                      
            report.SetAttribute("currentInfo",language);        
            //报表名称
            XmlElement nameEle = doc.CreateElement("Name");
            nameEle.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(nameEle);
            //说明
            nameEle = doc.CreateElement("Comment");
            nameEle.AppendChild(doc.CreateTextNode("职员数据综合报表"));
            report.AppendChild(nameEle);
            //条件
            report.AppendChild(this.MakeConditionElement(doc, reportName, language));
            //排序
            report.AppendChild(this.MakeSortElement(doc, reportName, language));
            //选项
            report.AppendChild(this.MakeProjectElement(doc, reportName, language));

            //高级
            nameEle = doc.CreateElement("HighLevel");
            XmlElement tempEle = doc.CreateElement("Url");
            tempEle.AppendChild(doc.CreateTextNode("../Report/CustomEmpDetailAdvance.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //统计方式
            nameEle = doc.CreateElement("StatisticMode");
            tempEle = doc.CreateElement("Url");
            tempEle.AppendChild(doc.CreateTextNode("../Report/CustomEmpDetailStatSet.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //数据源
            nameEle = doc.CreateElement("From");
            tempEle = doc.CreateElement("FromTable");
            tempEle.AppendChild(doc.CreateTextNode("v_HR_ReportOrgPostionEmployee"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            doc.DocumentElement.AppendChild(report);

            return doc;
        }
        /// <summary>
        /// 获取XML文档
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <returns>XmlDocument文档对象</returns>
        public XmlDocument GetEmpTrainXmlDoc(string reportName)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");

            XmlElement report = doc.CreateElement("Report");
            //报表当前语言版本增加此属性值
            String language = HRResource.GetCultureInfo().Name;
            report.SetAttribute("currentInfo", language);
            //报表名称
            XmlElement nameEle = doc.CreateElement("Name");
            nameEle.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(nameEle);
            //说明
            nameEle = doc.CreateElement("Comment");
            nameEle.AppendChild(doc.CreateTextNode("员工培训记录报表"));
            report.AppendChild(nameEle);
            //条件
            report.AppendChild(this.MakeTrainNoteConditionElement(doc, reportName, language));
            //排序
            report.AppendChild(this.MakeTrainNoteSortElement(doc, reportName, language));
            //选项
            report.AppendChild(this.MakeTrainNoteProjectElement(doc, reportName, language));

            //高级
            nameEle = doc.CreateElement("HighLevel");
            XmlElement tempEle = doc.CreateElement("Url");
            tempEle.AppendChild(doc.CreateTextNode("../TRManage/TrainNoteReportAdvance.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //统计方式
            nameEle = doc.CreateElement("StatisticMode");
            // No statistics page exists for training records, so StatisticMode is left empty. The
            // element is still emitted so that every report has the same set of child elements.
            report.AppendChild(nameEle);

            //数据源
            nameEle = doc.CreateElement("From");
            tempEle = doc.CreateElement("FromTable");
            // Training reports read from their own view rather than v_HR_ReportOrgPostionEmployee.
            tempEle.AppendChild(doc.CreateTextNode("v_HR_EmpTrainNoteReport"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            doc.DocumentElement.AppendChild(report);

            return doc;
        }
        /// <summary>
        /// 生成条件节点
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="reportName">报表名称</param>
        /// <returns>返回条件节点</returns>
        private XmlElement MakeTrainNoteConditionElement(XmlDocument doc, string reportName, string language)
        {
            // Returns fields registered for this report with the Condition status, limited to
            // tables with TableType 1. The joins to HRMS_Fields E, HRMS_Tables F and HRMS_Fields G
            // are outer joins, so fields without a reference still appear with null ref columns.
            // Rows are ordered by table sequence, table name, then field sequence and field name,
            // and the generated variables follow that order.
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
									Where  C.TableType = 1 
									And D.ReportName = ?
									And D.status = ? 
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";
            DataTable dt;
            XmlElement condition;
            StringBuilder sb;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            // The report name is bound as NVARCHAR(50), and the parameters are bound in the same
            // order as the placeholders in the query.
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status", (int)PubReportFieldStatus.Condition);
            DbUtils.RunSelectCommand(sql, out dt, paras);
            condition = doc.CreateElement("Condition");
            sb = new StringBuilder();
            sb.Append(GetTrainNoteVariableString(language));
            sb.Append(GetConditionString(language));
            // Setting InnerXml replaces any children, so the fixed variables and condition markup
            // must be set before the loop. The loop then appends the database-driven variables
            // after them.
            condition.InnerXml = sb.ToString();
            foreach (DataRow dr in dt.Rows)
            {
                // The helper appends to the condition element itself rather than returning a node,
                // unlike the sort and project helpers.
                MakeConditionVariable(doc,dr, condition, language);
            }

            return condition;
        }
        /// <summary>
        /// 生成排序内容
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="reportName">报表名称</param>
        /// <returns>返回排序节点</returns>
        private XmlElement MakeTrainNoteSortElement(XmlDocument doc, string reportName, string language)
        {
            // This query has no reference joins, so rows it returns carry no RefTableSysName or
            // RefFieldSysName columns.
            string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
									A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,A.InputType,A.Sequence_,C.Name   
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID  
									Where D.ReportName = ?
									And D.status = ?  And C.TableType = 1
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";
            DataTable dt;
            XmlElement sort;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status",(int)PubReportFieldStatus.Sort);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            sort = doc.CreateElement("Sort");
            // The fixed training sort entries go first through InnerXml. Per-field sort variables
            // are appended after them in the query's order.
            sort.InnerXml = GetTrainNoteSortString(language);
            foreach (DataRow dr in dt.Rows)
            {
                sort.AppendChild(this.MakeSortVariable(doc, dr, language));
            }
            
            return sort;
        }
        /// <summary>
        /// 生成选项内容
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="reportName">报表名称</param>
        /// <returns>返回选项节点</returns>
        public XmlElement MakeTrainNoteProjectElement(XmlDocument doc, string reportName, string language)
        {
             // Uses the same join shape as the condition query, but filtered on the Project
             // status. It must keep selecting RefTableSysName, RefFieldSysName and
             // RefDisplayFieldSysName, because MakeTrainNoteProjectVariable reads those columns.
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
									Where  D.ReportName = ?
									And D.status = ? And C.TableType = 1 
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";
            DataTable dt;
            XmlElement project;           
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status", (int)PubReportFieldStatus.Project);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            project = doc.CreateElement("Project");
            // Set InnerXml before appending field variables, because assigning it afterwards would
            // discard them.
            project.InnerXml = GetTrainNoteProjectString(language);
            foreach (DataRow dr in dt.Rows)
            {
                project.AppendChild(this.MakeTrainNoteProjectVariable(doc, dr, language));
            }

            return project;
        }
        /// <summary>
        /// Builds one output-column Variable from a field metadata row. The ref attributes come
        /// from left joins, so they are empty strings when the field has no reference.
        /// </summary>
        private XmlElement MakeTrainNoteProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement var = doc.CreateElement("Variable");
            var.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            var.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            var.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            var.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            var.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
            var.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            string fieldName;
            // The culture name is lower-cased before matching, so only exactly "en" or "zh-cht"
            // pick a translated column. Any other culture name, including regional forms such as
            // "en-US", falls back to the Name column.
            switch (language.ToLower())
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
            // The dr null checks above do not protect this point, because the switch has already
            // read dr's columns. A null row would fail in the switch before it got here.
            var.SetAttribute("fieldName", dr == null ? string.Empty : fieldName);
            // Every column starts unselected, and the choice is left to the page that consumes
            // this document.
            var.SetAttribute("checked", "false");
            return var;
        }
    }
}
