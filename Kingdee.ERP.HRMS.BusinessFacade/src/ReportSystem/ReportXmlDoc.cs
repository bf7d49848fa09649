/*
 * Builds the XML documents that describe a report's filter, sort and column choices. Each public
 * Get…XmlDoc method creates a ReportList root with one Report element. It fills that element's
 * Condition, Sort and Project children from field rows queried by report name and status, then
 * adds fixed page paths and a source view name. Per-language fragments supply built-in variables,
 * option lists and picker definitions ahead of the database rows. When employee data rights are
 * on, rows pass through IsAppend, which checks the table and field rights of the user named by the
 * current web request.
 */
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
using System.Data.Common;
using System.Resources;
using Kingdee.ERP.HRMS.SystemFrameworks.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using System.Web.Services.Protocols;
using Kingdee.ERP.HRMS.BusinessFacade.ReportQueryFrame;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.TM;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using Kingdee.ERP.HRMS.BusinessRules.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表XML文档
    /// 类型说明：包含了一个报表的全部信息。
    /// 生成ReportXmlDoc
    /// 描述：报表Xml文件生成组件
    /// </summary>
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// Backing store for IsNotNeedToCheckRight. Being static, it is filled once and then shared
        /// by every ReportXmlDoc in the process, whichever user created it. Only its keys matter:
        /// each key is a system table name and a system field name joined by '#', and every value
        /// is null, so the dictionary works as a set.
        /// </summary>
        private static Dictionary<string, string> _isNotNeedToCheckRight;
        /// <summary>
        /// Created on the first read of TableRightHelper from the current employee's ID, then kept
        /// for the life of this instance. Every IsAppend call on the same object reuses it, so one
        /// report build does the user lookup for table rights only once.
        /// </summary>
        private TableRight _tableRightHelper;
        /// <summary>
        /// Same lifetime as the table right helper: built on the first FieldRightHelper read from
        /// the current employee's ID and then reused. It is only reached when a table's right type
        /// is 'Yes' and the field is not in the exempt list.
        /// </summary>
        private FieldRight _fieldRightHelper;
        /// <summary>
        /// 获取组织员工统计查询的XML文档
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <returns>XmlDocument文档对象</returns>
        public XmlDocument GetUnitEmployeeStatXmlDoc(string reportName)
        {
            // Loading the literal root gives the document a DocumentElement at once. The Report
            // element built below is attached to it only at the end, after all its children are
            // complete.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");

            // Every element is created through doc so that it belongs to this document.
            // XmlNode.AppendChild throws when a node was created by a different document, which is
            // why each helper called below is handed this same doc.
            XmlElement report = doc.CreateElement("Report");

            // The culture name, for example 'en' or 'zh-CHT', is stored on the Report and also
            // passed on as language. The helpers lower-case it: 'en' picks English, 'zh-cht' picks
            // Traditional Chinese, and every other value, including 'zh-CHS', gets the simplified
            // Chinese text.
            String language = HRResource.GetCultureInfo().Name;
            report.SetAttribute("currentInfo", language);
            //报表名称
            XmlElement nameEle = doc.CreateElement("Name");
            // The report name goes in as a text node rather than as markup, so characters such as
            // '<' or '&' in it are escaped on output instead of being parsed.
            nameEle.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(nameEle);
            //说明
            nameEle = doc.CreateElement("Comment");
            // The description is fixed Chinese text and does not follow the culture, unlike the
            // labels in the Condition, Sort and Project sections built next.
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
            // HighLevel and StatisticMode each get one Url child whose text is a relative page
            // path. For this report both paths point at the unit-employee pages; GetXmlDoc builds
            // the same shape with the employee-detail pages.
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
            // From holds one FromTable naming the view the report reads. GetXmlDoc names the same
            // view, so these two reports differ in how their field lists are built and in their
            // page paths, not in their data source.
            tempEle = doc.CreateElement("FromTable");
            tempEle.AppendChild(doc.CreateTextNode("v_HR_ReportOrgPostionEmployee"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);
            
            // The Report is attached as the only child of ReportList, and the caller gets the
            // whole document. Readers of it can therefore expect exactly one Report per document
            // from this method.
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
            // Same skeleton as GetUnitEmployeeStatXmlDoc, but Condition, Sort and Project come
            // from the builders that honour the session's multi-table selection and, when enabled,
            // employee data rights. Two users or two sessions can therefore get different field
            // lists for the same reportName.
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
            // Fixed description for the employee data report. Like the name, it is written as a
            // text node and is not translated.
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
            // Advanced and statistic-mode pages for the employee detail report, stored as Url text
            // under HighLevel and StatisticMode just as in the unit statistic report.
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
            // Same source view as the unit statistic report; only the field lists and page paths
            // differ.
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
            // Builds the training record report from the train-note builders. Their fixed
            // variables all name the v_HR_EmpTrainNoteReport view, which is also the view written
            // under From below, so fixed and database entries describe the same source.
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
            // Only the advanced page is given a path for the training report.
            tempEle.AppendChild(doc.CreateTextNode("../TRManage/TrainNoteReportAdvance.aspx"));
            nameEle.AppendChild(tempEle);
            report.AppendChild(nameEle);

            //统计方式
            nameEle = doc.CreateElement("StatisticMode");
            // StatisticMode is still added, but with no Url child. A reader of this document finds
            // the element present and empty, not missing.
            report.AppendChild(nameEle);

            //数据源
            nameEle = doc.CreateElement("From");
            tempEle = doc.CreateElement("FromTable");
            // The training view named here matches the table attribute on every fixed Variable
            // returned by the train-note string builders.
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
            // Selects the fields registered for this report under the condition status, limited to
            // tables of type 1. The left joins add the referenced table, value field and display
            // field, which MakeConditionVariable uses to decide on select lists. Rows come ordered
            // by table sequence and name, then by field sequence and name, and that order is the
            // order the Variables are appended. The two '?' placeholders take the report name
            // first and the status second.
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
            // Two parameters for the two placeholders, filled in the same order they appear in the
            // query: report name, then status. The report name is sent as an nvarchar of length
            // 50.
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // The training queries use the PubReportFieldStatus enum, while the employee report
            // builders pass values from PublicEnumeration.ReportFieldMember.Status. Each status
            // picks a different set of registered fields for the same report.
            paras[1] = DbUtils.MakeInt32InParam("status", (int)PubReportFieldStatus.Condition);
            // When the query returns no rows, the loop below adds nothing and the Condition holds
            // only the fixed fragments set through InnerXml.
            DbUtils.RunSelectCommand(sql, out dt, paras);
            condition = doc.CreateElement("Condition");
            sb = new StringBuilder();
            // Fixed training variables come first, then the option lists and picker definitions
            // from GetConditionString. The valueRef names used by those variables, such as
            // Select_NoteStatus or ClassTypeTree, therefore resolve to elements inside this same
            // Condition node.
            sb.Append(GetTrainNoteVariableString(language));
            sb.Append(GetConditionString(language));
            // Assigning InnerXml parses the combined text and replaces every child. It must run
            // before the loop, or it would discard the Variables added from the database. A
            // malformed fragment from either string builder makes this assignment throw an
            // XmlException.
            condition.InnerXml = sb.ToString();
            foreach (DataRow dr in dt.Rows)
            {
                // MakeConditionVariable appends to condition itself, first any option elements it
                // builds for the field and then the Variable, so nothing is returned here.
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
            // Sort query: the same report-field join and table type filter as the condition query,
            // but with the sort status and without the reference joins. Sort Variables need only
            // table, field and display name, so the referenced columns are not selected.
            // Placeholders take report name, then status.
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
            // The parameter array follows the placeholder order in the query text: report name
            // first, status second.
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status",(int)PubReportFieldStatus.Sort);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            sort = doc.CreateElement("Sort");
            // Fixed training sort entries are parsed in first. Rows from the query are appended
            // after them, each starting ascending with both statistic flags false.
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
             // Project query for the training report. It has the same shape as the condition query
             // and keeps the reference columns, because MakeTrainNoteProjectVariable copies them
             // into refTable, refField and showField. Placeholders take report name, then status.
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
            // The built-in training columns from GetTrainNoteProjectString come first, most of
            // them already checked. Database fields follow, all unchecked, in query order.
            project.InnerXml = GetTrainNoteProjectString(language);
            foreach (DataRow dr in dt.Rows)
            {
                project.AppendChild(this.MakeTrainNoteProjectVariable(doc, dr, language));
            }

            return project;
        }
        /// <summary>
        /// Turns one training project row into a Variable with table, field, reference, display and
        /// business-type attributes and a display name in the requested language. Unlike
        /// MakeProjectVariable it never switches showField by culture and never pre-checks a field,
        /// so every database column starts unselected.
        /// </summary>
        private XmlElement MakeTrainNoteProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement var = doc.CreateElement("Variable");
            // The reference columns come from left joins, so for a field without a reference they
            // hold DBNull, which ToString turns into an empty string. The attributes are then
            // present but empty.
            var.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            var.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            var.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            var.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            var.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
            var.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            string fieldName;
            // The language match ignores case. 'en' takes Name_En, 'zh-CHT' lower-cases to
            // 'zh-cht' and takes Name_CHT, and any other value, such as 'zh-CHS' or 'en-US', takes
            // the Name column.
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
            var.SetAttribute("fieldName", dr == null ? string.Empty : fieldName);
            // Database columns always start unchecked; only the fixed entries from
            // GetTrainNoteProjectString carry checked set to true.
            var.SetAttribute("checked", "false");
            return var;
        }

		/// <summary>
		/// Returns the built-in column list for the training report as a fragment of Variable
		/// elements, all on v_HR_EmpTrainNoteReport. The three blocks list the same fields in the
		/// same order with the same checked flags. Only fieldName is translated, so adding a column
		/// means adding it to all three.
		/// </summary>
		private string GetTrainNoteProjectString(string language)
		{
			// Lower-casing lets the culture name 'zh-CHT' match the 'zh-cht' case. Any language
			// other than the two named cases, including simplified Chinese, gets the default
			// block.
			switch(language.ToLower())
			{
				case "en":
					// English labels. Class category code, job rank, job title category and job
					// title level start unchecked; the rest start checked.
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Employee Name"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""Employee Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""Class Category Code"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""Class Category"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""Employee Type"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""Organization"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""Organization Full Name"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""Position"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""Job Category"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""Job Title"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Course Hours"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""Course Property"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""Trainning Type"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""Trainning Test"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""Exam Rank""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""ClassContract"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""ClassCertificate"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" checked=""true"" ></Variable>
							";
				// Traditional Chinese labels for the same entries, with the same unchecked fields
				// as the English block.
				case "zh-cht":
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""職員代碼"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""課程類型編號"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""課程類型名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""職員類型"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""組織單元"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""組織單元全稱"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""職位"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""職務類型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""課程性質"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""培訓類別"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""培訓考試"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等級""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" checked=""true"" ></Variable>
							";
				// Simplified Chinese labels, returned for every language not matched above.
				default:
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""职员代码"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""课程类型编号"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""课程类型名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""职员类型"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""组织单元"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""组织单元全称"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""职位"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""职务类型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""课程性质"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""培训类别"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""培训考试"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等级""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" checked=""true"" ></Variable>
							";
			}
		}

        /// <summary>
        /// 获得培训记录查询/报表使用的基本信息
        /// </summary>
        private string GetTrainNoteVariableString(string language)
        {
            // Each fixed training condition variable gives a valueType (string, int, numeric,
            // datetime or Guid), a displayType ('dialog', 'select' or empty for free input) and a
            // valueRef. Every non-empty valueRef names an element that GetConditionString also
            // adds to the same Condition, for example DiplomaDegreeTree, TrainTypeTree or
            // Select_ActivityStatus. Renaming one side without the other breaks that link.
            switch (language.ToLower())
            {
                case "en":
                    // Contract and certificate flags reuse the Select_IsAttended yes/no list. Job
                    // rank appears both as JobGradeID with the GradeTree picker and as JobGrade
                    // free text, so a filter can use either the ID or the name.
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""Job Category"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""Job Rank Order Number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""Job Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Class Hours"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""Course Property"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""Trainning Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""Exam Rank"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""Class Contract"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""Class Certificate"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
                // Traditional Chinese block with the same fields, value types, display types and
                // valueRefs as the English block; only fieldName changes.
                case "zh-cht":
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""課程性質"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培訓類別"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""考分等級"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
            }

            // Reached for every language other than 'en' and 'zh-cht', because both cases return
            // inside the switch. It returns the simplified Chinese labels.
            return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""课程性质"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培训类别"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""考分等级"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
        }

        /// <summary>
        /// Returns the fixed sort entries for the training report. Every entry starts ascending
        /// with displayStatistic and statistic false, so no training sort field is preset for
        /// statistics, unlike the three order-code entries in GetSortString.
        /// </summary>
        private string GetTrainNoteSortString(string language)
        {
            // Same language choice as the other string builders: English, Traditional Chinese, or
            // the simplified Chinese text returned after the switch.
            switch (language.ToLower())
            {
                case "en":
                    // Several entries name an ID or code column rather than a display column
                    // (JobID, JobCatergoryID, SpecialityCode, ClassTypeCode, TrainTypeCode). Those
                    // entries sort by the stored value, while their labels read like names.
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""Employee Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""Organization"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""Organization Full Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""Position"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""Job"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""Job Category"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""Job Title"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Class Hours"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""Course Property"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""Trainning Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""Exam Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""Class Contract"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""Class Certificate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";

                // Traditional Chinese labels for the same sort entries in the same order.
                case "zh-cht":
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""職員類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""組織單元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""組織單元全稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""職位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""課程性質"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培訓類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等級"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
            }

            // Simplified Chinese default for the training sort entries.
            return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""职员类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""组织单元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""组织单元全称"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""职位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""课程性质"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培训类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等级"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
        }

        /// <summary>
        /// 根据报表名、报表描述和上一级Url返回报表的Doc对象
        /// </summary>
        /// <param name="reportName">报表名</param>
        /// <param name="reportDesc">报表描述</param>
        /// <param name="highLevelUrl">上一级Url</param>
        /// <returns></returns>
        public XmlDocument GetRptXmlDoc(string reportName, string reportDesc, 
            string highLevelUrl)
        {
            #region 生成报表文件
            /*
                <ReportList>
                    <Report>
                        <Name>aaa</Name>
                        <Comment>这个是一个举例报表！</Comment>
                        <Condition>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" valueType="Date" displayType="Date" valueRef=""></Variable>
                        </Condition>
                        <Sort>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" sort="ASC" displayStatistic="" statistic=""></Variable>
                        </Sort>
                        <Project>
                            <Variable table="HR_EM_ARCHIVES" field="FName" fieldName="员工姓名" statistic=""></Variable>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" statistic=""></Variable>
                        </Project>
                        <HighLevel>
                            <Url></Url>
                        </HighLevel>
                        <StatisticMode>
                            <Url>HRLabourCost/LC_EveryMonthTrend.aspx</Url>
                        </StatisticMode>
                    </Report>
                </ReportList>
             */
            #endregion

            //创建文档对象
            XmlDocument doc = new XmlDocument();
            // Builds only the skeleton of a report. Condition, Sort and Project are left empty for
            // the caller to fill, and, unlike the fixed reports above, no From element is written.
            doc.LoadXml("<ReportList></ReportList>");

            //创建一个Report节点
            XmlElement xmlReport = doc.CreateElement("Report");
            string currentInfo = HRResource.GetCultureInfo().Name;
            // Stamped with the current culture name just as the fixed reports are, so every
            // document built in this class carries currentInfo on its Report.
            xmlReport.SetAttribute("currentInfo", currentInfo);

            //创建Name节点，
            XmlElement xmlName = doc.CreateElement("Name");
            xmlName.AppendChild(doc.CreateTextNode(reportName));
            xmlReport.AppendChild(xmlName);

            //创建Comment节点
            xmlName = doc.CreateElement("Comment");
            // The caller's description replaces the fixed Chinese text the other builders use, and
            // it is written as a text node like the name.
            xmlName.AppendChild(doc.CreateTextNode(reportDesc));
            xmlReport.AppendChild(xmlName);

            //创建Condition节点
            xmlReport.AppendChild(doc.CreateElement("Condition"));

            //创建Sort节点
            xmlReport.AppendChild(doc.CreateElement("Sort"));

            //创建Project节点
            xmlReport.AppendChild(doc.CreateElement("Project"));

            //创建HighLevel节点
            xmlName = doc.CreateElement("HighLevel");
            // HighLevel always gets a Url child, even when highLevelUrl is empty, so readers find
            // an empty Url element rather than none.
            XmlElement xmlElement2 = doc.CreateElement("Url");
            xmlElement2.AppendChild(doc.CreateTextNode(highLevelUrl));
            xmlName.AppendChild(xmlElement2);
            xmlReport.AppendChild(xmlName);

            //创建StatisticMode节点
            xmlReport.AppendChild(doc.CreateElement("StatisticMode"));

            //添加Report节点
            doc.DocumentElement.AppendChild(xmlReport);

            return doc;
        }

        /// <summary>
        /// 根据报表名、报表描述和上一级Url返回报表的Doc对象
        /// </summary>
        /// <param name="reportName">报表名</param>
        /// <param name="reportDesc">报表描述</param>
        /// <param name="highLevelUrl">上一级Url</param>
        /// <param name="statisticModeUrl">多维统计模型URL</param>
        /// <returns></returns>
        public XmlDocument GetRptXmlDoc(string reportName, string reportDesc,
            string highLevelUrl, string statisticModeUrl)
        {
            #region 生成报表文件
            /*
                <ReportList>
                    <Report>
                        <Name>aaa</Name>
                        <Comment>这个是一个举例报表！</Comment>
                        <Condition>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" valueType="Date" displayType="Date" valueRef=""></Variable>
                        </Condition>
                        <Sort>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" sort="ASC" displayStatistic="" statistic=""></Variable>
                        </Sort>
                        <Project>
                            <Variable table="HR_EM_ARCHIVES" field="FName" fieldName="员工姓名" statistic=""></Variable>
                            <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" statistic=""></Variable>
                        </Project>
                        <HighLevel>
                            <Url></Url>
                        </HighLevel>
                        <StatisticMode>
                            <Url>HRLabourCost/LC_EveryMonthTrend.aspx</Url>
                        </StatisticMode>
                    </Report>
                </ReportList>
             */
            #endregion

            //创建文档对象
            XmlDocument doc = new XmlDocument();
            // Same skeleton as the three-argument overload. The only difference is that
            // StatisticMode here carries a Url child holding statisticModeUrl instead of staying
            // empty.
            doc.LoadXml("<ReportList></ReportList>");

            //创建一个Report节点
            XmlElement xmlReport = doc.CreateElement("Report");
            string currentInfo = HRResource.GetCultureInfo().Name;
            xmlReport.SetAttribute("currentInfo", currentInfo);

            //创建Name节点，
            XmlElement xmlName = doc.CreateElement("Name");
            xmlName.AppendChild(doc.CreateTextNode(reportName));
            xmlReport.AppendChild(xmlName);

            //创建Comment节点
            xmlName = doc.CreateElement("Comment");
            xmlName.AppendChild(doc.CreateTextNode(reportDesc));
            xmlReport.AppendChild(xmlName);

            //创建Condition节点
            xmlReport.AppendChild(doc.CreateElement("Condition"));

            //创建Sort节点
            xmlReport.AppendChild(doc.CreateElement("Sort"));

            //创建Project节点
            xmlReport.AppendChild(doc.CreateElement("Project"));

            //创建HighLevel节点
            xmlName = doc.CreateElement("HighLevel");
            XmlElement xmlElement2 = doc.CreateElement("Url");
            xmlElement2.AppendChild(doc.CreateTextNode(highLevelUrl));
            xmlName.AppendChild(xmlElement2);
            xmlReport.AppendChild(xmlName);

            //创建StatisticMode节点
            xmlName = doc.CreateElement("StatisticMode");
            XmlElement xmlElement3 = doc.CreateElement("Url");
            xmlElement3.AppendChild(doc.CreateTextNode(statisticModeUrl));
            xmlName.AppendChild(xmlElement3);
            xmlReport.AppendChild(xmlName);

            //添加Report节点
            doc.DocumentElement.AppendChild(xmlReport);

            return doc;
        }

        /// <summary>
        /// 生成Condition结点没有附加条件的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeConditionElementWithoutAddedSet(XmlDocument doc, string reportName, string language)
        {
            // Condition fields for the unit statistic report. Unlike GetConditionElementDataTable,
            // this query applies no table-type or session filter and excludes no fixed field IDs;
            // it drops only ntext columns. The reference joins supply what MakeConditionVariable
            // needs for select lists. Placeholders take report name, then status.
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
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
									Where D.ReportName = ?
									And D.status = ?
                                    And A.DataType <> 'ntext'
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";
            DataTable dt;
            IDbDataParameter[] SqlParams = new IDbDataParameter[2];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // The status value comes from PublicEnumeration.ReportFieldMember.Status, the enum
            // shared with the employee report queries, not the PubReportFieldStatus enum used by
            // the training queries.
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.Condition);
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            #region Condition节点拼装

            /* 
             *  <Condition>
			        <Variable table="HM_Employees" field="ID" fieldName="员工ID" valueType="Varchar" displayType="Text" valueRef=""></Variable>
			        <Variable table="" field="" fieldName="条件符" valueType="Char" displayType="ConditionChar" valueRef="">
				        <Item text="并且"></Item>
				        <Item text="或者"></Item>
			        </Variable>
			        <Variable table="" field="" fieldName="开始符" valueType="Char" displayType="ConditionChar" valueRef="">
				        <Item text="("></Item>
			        </Variable>
			        <Variable table="" field="" fieldName="结束符" valueType="Char" displayType="ConditionChar" valueRef="">
				        <Item text=")"></Item>
			        </Variable>
			        <Variable table="" field="" fieldName="运算符" valueType="Char" displayType="ConditionChar" valueRef="">
				        <Item text="&lt;"></Item>
				        <Item text="&gt;"></Item>
				        <Item text="="></Item>
				        <Item text="&lt;="></Item>
				        <Item text="&gt;="></Item>
				        <Item text="&lt;&gt;"></Item>
				        <Item text="包含"></Item>
			        </Variable>
			        <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" valueType="Date" displayType="Date" valueRef=""></Variable>
			        <Variable table="HME_Employees" field="AreaID" fieldName="地域编码(HRFunction_bas)" valueType="Char" displayType="SelectTree" valueRef="OrgMng/ajax/BasicDataAjax.aspx?task=GetHFAreaSelectTree&parentID="></Variable>
		        </Condition>
             */

            //先拼装条件标志开始结束符号
            XmlElement xmlElement = doc.CreateElement("Condition");
            // A blank Variable comes first, then the option lists and pickers from
            // GetConditionString. No fixed variables from GetVariableString are included, so every
            // Variable after the blank one comes from the query below.
            xmlElement.InnerXml = @"
					<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
					" + GetConditionString(language);

            //添加主体
            foreach (DataRow dr in dt.Rows)
            {
                // Each call appends any option elements for the field before the field's own
                // Variable. A dropdown or referenced field therefore adds more than one node to
                // the Condition.
                MakeConditionVariable(doc, dr, xmlElement, language);
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 生成Sort结点没有附加条件的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeSortElementWithoutAddedSet(XmlDocument doc, string reportName, string language)
        {
            //查询字段集合
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType, 
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,A.InputType,A.Sequence_,C.Name
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ?
                                    And A.DataType <> 'ntext'
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";

            // Sort fields for the unit statistic report, read with the Sort status. No table-type,
            // session or field-ID filter applies beyond dropping ntext columns. Placeholders take
            // report name, then status.
            DataTable dt;
            IDbDataParameter[] SqlParams = new IDbDataParameter[2];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.Sort);
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            #region Sort节点拼装
            /* 
             * <Sort>
                   <Variable table="HM_Employees" field="ID" fieldName="员工内码" sort="ASC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="EmployeeID" fieldName="员工编码" sort="DESC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="DepartmentID" fieldName="所在部门(HRFunction_Bas)" sort="" displayStatistic="" statistic=""></Variable>
                </Sort>
             */
            XmlElement xmlElement = doc.CreateElement("Sort");
            // The blank Variable is the only fixed entry here. Query rows follow it, each starting
            // ascending with both statistic flags false.
            xmlElement.InnerXml = @"<Variable table="""" field="""" fieldName="""" sort="""" displayStatistic="""" statistic=""""></Variable>";

            foreach (DataRow dr in dt.Rows)
            {
                xmlElement.AppendChild(MakeSortVariable(doc, dr, language));
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 生成Project结点没有附加条件的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeProjectElementWithoutAddedSet(XmlDocument doc, string reportName, string language)
        {
            //查询字段集合
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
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
									Where D.ReportName = ?
                                    And A.DataType <> 'ntext'
									And D.status = ? 
									Order by C.FSequence,C.Name,A.Sequence_,A.Name ";

            // Project fields are read with the InField status; there is no separate project
            // status. Placeholders take report name, then status.
            DataTable dt;
            IDbDataParameter[] SqlParams = new IDbDataParameter[2];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.InField);
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            #region Project节点拼装
            /* 
             * <Project>
                   <Variable table="HM_Employees" field="EmployeeID" fieldName="员工编码" statistic=""></Variable>
                   <Variable table="HM_Employees" field="DepartmentID" fieldName="所在部门(HRFunction_Bas)" statistic=""></Variable>
                   <Variable table="HM_Employees" field="PositionID" fieldName="职位名称(HRFunction_Bas)" statistic=""></Variable>
                   <Variable table="HM_Employees" field="Sex" fieldName="性别(FunEnum)" statistic=""></Variable>
               </Project>
             */
            XmlElement xmlElement = doc.CreateElement("Project");

            // No fixed entries and no blank Variable are added: this Project holds only the query
            // rows, in the query's table and field order.
            foreach (DataRow dr in dt.Rows)
            {
                xmlElement.AppendChild(MakeProjectVariable(doc, dr, language));
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 得到Project节点元素数据表
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private DataTable GetProjectElementDataTable(string reportName, string language)
        {
            // strWhere narrows the tables by type according to the session, and multiTableOneId
            // stays null unless a third parameter is needed. The session is read through
            // HttpContext.Current, so this needs a live request. A SetMultiTableSingletonValue
            // that is not 'True' or 'False' in some letter case makes bool.Parse throw a
            // FormatException.
            string strWhere = "";
            string multiTableOneId = null;
            // First branch: a non-blank SelectedMultiTable keeps fill tables plus the one multi
            // table with that ID. Second branch: SetMultiTableSingletonValue set to true keeps
            // fill tables plus the multi tables in one fixed category. Otherwise only fill tables
            // are kept. Example: with a table ID in SelectedMultiTable, the result holds
            // fill-table fields and that table's fields, and none from other multi tables.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // The enum values are written into the text as integers. Only the table ID goes in
                // as a parameter, which is why the placeholder count rises to three in this
                // branch.
                strWhere = " And ( C.TableType = " + (int)HRMSTableType.FillTable + " Or (C.TableType=" + (int)HRMSTableType.MultiTable + " and C.id = ?)) ";
            }
            else if (HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
            {
                /*
                 * 过滤报表的时候用到，如果设置了过滤条件，表ID不属于单例表的，则全部不选出来，减少选出记录数，加快报表运行速度
                 */
                strWhere = @" And ( C.TableType = " + (int)HRMSTableType.FillTable + @" Or Exists(SELECT H.ID 
																											FROM HRMS_Tables H
																											Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																											Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																												And H.Tabletype = " + (int)HRMSTableType.MultiTable + @" and  H.ID = C.id )) ";
            }
            else
            {
                // Default filter: fill tables only, so multi-table fields appear only when one of
                // the two session keys above is set.
                strWhere = " And C.TableType = " + (int)HRMSTableType.FillTable + " ";
            }

            //查询字段集合
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,

										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,F.TableType As RefTableType,											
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


                                    And A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
                                    And A.ID <> '4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                    And A.DataType <> 'ntext'
									And D.status = ? " + strWhere + @" Order by C.FSequence,C.Name ,A.Sequence_,A.Name ";

            // The query also excludes two fixed field IDs and ntext columns, and it selects
            // RefTableType, which MakeProjectVariable copies into the refTableType attribute.
            // strWhere is placed after the status test, so its placeholder comes last.
            DataTable dt;
            // Two parameters normally, three when a multi table was selected. The order is report
            // name, status, then table ID, matching the placeholders once strWhere is appended
            // after the status test.
            IDbDataParameter[] SqlParams = new IDbDataParameter[multiTableOneId == null ? 2 : 3];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.InField);
            if (multiTableOneId != null)
            {
                SqlParams[2] = DbUtils.MakeNVarCharInParam("TableID", multiTableOneId, 50);
            }
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            // The rows are returned unchanged. The two project builders decide which of them
            // become Variables and which field moves to the front.
            return dt;
        }

        /// <summary>
        /// 生成Project结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeProjectElement(XmlDocument doc, string reportName, string language)
        {
            // BaseInfo.IsNeedCheckEmployeeDataRight chooses between two builders. One keeps every
            // queried field; the other passes each field through IsAppend, which looks up the
            // current user's table and field rights on first use.
            if (BaseInfo.IsNeedCheckEmployeeDataRight)
            {
                return MakeProjectElementCheckEmployeeDataRight(doc, reportName, language);
            }
            else
            {
                return MakeProjectElementNotCheckEmployeeDataRight(doc, reportName, language);
            }
        }

        /// <summary>
        /// 生成Project结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeProjectElementNotCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            // Rows arrive in table and field order under the session's table filter. One specific
            // field is moved to the front below before the rest are appended.
            DataTable dt = GetProjectElementDataTable(reportName, language);

            #region Project节点拼装

            XmlElement xmlElement = doc.CreateElement("Project");

            // The fixed column entries from GetProjectString go in first. Because InnerXml
            // replaces all children, it has to be set before the insert and the appends that
            // follow.
            xmlElement.InnerXml = GetProjectString(language);

            // DataTable.Select filters the rows in memory by the expression. The ID here is the
            // same one that MakeProjectVariable always marks checked.
            DataRow[] drArr = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");

            if (drArr.Length > 0)
            {
                // Inserting before the first child puts this field ahead of even the fixed
                // GetProjectString entries. If Project had no children, FirstChild would be null,
                // and InsertBefore with a null reference node appends instead.
                xmlElement.InsertBefore(MakeProjectVariable(doc, drArr[0], language), xmlElement.FirstChild);

                // Removing the row from dt keeps the loop below from adding the same field a
                // second time. Only the first match is moved; any further row with that ID would
                // stay in dt and be appended in order.
                dt.Rows.Remove(drArr[0]);
            }

            foreach (DataRow dr in dt.Rows)
            {
                xmlElement.AppendChild(MakeProjectVariable(doc, dr, language));
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// Same as the unchecked project builder, except that each remaining row is kept only when
        /// IsAppend allows its table and field for the current user. The fixed GetProjectString
        /// entries are never filtered.
        /// </summary>
        private XmlElement MakeProjectElementCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            DataTable dt = GetProjectElementDataTable(reportName, language);

            #region Project节点拼装

            XmlElement xmlElement = doc.CreateElement("Project");

            xmlElement.InnerXml = GetProjectString(language);

            DataRow[] drArr = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");

            if (drArr.Length > 0)
            {
                // The front field is inserted without the IsAppend test that the loop applies to
                // the other rows, and it is removed from dt so the loop does not see it again.
                xmlElement.InsertBefore(MakeProjectVariable(doc, drArr[0], language), xmlElement.FirstChild);
                dt.Rows.Remove(drArr[0]);
            }

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                // The right checks key on system table and field names; display names and field
                // IDs play no part in the decision.
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // The first call builds the table right helper, and the field right helper when
                // needed, for this instance. Later rows reuse them, so the user lookup is not
                // repeated per field.
                if (IsAppend(sysTableName, sysFieldName))
                {
                    xmlElement.AppendChild(MakeProjectVariable(doc, dr, language));
                }
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 得到Condition结点数据表
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="reportName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private DataTable GetConditionElementDataTable(XmlDocument doc, string reportName, string language)
        {
            // Same session-driven table filter as GetProjectElementDataTable: the selected multi
            // table, the multi tables of one fixed category, or fill tables only. The same
            // bool.Parse rule applies to SetMultiTableSingletonValue.
            string strWhere = "";
            string multiTableOneId = null;
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                strWhere = " And ( C.TableType = " + (int)HRMSTableType.FillTable + " Or (C.TableType=" + (int)HRMSTableType.MultiTable + " and C.id = ?)) ";
            }
            else if (HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
            {
                /*
                 * 过滤报表的时候用到，如果设置了过滤条件，表ID不属于单例表的，则全部不选出来，减少选出记录数，加快报表运行速度
                 */
                strWhere = @" And ( C.TableType = " + (int)HRMSTableType.FillTable + @" Or Exists(SELECT H.ID 
																											FROM HRMS_Tables H
																											Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																											Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																												And H.Tabletype = " + (int)HRMSTableType.MultiTable + @" and  H.ID = C.id )) ";
            }
            else
            {
                // Each branch ends strWhere with a space. The query text adds none before 'Order
                // by', so that space keeps the clause from running into the previous token.
                strWhere = " And C.TableType = " + (int)HRMSTableType.FillTable + " ";
            }
            //查询字段集合
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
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
                                    AND A.ID <> 'BA67FADA-E67A-46AF-9E02-CB5D0CD13281'
                                    AND A.ID <> 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
									And D.ReportName = ?
									And D.status = ? " + strWhere + "Order by C.FSequence,C.Name,A.Sequence_,A.Name ";
            // This query excludes four fixed field IDs, more than the sort and project queries,
            // but it does not drop ntext columns. Such columns reach MakeConditionVariable and
            // receive valueType 'text'.
            DataTable dt;
            // The parameter order is report name, status, then the optional table ID. The two
            // placeholders in the main WHERE come first and the one inside strWhere comes last.
            IDbDataParameter[] SqlParams = new IDbDataParameter[multiTableOneId == null ? 2 : 3];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.Condition);
            if (multiTableOneId != null)
            {
                SqlParams[2] = DbUtils.MakeNVarCharInParam("TableID", multiTableOneId, 50);
            }
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            return dt;
        }

        /// <summary>
        /// 生成Condition结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeConditionElement(XmlDocument doc, string reportName, string language)
        {
            // BaseInfo.IsNeedCheckEmployeeDataRight decides whether condition fields are filtered
            // through IsAppend. The fixed fragments are the same either way.
            if (BaseInfo.IsNeedCheckEmployeeDataRight)
            {
                return MakeConditionElementCheckEmployeeDataRight(doc, reportName, language);
            }
            else
            {
                return MakeConditionElementNotCheckEmployeeDataRight(doc, reportName, language);
            }
        }

        /// <summary>
        /// 生成Condition结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeConditionElementNotCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            // Reads the condition fields under the session's table filter. The Condition is then
            // built from three fixed parts followed by one Variable, plus its option elements, for
            // each row.
            DataTable dt = GetConditionElementDataTable(doc, reportName, language);

            #region Condition节点拼装
            /* 

                      <Condition>
                          <Variable table="HM_Employees" field="ID" fieldName="员工ID" valueType="Varchar" displayType="Text" valueRef=""></Variable>
                          <Variable table="" field="" fieldName="或者" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="并且"></Item>
                              <Item text="或者"></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="("></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text=")"></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="&lt;"></Item>
                              <Item text="&gt;"></Item>
                              <Item text="="></Item>
                              <Item text="&lt;="></Item>
                              <Item text="&gt;="></Item>
                              <Item text="&lt;&gt;"></Item>
                              <Item text="包含"></Item>
                          </Variable>
                          <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" valueType="Date" displayType="Date" valueRef=""></Variable>
                          <Variable table="HME_Employees" field="AreaID" fieldName="地域编码(HRFunction_bas)" valueType="Char" displayType="SelectTree" valueRef="OrgMng/ajax/BasicDataAjax.aspx?task=GetHFAreaSelectTree&parentID="></Variable>
                      </Condition>
                    */

            //先拼装条件标志开始结束符号
            XmlElement xmlElement = doc.CreateElement("Condition");
            // Order of the fixed parts: one blank Variable, the built-in employee variables from
            // GetVariableString, then the option lists and pickers from GetConditionString. Both
            // the built-in variables and the database fields refer to those lists through
            // valueRef.
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>");
            sb.Append(GetVariableString(language));
            sb.Append(GetConditionString(language));

            // InnerXml parses the combined text in one step and replaces any children. It has to
            // be set before the rows are added, and it throws if the combined fragments are not
            // well-formed XML.
            xmlElement.InnerXml = sb.ToString();

            foreach (DataRow dr in dt.Rows)
            {
                MakeConditionVariable(doc, dr, xmlElement, language);
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 生成Condition结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeConditionElementCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            // Identical to the unchecked condition builder up to the fixed parts. The difference
            // is that each database row must pass IsAppend before it is added.
            DataTable dt = GetConditionElementDataTable(doc, reportName, language);

            #region Condition节点拼装
            /* 

                      <Condition>
                          <Variable table="HM_Employees" field="ID" fieldName="员工ID" valueType="Varchar" displayType="Text" valueRef=""></Variable>
                          <Variable table="" field="" fieldName="或者" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="并且"></Item>
                              <Item text="或者"></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="("></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text=")"></Item>
                          </Variable>
                          <Variable table="" field="" fieldName="" valueType="Char" displayType="ConditionChar" valueRef="">
                              <Item text="&lt;"></Item>
                              <Item text="&gt;"></Item>
                              <Item text="="></Item>
                              <Item text="&lt;="></Item>
                              <Item text="&gt;="></Item>
                              <Item text="&lt;&gt;"></Item>
                              <Item text="包含"></Item>
                          </Variable>
                          <Variable table="HR_EM_MOV" field="FBeginDate" fieldName="调动生效日期" valueType="Date" displayType="Date" valueRef=""></Variable>
                          <Variable table="HME_Employees" field="AreaID" fieldName="地域编码(HRFunction_bas)" valueType="Char" displayType="SelectTree" valueRef="OrgMng/ajax/BasicDataAjax.aspx?task=GetHFAreaSelectTree&parentID="></Variable>
                      </Condition>
                    */

            //先拼装条件标志开始结束符号
            XmlElement xmlElement = doc.CreateElement("Condition");
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>");
            sb.Append(GetVariableString(language));
            sb.Append(GetConditionString(language));

            xmlElement.InnerXml = sb.ToString();

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // A row that fails is skipped entirely. Its option elements are not added either,
                // because MakeConditionVariable is what creates them.
                if(IsAppend(sysTableName, sysFieldName))
                {
                    MakeConditionVariable(doc, dr, xmlElement, language);
                }
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 得到Sort结点数据表
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="reportName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private DataTable GetSortElementDataTable(XmlDocument doc, string reportName, string language)
        {
            // Same three-way session filter. This query reads the Sort status, drops ntext and the
            // two fixed field IDs, and selects no reference columns because sort entries never use
            // them.
            string strWhere = "";
            string multiTableOneId = null;
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                strWhere = " And ( C.TableType = " + (int)HRMSTableType.FillTable + " Or (C.TableType=" + (int)HRMSTableType.MultiTable + " and C.id = ?)) ";
            }
            else if (HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
            {
                /*
                 * 过滤报表的时候用到，如果设置了过滤条件，表ID不属于单例表的，则全部不选出来，减少选出记录数，加快报表运行速度
                 */
                strWhere = @" And ( C.TableType = " + (int)HRMSTableType.FillTable + @" Or Exists(SELECT H.ID 
																											FROM HRMS_Tables H
																											Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																											Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																												And H.Tabletype = " + (int)HRMSTableType.MultiTable + @" and  H.ID = C.id ))  ";
            }
            else
            {
                // Default: fill tables only, as in the condition and project queries.
                strWhere = " And C.TableType = " + (int)HRMSTableType.FillTable + " ";
            }
            //查询字段集合
            string strSql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
										A.sys_field_name_ As FieldSysName, A.DataType, 
										A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,A.InputType,A.Sequence_,C.Name 
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
                                    And A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
                                    And A.ID <> '4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                    And A.DataType <> 'ntext'
									And D.status = ? " + strWhere + " Order by C.FSequence,C.Name,A.Sequence_,A.Name ";

            DataTable dt;
            // Two or three parameters in placeholder order: report name, status, then the optional
            // table ID used inside strWhere.
            IDbDataParameter[] SqlParams = new IDbDataParameter[multiTableOneId == null ? 2 : 3];
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.Sort);
            if (multiTableOneId != null)
            {
                SqlParams[2] = DbUtils.MakeNVarCharInParam("TableID", multiTableOneId, 50);
            }
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

            return dt;
        }

        /// <summary>
        /// 生成Sort结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeSortElement(XmlDocument doc, string reportName, string language)
        {
            // BaseInfo.IsNeedCheckEmployeeDataRight decides whether database sort fields are
            // filtered through IsAppend; the fixed sort entries appear in both cases.
            if (BaseInfo.IsNeedCheckEmployeeDataRight)
            {
                return MakeSortElementCheckEmployeeDataRight(doc, reportName, language);
            }
            else
            {
                return MakeSortElementNotCheckEmployeeDataRight(doc, reportName, language);
            }
        }

        /// <summary>
        /// 生成Sort结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeSortElementNotCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            // Reads the sort fields under the session's table filter, then appends one sort
            // Variable per row after the fixed entries.
            DataTable dt = GetSortElementDataTable(doc, reportName, language);

            #region Sort节点拼装
            /* 
             * <Sort>
                   <Variable table="HM_Employees" field="ID" fieldName="员工内码" sort="ASC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="EmployeeID" fieldName="员工编码" sort="DESC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="DepartmentID" fieldName="所在部门(HRFunction_Bas)" sort="" displayStatistic="" statistic=""></Variable>
                </Sort>
             */
            XmlElement xmlElement = doc.CreateElement("Sort");

            // Fixed sort entries come first, including the three order-code entries preset with
            // statistics on. Database fields follow with statistics off.
            xmlElement.InnerXml = GetSortString(language);

            foreach (DataRow dr in dt.Rows)
            {
                xmlElement.AppendChild(MakeSortVariable(doc, dr, language));
            }

            return xmlElement;
            #endregion
        }

        /// <summary>
        /// 生成Sort结点的Xml对象
        /// </summary>
        /// <param name="doc">报表的Xml对象</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="language">类型，中文或英文</param>
        /// <returns></returns>
        private XmlElement MakeSortElementCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            // Same as the unchecked sort builder except that database rows must pass IsAppend. The
            // fixed entries from GetSortString are never filtered.
            DataTable dt = GetSortElementDataTable(doc, reportName, language);

            #region Sort节点拼装
            /* 
             * <Sort>
                   <Variable table="HM_Employees" field="ID" fieldName="员工内码" sort="ASC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="EmployeeID" fieldName="员工编码" sort="DESC" displayStatistic="" statistic=""></Variable>
                   <Variable table="HM_Employees" field="DepartmentID" fieldName="所在部门(HRFunction_Bas)" sort="" displayStatistic="" statistic=""></Variable>
                </Sort>
             */
            XmlElement xmlElement = doc.CreateElement("Sort");

            xmlElement.InnerXml = GetSortString(language);

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // Only rows the current user may see become sort options; a rejected field cannot
                // be chosen for ordering.
                if (IsAppend(sysTableName, sysFieldName))
                {
                    xmlElement.AppendChild(MakeSortVariable(doc, dr, language));
                }
            }

            return xmlElement;
            #endregion
        }

        ///<summary>
        /// 是否可以添加
        /// </summary>
        /// <param name="sysTableName">表（系统名称）</param>
        /// <param name="sysFieldName">表的字段（系统名称）</param>
        /// <returns></returns>
        private bool IsAppend(string sysTableName, string sysFieldName)
        {
            // Decides first by the table right. 'No' rejects every field of the table, 'NeedNot'
            // accepts every field, and 'Yes' sends the field to a per-field test. Example: for
            // HM_Employees with right 'Yes', Status is accepted through the exempt list without a
            // field-right lookup, while a field not in that list needs FieldRightHelper.HasRight
            // to be true.
            TableRight.TableRightType rightType = TableRightHelper.GetRightType(sysTableName);
            switch (rightType)
            {
                case TableRight.TableRightType.Yes:
                    // The key is table, '#', field, matching how IsNotNeedToCheckRight stores its
                    // entries. The lookup is case-sensitive because the dictionary uses the
                    // default ordinal string comparer, so 'hm_employees#status' would not match.
                    if (IsNotNeedToCheckRight.ContainsKey(sysTableName + "#" + sysFieldName))
                    {
                        return true;
                    }
                    else if (FieldRightHelper.HasRight(sysTableName, sysFieldName))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // The exempt list is consulted only under 'Yes'. It does not grant a field whose
                // table the user has no right to.
                case TableRight.TableRightType.No:
                    return false;
                case TableRight.TableRightType.NeedNot:
                    return true;
                // Any right type not listed is treated as no access.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 指定不进行权限检查的字段集合
        /// </summary>
        /// <remarks>自助申请报表不用再进行权限的检查</remarks>
        public static Dictionary<string, string> IsNotNeedToCheckRight
        {
            get
            {
                // Built on first access and kept in the static field for the rest of the process.
                // Afterwards every instance and every user shares the same entries.
                if (ReportXmlDoc._isNotNeedToCheckRight == null)
                {
                    _isNotNeedToCheckRight = new Dictionary<string, string>();
                    // Adding a key here lets IsAppend accept that field whenever its table right
                    // is 'Yes', without asking the field right helper.
                    _isNotNeedToCheckRight.Add("HM_Employees#Status", null);       //状态
                    _isNotNeedToCheckRight.Add("HM_Employees#DimissionTime", null); //离职日期
                    _isNotNeedToCheckRight.Add("HM_Employees#RetirementDate", null);//退休日期
                    _isNotNeedToCheckRight.Add("HM_Employees#FUnPostDate", null);   //待岗日期
                    _isNotNeedToCheckRight.Add("HM_Employees#ReInPosType", null);   //复职类型
                    _isNotNeedToCheckRight.Add("HR_EM_PositionPropertyHistory#FPositionName", null); //职位
                    _isNotNeedToCheckRight.Add("HR_EM_PositionPropertyHistory#FUnitFullName", null); //所在行政组织
                }
                return ReportXmlDoc._isNotNeedToCheckRight;
            }
        }

        /// <summary>
        /// 获取表权限
        /// </summary>
        public TableRight TableRightHelper
        {
            get
            {
                // Created once per instance. Reading CurrentEmployee runs a user lookup query, so
                // caching the helper avoids repeating that query for every field checked.
                if (_tableRightHelper == null)
                {
                    _tableRightHelper = new TableRight(CurrentEmployee.ID);
                }
                return _tableRightHelper;
            }
        }
        /// <summary>
        /// 获取字段权限
        /// </summary>
        public FieldRight FieldRightHelper
        {
            get
            {
                // Same lazy pattern as TableRightHelper, with its own CurrentEmployee lookup on
                // first use. The table and field helpers are built independently and may each
                // trigger one query.
                if (_fieldRightHelper == null)
                {
                    _fieldRightHelper = new FieldRight(CurrentEmployee.ID);
                }
                return _fieldRightHelper;
            }
        }
        /// <summary>
        /// 获取当前登录雇员
        /// </summary>
        public static Employee CurrentEmployee
        {
            get
            {
                DataTable dTable;
                // Uses the request's authenticated user name, so it needs HttpContext.Current and
                // a user. Nothing is cached: every read of this property runs the query again.
                string userName = HttpContext.Current.User.Identity.Name;
                // Joins the user account to its employee record and returns all employee columns
                // plus the user's ID as Userid. The account name is passed as an nvarchar of
                // length 50.
                string sql = @"SELECT B.*,A.ID AS Userid
									FROM HRMS_Users A
									Inner Join HM_Employees B On A.FEmpID = B.EM_ID
									Where A.Account = ?";
                DbUtils.RunSelectCommand(sql, out dTable, DbUtils.MakeNVarCharInParam("Account", userName, 50));
                // When an account matches, the first row builds the Employee. With no match, an
                // Employee constructed from Guid.Empty is returned instead of null, so callers
                // such as the right helpers always receive an object.
                if (dTable.Rows.Count > 0)
                {
                    return new Employee(dTable.Rows[0]);
                }
                else
                {
                    return new Employee(Guid.Empty);
                }
            }
        }
        #region 构建条件字段XML
        /// <summary>
        /// 构建变量XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="parentElem">父节点</param>
        /// <param name="language"></param>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem,string language)
        {
            // Creates one condition Variable for a field row. Besides setting attributes, it may
            // append option elements directly to parentElem, and it appends the Variable itself
            // last. In the output, a field's options therefore come before its Variable.
            XmlElement xmlElem = doc.CreateElement("Variable");
            xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            String Name;//根据资料集选择语言版本
            // Display name by language: 'en' takes Name_En, 'zh-cht' takes Name_CHT, and anything
            // else takes Name. The value is compared lower-cased, so the culture name 'zh-CHT'
            // matches.
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            if (dr == null)
            {
                xmlElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                //FieldName:int/string
                SqlDbType type;
                // Enum.TryParse with ignoreCase maps DataType text such as 'nvarchar' to
                // SqlDbType.NVarChar. Text that names no SqlDbType member becomes Variant and
                // falls to the default 'string'. Examples: 'datetime' gives 'datetime', 'money'
                // gives 'numeric', 'uniqueidentifier' gives 'Guid', and 'float' parses but has no
                // case, so it gives 'string'.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out type)) type = SqlDbType.Variant;
                switch (type)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        xmlElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        xmlElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        // These two character fields are matched by ID and given valueType 'Guid',
                        // even though their column type would otherwise give 'string'.
                        if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")//身份证类型
                        {
                            xmlElem.SetAttribute("valueType", "Guid");
                            // This break leaves the switch, so the 'string' assignment below is
                            // skipped for the two fields above.
                            break;
                        }
                        xmlElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        xmlElem.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        xmlElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Image:
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        // Image, ntext and text columns get 'text'. They reach this case only from
                        // queries that keep ntext, such as GetConditionElementDataTable and the
                        // training condition query.
                        xmlElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.Bit:
                        xmlElem.SetAttribute("valueType", "bit");
                        break;
                    default:
                        xmlElem.SetAttribute("valueType", "string");
                        break;
                }
            }
            //是否启用Select
            switch (dr["ID"].ToString().ToUpper())
            {
                // displayType and valueRef are chosen by field ID first. Known fields get a fixed
                // picker or select list whose name must match an element in GetConditionString,
                // such as UnitTree or Select_Health. IDs are compared upper-cased, so the case
                // labels must be upper-case.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1"://单位职阶
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "51C8538A-A616-4DC7-B03F-581196CC619F"://所属部门
                case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B"://试用期部门
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "UnitTree");
                    break;
                case "198D6B22-77D4-4304-9997-622E254C6072"://所属岗位
                case "C360A2DF-CC20-4A33-8710-C5F798A99694"://试用期岗位
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0"://是否派遣
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4"://国籍
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963"://健康状况
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E"://婚姻状况
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16"://工时类别
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE"://职务
                case "144E664C-3805-4D03-B0A1-5CB49C906727"://原职务
                    // Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1"://血型
                    // Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB"://退休类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD"://离职类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1"://辞退类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79"://合同类型
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "ContractCategoryTree");
                    break;
                // Both position type fields, this one and the next, share the PositionTypeTree
                // picker and so offer the same choices.
                case "03490E78-5FF8-4C80-8A46-727AEE6979CD"://所属职位类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                case "4AC748D1-D2DB-4F02-A5C1-02536A964F23"://原职位类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205"://成本中心
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "CostCenterTree");
                    break;
                // For this field the list is not in the fixed strings. valueRef is the reference
                // table name joined to the reference field name, and GetOptionSelectNode appends
                // option elements with exactly that element name, so the two must stay in step.
                case "B3E7DC3F-8C43-43D0-A18B-EE71F04558B3"://请假类型
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString());
                    GetOptionSelectNode(doc, dr, parentElem);
                    break;
                default:
                    // For fields without a reference field: a field named isdefaultsingletonvalue
                    // or any bit column gets the shared yes/no list; other dropdowns get their own
                    // option elements; everything else is free input with empty displayType and
                    // valueRef.
                    if (dr["RefFieldSysName"] == System.DBNull.Value)
                    {
                        // FieldSysName is compared trimmed and lower-cased, so
                        // 'IsDefaultSingletonValue' in any letter case matches.
                        if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                        {
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            break;
                        }
                        //如果是输入并且不是日期，就是下拉列表 date的inputtype可能是dropdownlist不知道为什么。。
                        if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                        {
                            // 'inputtype' differs in case from the selected InputType column.
                            // DataRow lookup by column name ignores case as long as no two columns
                            // differ only in case, so the column is found.
                            if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                xmlElem.SetAttribute("displayType", "select");
                                xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                break;
                            }
                            xmlElem.SetAttribute("displayType", "select");
                            // Example: TableSysName 'HM_Employees' with FieldSysName 'Sex' gives
                            // valueRef 'HM_EmployeesSex'. MakeInputOptionSelectNode then writes
                            // each option as an element of that name under the same Condition,
                            // which is how the Variable finds its list.
                            xmlElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            //取出自由输入选项
                            MakeInputOptionSelectNode(doc, dr, parentElem);
                            break;
                        }
                        // A bit column without the dropdown input type still gets the yes/no
                        // select, the same result as a bit dropdown above.
                        if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                        {
                            //inptype会应该dropdownlist的不知道为什么
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            break;
                        }
                        // Plain input: both attributes are written but left empty, so every
                        // condition Variable carries displayType and valueRef.
                        xmlElem.SetAttribute("displayType", string.Empty);
                        xmlElem.SetAttribute("valueRef", string.Empty);
                    }
                    else
                    {
                        //检查数据字典对应字段名对应的RefTable是否存在代码库中
                        if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            // A referenced field gets a select list only when its referenced table
                            // belongs to one of the code categories tested by IsExistFieldInCode.
                            // That costs one query per such row, plus MakeSelectNode's own read of
                            // the options.
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // A reference to any other table leaves the field as free input with
                            // empty displayType and valueRef.
                            xmlElem.SetAttribute("displayType", string.Empty);
                            xmlElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }
            // Appended after any option elements that the branches above created for this field.
            parentElem.AppendChild(xmlElem);
        }
        /// <summary>
        /// 检查数据字典对应字段名对应的RefTable是否存在代码库中
        /// [附加列表：附加]结构分类成员表
        /// [字典列表：公共]-公共类别库 
        /// </summary>
        /// <param name="tableSysName"></param>
        /// <returns></returns>
        private Boolean IsExistFieldInCode(string tableSysName)
        {
            // Returns true when the table with this system name belongs to any of three fixed
            // categories. The name is matched through a parameter, and any number of matching rows
            // counts as a yes.
            DataTable dt;
            string sql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
            return dt.Rows.Count > 0;
        }
        /// <summary>
        /// 构建Select
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // 先取出refTable的name和value
            string textNode = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            //如果有Select节点有业务类型，将它拼入tablename
            string refTableSysName = dr["RefTableSysName"].ToString();
            // A DBNull business type gives an empty string from ToString, so the suffix is added
            // only when a real value exists. Example: reference table 'T' with business type 'B'
            // is passed on as 'T!B'.
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                refTableSysName = refTableSysName + "!" + dr["FBusinessTypeID"].ToString();
            }
            // Options come from TableDB using the combined table name, the display field and the
            // value field. Each result row must have ID and Name columns, which become value and
            // text.
            DataTable dtOption = TableDB.GetRefFieldDataTable(refTableSysName, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                // The element name is the field's table name joined to its field name, the same
                // string MakeConditionVariable writes to valueRef for this field.
                xmlElemOption = doc.CreateElement(textNode);
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["ID"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["Name"].ToString());
                parentElem.AppendChild(xmlElemOption);

            }
        }
        #endregion
        #region 构建排序字段XML
        /// <summary>
        /// 构建排序变量XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="language"></param>
        private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr, string language)
        {
            // Builds a sort Variable with only table, field and display name from the row. Order
            // starts ascending and both statistic flags start false, so no database field is
            // preset for statistics.
            XmlElement xmlElem = doc.CreateElement("Variable");
            xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            String Name;//根据资料集选择语言版本
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            xmlElem.SetAttribute("sort", "ASC");
            xmlElem.SetAttribute("displayStatistic", "false");            
            xmlElem.SetAttribute("statistic","false");
            return xmlElem;
        }
        #endregion
        #region 构建选择字段XML
        /// <summary>
        /// 构建选择字段XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="language"></param>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            // Builds a project Variable: reference attributes describing how the field's value is
            // displayed, a localised field name, and whether the column starts checked.
            XmlElement xmlElem = doc.CreateElement("Variable");
            //生效
            if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                // A field named isdefaultsingletonvalue ignores its own reference columns and
                // points at HR_Base_PublicCode.FEnum with a fixed business type and refTableType
                // 0. Its stored values are then shown through the public code table.
                xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlElem.SetAttribute("refTable", "HR_Base_PublicCode");
                xmlElem.SetAttribute("refField", "FEnum");
                xmlElem.SetAttribute("refTableType", "0");
                // This switch reads the culture name directly and compares with case. Only
                // 'zh-CHS', 'zh-CHT' and 'en' match exactly; any other name, such as 'en-US',
                // falls to FName.
                switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        xmlElem.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        xmlElem.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        xmlElem.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        xmlElem.SetAttribute("showField", "FName");
                        break;
                }
                xmlElem.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
            }
            else
            {
                // Other fields copy their reference columns from the row. The row must carry a
                // RefTableType column, which GetProjectElementDataTable selects.
                xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlElem.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
                xmlElem.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
                xmlElem.SetAttribute("refTableType", dr == null ? string.Empty : dr["RefTableType"].ToString());
                //代码库类型 显示名字
                if (dr["RefTableSysName"].ToString().ToLower().Trim() == "hr_base_publiccode" && dr["RefDisplayFieldSysName"].ToString().ToLower().Trim() == "fname")
                {
                    // A public-code reference displayed by FName is switched to the column for the
                    // current culture, for example FName_EN for 'en'. References to other display
                    // fields keep the display field from the row.
                    switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name)
                    {
                        case "zh-CHS":
                            xmlElem.SetAttribute("showField", "FName");
                            break;
                        case "zh-CHT":
                            xmlElem.SetAttribute("showField", "FName_CHT");
                            break;
                        case "en":
                            xmlElem.SetAttribute("showField", "FName_EN");
                            break;
                        default:
                            xmlElem.SetAttribute("showField", "FName");
                            break;
                    }
                }
                else
                {
                    xmlElem.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
                }
                xmlElem.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            }
            String Name;//根据资料集选择语言版本
            // fieldName follows the lower-cased language argument, while showField above follows
            // the culture name with case, so the two use separate matching rules.
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            #region 选择字段的，该字段应该自动勾选上
            // Four field IDs always start checked, whatever the session holds. Any other field
            // starts checked only when the session's SelectedMultiTable equals the field's
            // TableID, compared upper-cased, with the session value also trimmed.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "5C5420A1-CBC6-4263-AD63-0E801A3511A9"://雇员姓名
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0"://是否派遣
                case "8762B980-A695-4C87-8BF3-B21060D8C920"://归属代码,
                case "0314703F-843C-46F1-8887-DF363372523A":// 离职日期
                    xmlElem.SetAttribute("checked", "true");
                    break;
                default:
                    //如果是页面单视图中来   且选中菜单是本字段所在的资料集的话
                    if (System.Web.HttpContext.Current.Session["SelectedMultiTable"] != null)
                    {
                        string SelectTableId = System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString();
                        if (SelectTableId.ToUpper().Trim() == dr["TableID"].ToString().ToUpper())
                        {
                            xmlElem.SetAttribute("checked", "true");
                        }
                        else
                        {
                            xmlElem.SetAttribute("checked", "false");
                        }
                    }
                    else
                    {
                        xmlElem.SetAttribute("checked", "false");
                    }
                    break;
            }
            #endregion
            return xmlElem;
        }
        /// <summary>
        /// 构建InputOptionSelect
        /// </summary>
        /// <param name="doc">document</param>
        /// <param name="dr">数据行</param>
        /// <param name="parentElem">父节点</param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            //Option
            BusinessFacade.BaseSystem.TableFactory tableDB = new BusinessFacade.BaseSystem.TableFactory();
            // The element name follows the same table-plus-field rule as valueRef in
            // MakeConditionVariable's dropdown branch, so the options and the Variable stay
            // linked.
            string textNode = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // The row's id must be a GUID string, or new Guid throws a FormatException. Each
            // option row supplies FieldValue and Text_, written as value and text.
            DataTable dtOption = tableDB.GetOptions(new Guid(dr["id"].ToString()));
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                xmlElemOption = doc.CreateElement(textNode);
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["FieldValue"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["Text_"].ToString());
                parentElem.AppendChild(xmlElemOption);
            }
        }

        /// <summary>
        /// Adds the holiday type list as option elements for the leave type field. The row supplies
        /// only the element name, reference table plus reference field; the options come from
        /// GetHolidayType's FID and FName columns.
        /// </summary>
        private void GetOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            //Option
            BusinessFacade.BaseSystem.TableFactory tableDB = new BusinessFacade.BaseSystem.TableFactory();
            string textNode = dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString();

            DataTable dtOption = tableDB.GetHolidayType();
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                xmlElemOption = doc.CreateElement(textNode);
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["FID"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["FName"].ToString());
                parentElem.AppendChild(xmlElemOption);
            }
        }
        #endregion

        /// <summary>
        /// Returns the option lists and picker definitions that condition Variables point to
        /// through valueRef. It is appended to every Condition this class fills from the database,
        /// so all names used in valueRef must exist in each language block.
        /// </summary>
        private string GetConditionString(string language)
        {
            // Same language rule as the other builders: 'en', 'zh-cht', otherwise the simplified
            // Chinese block returned after the switch.
            switch (language.ToLower())
            {
                case "en":
                    // The Select_* elements give an option's value and its display text. In the
                    // status, pass and attendance lists, the value is the displayed word itself,
                    // so a filter built from these options compares against language-specific
                    // words. For example, an English user picks "Ongoing" and a Traditional
                    // Chinese user picks "進行中". ScoreGrade ("000" to "003"), SendDown,
                    // MarridStatus, Health and IsDefaultSingletonValue instead use the same codes
                    // in every language, so only their text is translated. In this block, IsPass
                    // "Unpassed" shows "Not Passed", so value and text differ for that one option.
                    // The *Tree elements give a picker page url, a dialog title and a window
                    // feature string. Ampersands in the urls are written as &amp; because the text
                    // is XML; parsing it yields plain '&' query separators. The urls, InParam
                    // values and feature strings are the same in all three blocks; only the titles
                    // change.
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

                // The same elements as the English block but in a different order, with
                // Select_IsDefaultSingletonValue placed after the attendance list. Element names,
                // not position, are what valueRef refers to.
                case "zh-cht":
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

            }
            // Simplified Chinese default, with the same element set and urls as the other two
            // blocks.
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
        }

        /// <summary>
        /// Returns the fixed column entries placed at the head of the employee report's Project,
        /// ahead of database fields. Entries come from v_Report_StatInfo,
        /// v_HR_ReportOrgPostionEmployee and v_HR_PositionPropertyLongevity. The status entry also
        /// carries its own reference table, display field and column width.
        /// </summary>
        private string GetProjectString(string language)
        {
            
            // There is no default case: English and Traditional Chinese return inside the switch,
            // and every other language reaches the simplified block after it.
            switch (language.ToLower())
            {
                case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" checked=""false""></Variable> 
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""Professional Title"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""Employee Status""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years(Month)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belong To Unit Full Name"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""Mnemonic Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""Org. Structure Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>                              
                            <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""Hire Unit Full Name"" checked=""false"" ></Variable>
							";
                // Traditional Chinese labels for the fixed employee report columns.
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" checked=""false"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" checked=""false""></Variable>  
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""員工狀態""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資(月)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" checked=""true"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""組織單元助記碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""組織架構碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>                            
                            <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""錄用組織單元全稱"" checked=""false"" ></Variable>
							";
            }
            // Simplified Chinese labels, returned for every language other than 'en' and 'zh-cht'.
            return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""员工状态""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资(月)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" checked=""true"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""组织单元助记码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""组织架构码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""录用组织单元全称"" checked=""false"" ></Variable> 
							";
        }

        /// <summary>
        /// Returns the built-in employee condition variables placed after the blank Variable in
        /// GetXmlDoc's Condition. Every valueRef here, such as JobTree, GradeTree, UnitTree or
        /// PositionTypeTree, is an element GetConditionString adds to the same Condition. Several
        /// subjects appear twice, once by ID with a picker and once by name as free text, for
        /// example JobID and JobName.
        /// </summary>
        private string GetVariableString(string language)
        {
            // Same language choice as the other builders, with the simplified Chinese block
            // returned after the switch.
            switch (language.ToLower())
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
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""Job Rank order number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belong To Unit Full Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""Employment Unit"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""Position Type Name"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
                // Traditional Chinese block with the same fields, value types and pickers as the
                // English block.
                case "zh-cht":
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
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""錄用組織單元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""職位分類屬性名稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
            }
            // Simplified Chinese default for the built-in employee condition variables.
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
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""录用组织单元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""职位分类属性名称"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
        }

        /// <summary>
        /// 获取排序字段
        /// </summary>
        private string GetSortString(string language)
        {
            // Unlike the other builders, this switch has its own default case. In every block, the
            // position, company and department order-code entries start with displayStatistic and
            // statistic true, and all other entries start false.
            switch (language.ToLower())
            {
                case "en":
                    // English labels. Company and department are listed by their order-code
                    // columns, so sorting on them follows those codes.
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
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belonging Organization Unit Full Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""Position"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""Company"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""Department"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";

                // Traditional Chinese labels for the same sort entries and flags.
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""職位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""公司"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""部門"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
                // Simplified Chinese labels, used for any language not matched above.
                default:
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""职位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""公司"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""部门"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
            }
        }
    }
}
