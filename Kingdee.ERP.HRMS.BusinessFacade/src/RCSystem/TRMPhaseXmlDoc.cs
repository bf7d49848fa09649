/*
 * Builds XML report definitions for a talent report and for recruitment reports, each as a
 * ReportList document holding one Report element. A public builder writes the Name, Comment,
 * HighLevel filter URL, an empty StatisticMode and a From view, and asks private helpers for the
 * Condition, Sort and Project blocks. Each helper queries the fields registered in
 * PUB_ReportFieldMembers for one report name and status code, takes the label column for the
 * current culture, and turns every row into a Variable element, sometimes adding option elements
 * or fixed columns. All nodes are created from the builder's own XmlDocument, which the helpers
 * receive as a parameter.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// Holds no fields, so each call starts from scratch. Every public builder creates its own
    /// XmlDocument and passes it to the private helpers, which create nodes from it and then return
    /// them or append them. The public entry points differ in the registration name they query, the
    /// view they put in From, and the advanced filter page that HighLevel points to.
    /// </summary>
    public class TRMPhaseXmlDoc
    {
        /// <summary>
        /// There is nothing to initialize. The builders take their input as arguments and read
        /// everything else from the database and the resource lookup.
        /// </summary>
        public TRMPhaseXmlDoc()
        {
        }

        /// <summary>
        /// Builds the advanced talent report definition. Field metadata is always read under the
        /// name TRMReport, while the caller's name is kept for &lt;Name&gt; and the advanced filter
        /// URL.
        /// </summary>
        public XmlDocument GetXmlDoc(string reportName)
        {
            // A new document is made on each call, so nothing built here is shared with other
            // reports or with later calls.
            XmlDocument doc = new XmlDocument();

            // DocumentElement returns this single ReportList root at the end. The Report element
            // is attached to it only after all of the Report's children are in place.
            doc.LoadXml("<ReportList></ReportList>");

            // Like every node in this method, it is created from doc. XmlDocument will not append
            // a node that belongs to another document.
            XmlElement reportElem = doc.CreateElement("Report");
            // Records the culture the labels were resolved in. This is the same culture that
            // selects the Name column in the queries.
            reportElem.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            XmlElement nameElem = doc.CreateElement("Name");
            // The caller's value is added as a text node, so characters such as '<' or '&' are
            // escaped when the document is written. The HighLevel Url below puts the same value
            // into a query string as it is.
            nameElem.AppendChild(doc.CreateTextNode(reportName));
            reportElem.AppendChild(nameElem);

            XmlElement commentElem = doc.CreateElement("Comment");
            // The comment text is the localized label under resource key 009004027196, fetched in
            // the current culture.
            commentElem.AppendChild(doc.CreateTextNode(HRResource.GetResource("高级人才信息综合报表", "009004027196")));
            reportElem.AppendChild(commentElem);

            // Kept because reportName is overwritten next. The advanced filter URL needs the
            // caller's value.
            string oldReportName = reportName;

            //查询字段
            reportName = "TRMReport";
            // The element order Condition, Sort, Project, HighLevel, StatisticMode, From is fixed
            // by the order of these calls.
            reportElem.AppendChild(this.MakeConditionElementHigh(doc, reportName));
            //排序字段
            reportElem.AppendChild(this.MakeSortElementHigh(doc, reportName));
            //显示字段
            reportElem.AppendChild(this.MakeProjectElementHigh(doc, reportName));

            // Trace: for any caller value the blocks above are built from TRMReport. Only this Url
            // carries the caller's value. For a call with "TRMReport" the text becomes
            // ../RCManage/TRMPhaseAdvance.aspx?type=TRMReport.
            XmlElement highLevelElem = doc.CreateElement("HighLevel");
            XmlElement urlElem1 = doc.CreateElement("Url");
            // The caller's name is appended to the URL without encoding. A name containing '&' or
            // '#' changes the query string.
            urlElem1.AppendChild(doc.CreateTextNode("../RCManage/TRMPhaseAdvance.aspx?type=" + oldReportName));
            highLevelElem.AppendChild(urlElem1);
            reportElem.AppendChild(highLevelElem);


            // The Url element is left empty.
            XmlElement statisticModeElem = doc.CreateElement("StatisticMode");
            // This method never fills the Url, so StatisticMode always holds one empty Url
            // element.
            XmlElement urlElem = doc.CreateElement("Url");
            statisticModeElem.AppendChild(urlElem);
            reportElem.AppendChild(statisticModeElem);


            // From names a single source, v_Report_TRMInfo. The Variables in the blocks above
            // carry their own table names from HRMS_Tables. The fixed display columns that
            // MakeProjectElementHigh appends name this same view.
            XmlElement fromElem = doc.CreateElement("From");
            XmlElement fromTableElem = doc.CreateElement("FromTable");
            fromTableElem.AppendChild(doc.CreateTextNode("v_Report_TRMInfo"));
            fromElem.AppendChild(fromTableElem);
            reportElem.AppendChild(fromElem);

            // The finished Report becomes the only child of the root, so the caller receives a
            // ReportList with exactly one Report.
            doc.DocumentElement.AppendChild(reportElem);

            // The document is returned in memory. Writing or storing it is up to the caller.
            return doc;
        }
        /// <summary>
        /// 招聘阶段
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public XmlDocument GetRecruitXmlDoc(string reportName)
        {
            // Same skeleton as GetXmlDoc: one ReportList root with one Report child, built fresh
            // on each call.
            XmlDocument doc = new XmlDocument();

            doc.LoadXml("<ReportList></ReportList>");

            XmlElement reportElem = doc.CreateElement("Report");
            // currentInfo holds the culture name. The same value decides whether the helper
            // queries read Name_En, Name_CHT or Name.
            reportElem.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            XmlElement nameElem = doc.CreateElement("Name");
            // The caller's value stays as the report Name even when the field lookups below use
            // TRMReport.
            nameElem.AppendChild(doc.CreateTextNode(reportName));
            reportElem.AppendChild(nameElem);

            XmlElement commentElem = doc.CreateElement("Comment");
            // Uses resource key 009004027197, the same comment label that GetRecruitReportXmlDoc2
            // writes.
            commentElem.AppendChild(doc.CreateTextNode(HRResource.GetResource("招聘管理报表", "009004027197")));
            reportElem.AppendChild(commentElem);

            // oldReportName goes into the URL and type selects the advanced filter page. Both keep
            // the caller's value after reportName is remapped.
            string oldReportName = reportName;
            string type = reportName;
            // Only these two names are mapped to TRMReport. Any other name is used as-is to look
            // up registered fields, so it needs its own PUB_ReportFieldMembers rows.
            if (reportName == "CommonReport" || reportName == "RecruitReport")
            {
                // Trace: "RecruitReport" becomes TRMReport for the three lookups.
                // "ApplicantHireSelect" stays unchanged, so the helpers' appraisal and hire-date
                // checks compare against that value.
                reportName = "TRMReport";
            }

            //查询字段
            reportElem.AppendChild(this.MakeRecruitReportConditionElement(doc, reportName));
            //排序字段
            reportElem.AppendChild(this.MakeRecruitReportSortElement(doc, reportName));
            //显示字段
            reportElem.AppendChild(this.MakeRecuitReportProjectElement(doc, reportName, 2));
            // RecruitReport opens RecruitAdvanceFilter. Every other name, CommonReport included,
            // opens TRMPhaseAdvance.
            if (type == "RecruitReport")
            {
                // Example: for "RecruitReport" the Url text is
                // ../RCManage/RecruitAdvanceFilter.aspx?type=RecruitReport.
                XmlElement highLevelElem = doc.CreateElement("HighLevel");
                XmlElement urlElem = doc.CreateElement("Url");
                urlElem.AppendChild(doc.CreateTextNode("../RCManage/RecruitAdvanceFilter.aspx?type=" + oldReportName));
                highLevelElem.AppendChild(urlElem);
                reportElem.AppendChild(highLevelElem);
            }
            else
            {
                // Example: for "ApplicantInterviewSelect" the Url text is
                // ../RCManage/TRMPhaseAdvance.aspx?type=ApplicantInterviewSelect. As in GetXmlDoc,
                // the value is appended without encoding.
                XmlElement highLevelElem = doc.CreateElement("HighLevel");
                XmlElement urlElem1 = doc.CreateElement("Url");
                urlElem1.AppendChild(doc.CreateTextNode("../RCManage/TRMPhaseAdvance.aspx?type=" + oldReportName));
                highLevelElem.AppendChild(urlElem1);
                reportElem.AppendChild(highLevelElem);
            }

            // As in GetXmlDoc, StatisticMode gets one empty Url.
            XmlElement statisticModeElem = doc.CreateElement("StatisticMode");
            XmlElement urlElem2 = doc.CreateElement("Url");
            statisticModeElem.AppendChild(urlElem2);
            reportElem.AppendChild(statisticModeElem);


            // The recruitment definition reads from V_RECReport_Type. The fixed score, interview
            // and position Variables that the helpers add name this same view.
            XmlElement fromElem = doc.CreateElement("From");
            XmlElement fromTableElem = doc.CreateElement("FromTable");
            fromTableElem.AppendChild(doc.CreateTextNode("V_RECReport_Type"));
            fromElem.AppendChild(fromTableElem);
            reportElem.AppendChild(fromElem);

            // Attached only after every child is appended. The resulting child order is Name,
            // Comment, Condition, Sort, Project, HighLevel, StatisticMode, From.
            doc.DocumentElement.AppendChild(reportElem);

            return doc;
        }

        /// <summary>
        /// Builds the &lt;Condition&gt; block for a report: one &lt;Variable&gt; per field
        /// registered for the report with status 2, plus a ChannelTypeTree dialog definition. The
        /// element is returned unattached, so the caller decides where it goes in the document.
        /// </summary>
        private XmlElement MakeConditionElement(XmlDocument doc, string reportName)
        {
            // Each of the three branches below replaces this empty value, so the SQL text never
            // receives it.
            string nameStr = "";
            // Only the exact culture names "en" and "zh-CHT" pick a translated column. Any other
            // name falls through to A.Name, including region-specific ones. For example, "en-US"
            // gets A.Name, not A.Name_En.
            if (HRResource.GetCultureInfo().Name == "en")
            {
                // Every culture column is aliased to Name, so the row readers use dr["Name"]
                // whichever column was chosen.
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // nameStr is spliced into the SQL text rather than passed as a parameter. It can only
            // be one of the three fixed literals above. DISTINCT collapses the repeats produced by
            // the join to HRMS_TableCategoryMembers when a table belongs to more than one
            // category.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,									
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,
                                        A.sequence_
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence,A.sequence_";

            // RunSelectCommand assigns dt through its out parameter, and the loop below then reads
            // dt.Rows.
            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            // The report name is sent as an NVarChar parameter of size 50.
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 2 selects the condition registrations. The sort helpers mostly use 4 and the
            // recruitment display helpers use 1, so one field can appear in some blocks and not in
            // others.
            paras[1] = DbUtils.MakeInt32InParam("status", 2);
            // If this call throws, no Condition element has been created yet.
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // Created empty. The InnerXml assignment and the loop below fill it, in that order.
            XmlElement conditionElem = doc.CreateElement("Condition");
            // Assigning InnerXml replaces every child, so this must run before any Variable is
            // appended. The localized title is placed inside a single-quoted attribute. A title
            // holding an apostrophe, '<' or '&' makes the assignment throw XmlException.
            conditionElem.InnerXml = "<ChannelTypeTree url='Trees/PublicCodeTree.aspx?type=recchanneltype' title='" + HRResource.GetResource("招聘渠道", "009004027204") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></ChannelTypeTree>";

            // If no field is registered for the report, the block holds only the ChannelTypeTree
            // definition.
            foreach (DataRow dr in dt.Rows)
            {
                // Rows arrive ordered by table FSequence, then by field sequence_. One row can
                // append several elements: option elements for a code-table reference, the
                // Variable itself, and the fixed extras that follow ApplicantName.
                MakeConditionVariable(doc, dr, conditionElem, reportName);
            }

            // Example: if the only registered field is a plain NVarChar field other than
            // ApplicantName, with no reference, the result is the ChannelTypeTree element followed
            // by one Variable with valueType string and an empty displayType.
            return conditionElem;
        }

        /// <summary>
        /// Condition block for the recruitment reports. It is the same query and status 2 as
        /// MakeConditionElement, but it adds a GradeTree dialog and a blank placeholder Variable
        /// ahead of the fields.
        /// </summary>
        private XmlElement MakeRecruitReportConditionElement(XmlDocument doc, string reportName)
        {
            // Chooses the culture column by the same rule as MakeConditionElement. Only "en" and
            // "zh-CHT" switch columns.
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Same text as MakeConditionElement's query, including the reference joins that
            // MakeConditionVariable needs to build select lists.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,									
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,
                                        A.sequence_
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence,A.sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 2, the same registration state as the other condition queries.
            // MakeRecruitReportConditionElement2 is the exception and uses 1.
            paras[1] = DbUtils.MakeInt32InParam("status", 2);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // Both the InnerXml fragment and the appended Variables are created in doc, so they
            // belong to the same document.
            XmlElement conditionElem = doc.CreateElement("Condition");
            // GradeTree and ChannelTypeTree are named by the valueRef of dialog variables. The
            // valueRef text must match these element names exactly. The same quoting rule applies
            // here: a localized title must not contain an apostrophe, '<' or '&'.
            conditionElem.InnerXml = "<GradeTree url='Trees/GradeSystemTree.aspx?permissionName=二级菜单-招聘选拔报表' title='" + HRResource.GetResource("职等树", "009004027044") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></GradeTree><ChannelTypeTree url='Trees/PublicCodeTree.aspx?type=recchanneltype' title='" + HRResource.GetResource("招聘渠道", "009004027204") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></ChannelTypeTree>";

            #region 应聘职位职等职系树
            // This Variable has every attribute empty and is appended before the field rows. As a
            // result it is always the first Variable in the block.
            XmlElement varElem = doc.CreateElement("Variable");
            // The attributes are set to empty strings rather than left out, so each one is present
            // on this placeholder.
            varElem.SetAttribute("table", "");
            varElem.SetAttribute("field", "");
            varElem.SetAttribute("fieldName", "");
            varElem.SetAttribute("valueType", "");
            varElem.SetAttribute("displayType", "");
            varElem.SetAttribute("valueRef", "");
            // After this append the children run GradeTree, ChannelTypeTree, the placeholder
            // Variable, and then the field Variables.
            conditionElem.AppendChild(varElem);
            #endregion

            foreach (DataRow dr in dt.Rows)
            {
                // reportName is the value GetRecruitXmlDoc passed in. CommonReport and
                // RecruitReport therefore arrive here as TRMReport and do not get the interview
                // and hire appraisal filters.
                MakeConditionVariable(doc, dr, conditionElem, reportName);
            }

            return conditionElem;
        }

        /// <summary>
        /// Sort block built from fields registered with status 2. Fields whose DataType parses to
        /// Text are left out. Every other type, including NText, is kept.
        /// </summary>
        private XmlElement MakeSortElement(XmlDocument doc, string reportName)
        {
            // The label column chosen here becomes the fieldName of each sort entry.
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // No reference joins are needed. MakeSortVariable reads only TableSysName,
            // FieldSysName and Name, and the loop reads DataType for the Text filter.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID, C.Sys_table_name As TableSysName, C.FSequence, A.InputType,A.sequence_
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ? 
									Order by C.FSequence,A.sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 2, so this sort list draws on the same registrations as the condition blocks,
            // not on the status 4 ones.
            paras[1] = DbUtils.MakeInt32InParam("status", 2);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // Entries are appended in query order: FSequence, then sequence_.
            XmlElement sortElem = doc.CreateElement("Sort");

            // Declared outside the loop and overwritten by TryParse on every row. Each row's type
            // therefore depends only on that row.
            SqlDbType sqlType;
            foreach (DataRow dr in dt.Rows)
            {
                // DataType holds a SqlDbType member name, matched case-insensitively:
                // "nvarchar" and "NVarChar" both parse. An empty or unknown name is read as Variant.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                if (sqlType != SqlDbType.Text)
                {
                    // Trace: rows with DataType "text", "NText" and "bit" give two entries, for
                    // the NText and bit fields. "text" parses to SqlDbType.Text and is dropped.
                    sortElem.AppendChild(this.MakeSortVariable(doc, dr));
                }
            }

            // With no matching rows the Sort element is returned with no children.
            return sortElem;
        }

        /// <summary>
        /// Sort block for the recruitment reports. It reads fields with status 4. Immediately after
        /// the ApplicantName field it inserts fixed sort entries on V_RECReport_Type columns.
        /// </summary>
        private XmlElement MakeRecruitReportSortElement(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Selects only what the sort entries and the Text filter read, plus the ordering
            // columns.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType,A.sequence_
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ? 
									Order by C.FSequence,A.sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 4, so recruitment sort fields come from a different registration state than
            // the condition fields.
            paras[1] = DbUtils.MakeInt32InParam("status", 4);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // The field entries and the fixed entries below share this one element, in the order
            // they are appended.
            XmlElement sortElem = doc.CreateElement("Sort");

            SqlDbType sqlType;
            foreach (DataRow dr in dt.Rows)
            {
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                // Only the Text type is skipped here. The extra entries below hang off
                // ApplicantName, so they only appear when ApplicantName itself is not a Text
                // field.
                if (sqlType != SqlDbType.Text)
                {
                    // The field's own entry comes first. Any fixed entries follow it.
                    sortElem.AppendChild(this.MakeSortVariable(doc, dr));
                    // Reused for each fixed entry. Every assignment creates a new element, so
                    // entries already appended are unchanged.
                    XmlElement fieldVariableElem;
                    // The match is case-sensitive and exact. The extra entries follow
                    // ApplicantName directly in document order, so any field listed after
                    // ApplicantName comes after them.
                    if (dr["FieldSysName"].ToString() == "ApplicantName")
                    {
                        // Each fixed entry uses sort ASC with both statistic flags false, the same
                        // defaults MakeSortVariable gives database fields.
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "score");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("笔试成绩", "009004027205"));
                        fieldVariableElem.SetAttribute("sort", "ASC");
                        fieldVariableElem.SetAttribute("displayStatistic", "false");
                        fieldVariableElem.SetAttribute("statistic", "false");
                        sortElem.AppendChild(fieldVariableElem);

                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "interviewscore");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试成绩", "009004027206"));
                        fieldVariableElem.SetAttribute("sort", "ASC");
                        fieldVariableElem.SetAttribute("displayStatistic", "false");
                        fieldVariableElem.SetAttribute("statistic", "false");
                        sortElem.AppendChild(fieldVariableElem);
                        // Reached only when reportName was passed through unchanged.
                        // GetRecruitXmlDoc maps CommonReport and RecruitReport to TRMReport first,
                        // so those two never get these entries.
                        if (reportName.Equals("ApplicantInterviewSelect") || reportName.Equals("ApplicantHireSelect"))
                        {
                            // Trace for "ApplicantInterviewSelect": ApplicantName, score,
                            // interviewscore, InterviewAppraiseName, SynAppraise, viewtime,
                            // viewplace. For "TRMReport" the two appraisal entries are missing and
                            // viewtime follows interviewscore.
                            fieldVariableElem = doc.CreateElement("Variable");
                            fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                            fieldVariableElem.SetAttribute("field", "InterviewAppraiseName");
                            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试评价", "009004056847"));
                            fieldVariableElem.SetAttribute("sort", "ASC");
                            fieldVariableElem.SetAttribute("displayStatistic", "false");
                            fieldVariableElem.SetAttribute("statistic", "false");
                            sortElem.AppendChild(fieldVariableElem);
                            fieldVariableElem = doc.CreateElement("Variable");
                            fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                            fieldVariableElem.SetAttribute("field", "SynAppraise");
                            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("综合评语", "009004056848"));
                            fieldVariableElem.SetAttribute("sort", "ASC");
                            fieldVariableElem.SetAttribute("displayStatistic", "false");
                            fieldVariableElem.SetAttribute("statistic", "false");
                            sortElem.AppendChild(fieldVariableElem);
                        }
                        // viewtime and viewplace are added for every report that lists
                        // ApplicantName. In the display block they depend on the report name.
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "viewtime");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试时间", "009004027207"));
                        fieldVariableElem.SetAttribute("sort", "ASC");
                        fieldVariableElem.SetAttribute("displayStatistic", "false");
                        fieldVariableElem.SetAttribute("statistic", "false");
                        sortElem.AppendChild(fieldVariableElem);

                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "viewplace");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试地点", "009004027208"));
                        fieldVariableElem.SetAttribute("sort", "ASC");
                        fieldVariableElem.SetAttribute("displayStatistic", "false");
                        fieldVariableElem.SetAttribute("statistic", "false");
                        sortElem.AppendChild(fieldVariableElem);
                    }
                }
            }

            // Fields registered after ApplicantName follow the fixed entries, because the loop
            // simply continues.
            return sortElem;
        }

        /// <summary>
        /// Display block from fields registered with status 4, followed by four fixed columns of
        /// v_Report_TRMInfo that are always checked.
        /// </summary>
        private XmlElement MakeProjectElement(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Selects the reference table, field and display field because MakeProjectVariable
            // copies them into refTable, refField and showField.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.Sequence_,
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
									Where  D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence, A.Sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // The rows here do not include an IsChecked column. MakeProjectVariable reads
            // dr["IsChecked"], which throws ArgumentException on a row that lacks that column.
            paras[1] = DbUtils.MakeInt32InParam("status", 4);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // Database fields are appended in query order, and the four fixed columns follow them.
            XmlElement projectElem = doc.CreateElement("Project");

            foreach (DataRow dr in dt.Rows)
            {
                // Each row gives exactly one entry. No ApplicantName extras are added in this
                // block.
                projectElem.AppendChild(this.MakeProjectVariable(doc, dr));
            }

            // These fixed columns are appended after all database fields, so they always appear
            // last in the display list.
            XmlElement fieldVariableElem = doc.CreateElement("Variable");
            // All four fixed columns name v_Report_TRMInfo, the view that GetXmlDoc puts in From.
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "Ages");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("年龄", "009004027064"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "PositionName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘职位名称", "009004027198"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "PhaseTypeName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("招聘阶段", "009004027199"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "UnitFullName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘公司部门", "009004027200"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            // Trace for two registered rows: row 1, row 2, Ages, PositionName, PhaseTypeName,
            // UnitFullName.
            return projectElem;
        }

        /// <summary>
        /// Display block for the recruitment reports, built from fields with status 1. type selects
        /// which status column follows the applicant columns: 0 adds AppStatus, 1 adds
        /// PhaseTypeName, and any other value, such as the 2 passed by GetRecruitXmlDoc, adds
        /// neither.
        /// </summary>
        private XmlElement MakeRecuitReportProjectElement(XmlDocument doc, string reportName, int type)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // D.IsChecked is selected because MakeProjectVariable reads it to set the default
            // checked state.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.Sequence_,
										F.sys_table_name As RefTableSysName,									
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,
                                        D.IsChecked
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where  D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence, A.Sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 1 selects the display registrations. Each registration's IsChecked value sets
            // the default checked state.
            paras[1] = DbUtils.MakeInt32InParam("status", 1);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement projectElem = doc.CreateElement("Project");

            foreach (DataRow dr in dt.Rows)
            {
                // Each field gets its own entry first. ApplicantName also brings in the fixed
                // columns below it.
                projectElem.AppendChild(this.MakeProjectVariable(doc, dr));
                // The extra columns are inserted right after ApplicantName, in this order:
                // position, unit, written score, interview score. The order is kept for every
                // report that lists ApplicantName.
                if (dr["FieldSysName"].ToString() == "ApplicantName")
                {
                    // These fixed columns name V_RECReport_Type, the view GetRecruitXmlDoc puts in
                    // From.
                    XmlElement fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "PositionName");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘职位名称", "009004027198"));
                    fieldVariableElem.SetAttribute("checked", "true");
                    projectElem.AppendChild(fieldVariableElem);

                    fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "UnitFullName");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘公司部门", "009004027200"));
                    fieldVariableElem.SetAttribute("checked", "true");
                    projectElem.AppendChild(fieldVariableElem);

                    fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "score");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("笔试成绩", "009004027205"));
                    fieldVariableElem.SetAttribute("checked", "true");
                    projectElem.AppendChild(fieldVariableElem);

                    fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "interviewscore");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试成绩", "009004027206"));
                    fieldVariableElem.SetAttribute("checked", "true");
                    projectElem.AppendChild(fieldVariableElem);
                    // The two appraisal columns are offered but start unchecked. They are added
                    // only for the interview and hire report names.
                    if (reportName.Equals("ApplicantInterviewSelect") || reportName.Equals("ApplicantHireSelect"))
                    {
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "InterviewAppraiseName");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试评价", "009004056849"));
                        fieldVariableElem.SetAttribute("checked", "false");
                        projectElem.AppendChild(fieldVariableElem);

                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "SynAppraise");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("综合评语", "009004056850"));
                        fieldVariableElem.SetAttribute("checked", "false");
                        projectElem.AppendChild(fieldVariableElem);
                    }

                    // type is read only inside the ApplicantName branch. A report without
                    // ApplicantName gets no status column, whatever type is.
                    if (type == 0)      //应聘人才职位页面状态显示应聘状态
                    {
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "AppStatus");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘状态", "009004027202"));
                        fieldVariableElem.SetAttribute("checked", "true");
                        projectElem.AppendChild(fieldVariableElem);
                    }
                    else if (type == 1) //应聘人才阶段页面状态显示招聘阶段
                    {
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "PhaseTypeName");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("招聘阶段", "009004027199"));
                        fieldVariableElem.SetAttribute("checked", "true");
                        projectElem.AppendChild(fieldVariableElem);
                    }
                    // Planned interview time and place are added only for
                    // ApplicantInterviewSelect, not for ApplicantHireSelect.
                    if (reportName == "ApplicantInterviewSelect")//面试阶段报表 增加安排面试显示字段
                    {
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "viewtime");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试时间", "009004027207"));
                        fieldVariableElem.SetAttribute("checked", "true");
                        projectElem.AppendChild(fieldVariableElem);

                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "viewplace");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试地点", "009004027208"));
                        fieldVariableElem.SetAttribute("checked", "true");
                        projectElem.AppendChild(fieldVariableElem);
                    }
                    // Expected start date is added only for ApplicantHireSelect.
                    if (reportName == "ApplicantHireSelect")//入职阶段报表 增加预计到职时间显示字段
                    {
                        fieldVariableElem = doc.CreateElement("Variable");
                        fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                        fieldVariableElem.SetAttribute("field", "ToPositionDate");
                        fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("预计到职时间", "009004027209"));
                        fieldVariableElem.SetAttribute("checked", "true");
                        projectElem.AppendChild(fieldVariableElem);
                    }
                }
            }
            // Trace for ApplicantInterviewSelect with type 2: ApplicantName, PositionName,
            // UnitFullName, score, interviewscore, InterviewAppraiseName, SynAppraise, viewtime,
            // viewplace, then any later fields. For ApplicantHireSelect, ToPositionDate takes the
            // place of viewtime and viewplace.
            return projectElem;
        }

        /// <summary>
        /// Appends one condition Variable for a field row to parentElem. For reference fields whose
        /// target table is a code table, it first appends that table's option elements. For
        /// ApplicantName it also appends the fixed score, appraisal and interview variables.
        /// </summary>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string reportName)
        {
            // Appends to parentElem in this order: option elements for a code-table reference,
            // then this Variable, then the ApplicantName extras when they apply.
            XmlElement varElem = doc.CreateElement("Variable");
            // table and field carry the system names from HRMS_Tables and HRMS_Fields, not the
            // display labels.
            varElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            varElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            // The Name column comes from whichever culture column the query aliased as Name. When
            // it is empty, the label falls back to the literal "no title".
            varElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());

            if (dr == null)
            {
                varElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // The SQL type is mapped to the value type the filter page expects. Types not
                // listed, such as Bit or Float, become "string". For example, a "money" field
                // yields "numeric", and a "smallint" field yields "int".
                SqlDbType sqlType;
                // Trace: "DateTime" and "smalldatetime" give datetime, "uniqueidentifier" gives
                // Guid, and "ntext" gives text.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                switch (sqlType)
                {
                    case SqlDbType.UniqueIdentifier:
                        varElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        varElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        varElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        varElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        varElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        varElem.SetAttribute("valueType", "int");
                        break;
                    default:
                        varElem.SetAttribute("valueType", "string");
                        break;
                }
            }

            // ID is compared upper-cased, so the case of the stored GUID text does not matter. The
            // listed field IDs get a fixed dialog tree or select list. All other fields are
            // handled in the default branch.
            switch (dr["ID"].ToString().ToUpper())
            {
                // A listed ID gets a fixed displayType and valueRef and bypasses the default
                // branch. No option elements are generated for it, even if it has a reference
                // field.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "494604B3-A179-4FFB-9888-01B9B264CA61":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "ChannelTypeTree");
                    break;
                default:
                    // A field with no reference field gets an empty displayType, which leaves a
                    // plain input.
                    if (dr["RefFieldSysName"] == System.DBNull.Value)
                    {
                        varElem.SetAttribute("displayType", string.Empty);
                        varElem.SetAttribute("valueRef", string.Empty);
                    }
                    else
                    {
                        // A select list is built only when the referenced table belongs to one of
                        // the code-table categories that IsExistFieldInCode checks. Otherwise the
                        // field is shown as a plain input.
                        if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            varElem.SetAttribute("displayType", "select");
                            // valueRef is the table name concatenated with the field name, and it
                            // must equal the element name that MakeSelectNode uses for the
                            // options. For example, TableSysName "T_A" with FieldSysName "Sex"
                            // gives "T_ASex" in both places.
                            varElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // The options are appended to parentElem before varElem, so in the
                            // output they come ahead of the Variable that refers to them.
                            this.MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // The reference exists, but its table is in none of the checked
                            // categories, so the field gets a plain input and no options.
                            varElem.SetAttribute("displayType", string.Empty);
                            varElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }

            parentElem.AppendChild(varElem);

            // The fixed filters follow the ApplicantName variable directly. "Score" and
            // "Interviewscore" are capitalised here, unlike the lower-case names used in the sort
            // and display blocks.
            if (dr["FieldSysName"].ToString() == "ApplicantName")
            {
                // Score and Interviewscore are offered as float filters with no list or dialog.
                // They are not taken from any field registration.
                XmlElement fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "Score");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("笔试成绩", "009004027205"));
                fieldVariableElem.SetAttribute("valueType", "float");
                fieldVariableElem.SetAttribute("displayType", "");
                fieldVariableElem.SetAttribute("valueRef", "");
                parentElem.AppendChild(fieldVariableElem);
                fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "Interviewscore");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试成绩", "009004027206"));
                fieldVariableElem.SetAttribute("valueType", "float");
                fieldVariableElem.SetAttribute("displayType", "");
                fieldVariableElem.SetAttribute("valueRef", "");
                parentElem.AppendChild(fieldVariableElem);

                // The interview appraisal filter is a select named Select_InterApp. Its options
                // are appended right after it by MakeSelectNodeForInterApp, and they are added
                // only for the interview and hire reports.
                if (reportName.Equals("ApplicantInterviewSelect") || reportName.Equals("ApplicantHireSelect"))
                {
                    // Trace for ApplicantInterviewSelect: ApplicantName, Score, Interviewscore,
                    // InterviewAppraise, its Select_InterApp options, SynAppraise, viewtime,
                    // viewplace.
                    fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "InterviewAppraise");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("面试评价", "009004056852"));
                    fieldVariableElem.SetAttribute("valueType", "Guid");
                    fieldVariableElem.SetAttribute("displayType", "select");
                    fieldVariableElem.SetAttribute("valueRef", "Select_InterApp");
                    parentElem.AppendChild(fieldVariableElem);
                    // These options come after their Variable, the reverse of MakeSelectNode,
                    // whose options come before theirs.
                    this.MakeSelectNodeForInterApp(doc, parentElem);
                    fieldVariableElem = doc.CreateElement("Variable");
                    fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                    fieldVariableElem.SetAttribute("field", "SynAppraise");
                    fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("综合评语", "009004056851"));
                    fieldVariableElem.SetAttribute("valueType", "string");
                    fieldVariableElem.SetAttribute("displayType", "");
                    fieldVariableElem.SetAttribute("valueRef", "");
                    parentElem.AppendChild(fieldVariableElem);
                }
                // viewtime and viewplace are added for every report name, unlike the two appraisal
                // filters above.
                fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "viewtime");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试时间", "009004027207"));
                fieldVariableElem.SetAttribute("valueType", "datetime");
                fieldVariableElem.SetAttribute("displayType", "");
                fieldVariableElem.SetAttribute("valueRef", "");
                parentElem.AppendChild(fieldVariableElem);

                fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "viewplace");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("计划面试地点", "009004027208"));
                fieldVariableElem.SetAttribute("valueType", "string");
                fieldVariableElem.SetAttribute("displayType", "");
                fieldVariableElem.SetAttribute("valueRef", "");
                parentElem.AppendChild(fieldVariableElem);
            }
        }

        /// <summary>
        /// Returns true when the table with this system name is a member of at least one of the
        /// three fixed categories. An empty name or an unknown table returns false.
        /// </summary>
        private bool IsExistFieldInCode(string tableSysName)
        {
            DataTable dt;
            // Only the table name is a parameter. The three category IDs are literals in the SQL
            // text.
            string sql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE ((A.CategoryID = '3DE32DA9-B832-458B-9EC4-C4CC5D13B084') OR
									(A.CategoryID = 'E9309364-50A4-4B67-A8D1-CB5EFE07293C') OR
									(A.CategoryID = '7D6E53CB-2DCA-4C1A-ACBF-95ECDF05A4A9'))
								And B.sys_table_name = ?";

            IDbDataParameter[] paras = new IDbDataParameter[1];
            // Uses size 50, the same as the report name parameters in this class.
            paras[0] = DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            // Any number of matching rows gives true. A table listed in two of the categories
            // returns two rows and still gives true.
            return (dt.Rows.Count > 0);
        }

        /// <summary>
        /// Appends one element per row of the referenced table. The element name equals the owning
        /// variable's valueRef, the ID column becomes value and the Name column becomes text. An
        /// empty reference table adds nothing.
        /// </summary>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Built the same way as the valueRef in the calling method, so the option elements and
            // the Variable share one name.
            string elemName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // Arguments go in the order reference table, display field, key field. The returned
            // table is read through columns named ID and Name.
            DataTable dt = TableDB.GetRefFieldDataTable(dr["RefTableSysName"].ToString(),
                dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());

            // One option per returned row, in the order the returned table holds them.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement optElem = doc.CreateElement(elemName);
                // ToString turns a DBNull ID or Name into an empty string, so a null value gives
                // an empty attribute.
                optElem.SetAttribute("value", dt.Rows[i]["ID"].ToString());
                optElem.SetAttribute("text", dt.Rows[i]["Name"].ToString());
                parentElem.AppendChild(optElem);
            }
        }

        /// <summary>
        /// Appends the option elements for Select_InterApp, one for each row returned by
        /// GetInterAppRefFieldData. The returned table must have ID and Name columns.
        /// </summary>
        private void MakeSelectNodeForInterApp(XmlDocument doc, XmlElement parentElem)
        {
            // Takes no arguments, so every report that reaches this call gets the same option
            // list.
            DataTable dt = TableDB.GetInterAppRefFieldData();

            // The count is read once, before the loop.
            int iCount = dt.Rows.Count;
            for (int i = 0; i < iCount; i++)
            {
                // The element name is fixed and equals the valueRef that MakeConditionVariable
                // sets on the InterviewAppraise Variable.
                XmlElement optElem = doc.CreateElement("Select_InterApp");
                optElem.SetAttribute("value", dt.Rows[i]["ID"].ToString());
                optElem.SetAttribute("text", dt.Rows[i]["Name"].ToString());
                parentElem.AppendChild(optElem);
            }
        }

        /// <summary>
        /// One sort entry. Every entry starts ascending with statistics off.
        /// </summary>
        private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            // An empty label, including DBNull, becomes the literal "no title".
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            // These three attributes have the same literal values on every entry this method
            // builds.
            fieldVariableElem.SetAttribute("sort", "ASC");
            fieldVariableElem.SetAttribute("displayStatistic", "false");
            fieldVariableElem.SetAttribute("statistic", "false");
            return fieldVariableElem;
        }

        /// <summary>
        /// One display entry carrying the reference table, field and display field, so the page can
        /// show the referenced value. The row must contain an IsChecked column.
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            // The left joins leave these columns DBNull when a field has no reference. ToString
            // turns that into an empty string, so refTable, refField and showField are then empty.
            fieldVariableElem.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            fieldVariableElem.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            fieldVariableElem.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
           
            // Only the text "1" counts as checked. Any other value, including DBNull, which
            // converts to an empty string, leaves the column unchecked.
            if (dr["IsChecked"].ToString() == "1")
            {
                fieldVariableElem.SetAttribute("checked", "true");
            }
            else
            {
                fieldVariableElem.SetAttribute("checked", "false");
            }

            // ApplicantName is always checked, whatever IsChecked says. It overrides the value set
            // just above.
            if (dr["FieldSysName"].ToString() == "ApplicantName")
            {
                fieldVariableElem.SetAttribute("checked", "true"); 
            }

            return fieldVariableElem;
        }

        /// <summary>
        /// Condition block for the advanced talent report. It uses status 2 fields plus a
        /// ChannelTypeTree and a blank placeholder Variable, but no GradeTree. The query orders
        /// only by FSequence, so the order of fields within one table is not fixed.
        /// </summary>
        private XmlElement MakeConditionElementHigh(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Same reference joins as MakeConditionElement, but the ORDER BY ends at FSequence.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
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
									Where D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 2 for conditions, as in the other talent and recruitment condition queries.
            paras[1] = DbUtils.MakeInt32InParam("status", 2);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement conditionElem = doc.CreateElement("Condition");
            // Replaces any children, so it must come before the placeholder is appended. The
            // localized title must not contain an apostrophe, '<' or '&'.
            conditionElem.InnerXml = "<ChannelTypeTree url='Trees/PublicCodeTree.aspx?type=recchanneltype' title='" + HRResource.GetResource("招聘渠道", "009004027204") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></ChannelTypeTree>";

            #region 应聘职位职等职系树
            // Placed between ChannelTypeTree and the first field Variable, as in
            // MakeRecruitReportConditionElement.
            XmlElement varElem = doc.CreateElement("Variable");
            varElem.SetAttribute("table", "");
            varElem.SetAttribute("field", "");
            varElem.SetAttribute("fieldName", "");
            varElem.SetAttribute("valueType", "");
            varElem.SetAttribute("displayType", "");
            varElem.SetAttribute("valueRef", "");
            conditionElem.AppendChild(varElem);
            #endregion

            foreach (DataRow dr in dt.Rows)
            {
                // This comparison is exact and case-sensitive against the lower-case form, unlike
                // the switches, which upper-case the ID first. A row whose ID text is upper-case
                // is not skipped.
                if (dr["ID"].ToString() == "561bc91d-02e7-45ce-a7f5-8b95482531d9")
                {
                    continue;
                }
                // No report name is passed on, so nothing extra follows ApplicantName here, even
                // when ApplicantName is registered.
                MakeConditionVariableHigh(doc, dr, conditionElem);
            }

            return conditionElem;
        }

        /// <summary>
        /// Same as MakeConditionVariable, minus the ApplicantName extras.
        /// </summary>
        private void MakeConditionVariableHigh(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Builds the same Variable as MakeConditionVariable and appends it, with any option
            // elements, to parentElem.
            XmlElement varElem = doc.CreateElement("Variable");
            varElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            varElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            varElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());

            if (dr == null)
            {
                varElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                SqlDbType sqlType;
                // Same parse rule: case-insensitive, and an unknown name becomes Variant, which
                // the switch maps to "string".
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                switch (sqlType)
                {
                    case SqlDbType.UniqueIdentifier:
                        varElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        varElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        varElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        varElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        varElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        varElem.SetAttribute("valueType", "int");
                        break;
                    default:
                        varElem.SetAttribute("valueType", "string");
                        break;
                }
            }

            // Upper-cased before the comparison so that the GUID case does not matter.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "494604B3-A179-4FFB-9888-01B9B264CA61":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "ChannelTypeTree");
                    break;
                default:
                    // A field with no reference field gets a plain input.
                    if (dr["RefFieldSysName"] == DBNull.Value)
                    {
                        varElem.SetAttribute("displayType", string.Empty);
                        varElem.SetAttribute("valueRef", string.Empty);
                    }
                    else
                    {
                        // Each reference field costs one more database query through
                        // IsExistFieldInCode.
                        if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            varElem.SetAttribute("displayType", "select");
                            varElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // The options go in before varElem, and their element name equals the
                            // valueRef set above.
                            this.MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            varElem.SetAttribute("displayType", string.Empty);
                            varElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }

            // This Variable is the last element the method adds. Nothing follows ApplicantName
            // here.
            parentElem.AppendChild(varElem);
        }

        /// <summary>
        /// Sort block for the advanced talent report, built from status 4 fields. Fields of type
        /// Text are excluded. It orders only by FSequence.
        /// </summary>
        private XmlElement MakeSortElementHigh(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // No sequence_ column is selected or sorted on, so fields within one table are not
            // ordered by it.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ? 
									Order by C.FSequence";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status", 4);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement sortElem = doc.CreateElement("Sort");

            SqlDbType sqlType;
            foreach (DataRow dr in dt.Rows)
            {
                // For example, "Text" or "text" parses to SqlDbType.Text and the field is left out
                // of the sort list.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                if (sqlType != SqlDbType.Text)
                {
                    sortElem.AppendChild(this.MakeSortVariableHigh(doc, dr));
                }
            }

            return sortElem;
        }

        /// <summary>
        /// Gives the same entry as MakeSortVariable: the table and field system names, the label or
        /// "no title", ascending order, and both statistic flags false.
        /// </summary>
        private XmlElement MakeSortVariableHigh(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            fieldVariableElem.SetAttribute("sort", "ASC");
            fieldVariableElem.SetAttribute("displayStatistic", "false");
            fieldVariableElem.SetAttribute("statistic", "false");
            return fieldVariableElem;
        }

        /// <summary>
        /// Display block for the advanced talent report. It skips the same field ID as the
        /// condition block and ends with three fixed columns that are always checked. Unlike
        /// MakeProjectElement, there is no Ages column.
        /// </summary>
        private XmlElement MakeProjectElementHigh(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Unlike its condition and sort siblings, this query orders by Sequence_ within each
            // table.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.Sequence_,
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
									Where  D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence, A.Sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 1 registrations, the same state the recruitment display blocks read.
            paras[1] = DbUtils.MakeInt32InParam("status", 1);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement projectElem = doc.CreateElement("Project");

            foreach (DataRow dr in dt.Rows)
            {
                // A case-sensitive comparison, as in MakeConditionElementHigh.
                if (dr["ID"].ToString() == "561bc91d-02e7-45ce-a7f5-8b95482531d9")
                {
                    continue;
                }
                // The checked state comes from MakeProjectVariableHigh's ID list, not from the
                // registration.
                projectElem.AppendChild(this.MakeProjectVariableHigh(doc, dr));
            }

            // The fixed columns follow every field and name v_Report_TRMInfo, the view GetXmlDoc
            // sets in From.
            XmlElement fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "PositionName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘职位名称", "009004027198"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "PhaseTypeName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("招聘阶段", "009004027199"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "v_Report_TRMInfo");
            fieldVariableElem.SetAttribute("field", "UnitFullName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘公司部门", "009004027200"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            // Trace for three registered rows, one of them the skipped ID: two field entries, then
            // PositionName, PhaseTypeName, UnitFullName.
            return projectElem;
        }

        /// <summary>
        /// Display entry whose default checked state comes from a fixed ID list instead of
        /// IsChecked, so its query need not select that column.
        /// </summary>
        private XmlElement MakeProjectVariableHigh(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            // Same attributes as MakeProjectVariable, except that no IsChecked value is read. The
            // reference attributes are empty when the joins found no reference.
            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            fieldVariableElem.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            fieldVariableElem.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            fieldVariableElem.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());

            // Only the two listed field IDs start checked. Every other field starts unchecked.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "9A11B1BE-9D40-4CF9-AC6E-064C6691D590":
                    fieldVariableElem.SetAttribute("checked", "true");
                    break;
                case "120A3B3E-69DD-4A03-905A-1195C131F679":
                    fieldVariableElem.SetAttribute("checked", "true");
                    break;
                default:
                    fieldVariableElem.SetAttribute("checked", "false");
                    break;
            }

            return fieldVariableElem;
        }
        /// <summary>
        /// 招聘阶段
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public XmlDocument GetRecruitReportXmlDoc2(string reportName)
        {
            // Same skeleton as GetRecruitXmlDoc, but the fields are always looked up under
            // TRMReport and HighLevel always points to RecruitAdvanceFilter.
            XmlDocument doc = new XmlDocument();

            doc.LoadXml("<ReportList></ReportList>");

            XmlElement reportElem = doc.CreateElement("Report");
            reportElem.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            XmlElement nameElem = doc.CreateElement("Name");
            // The caller's value becomes the Name, while the lookups below use TRMReport for every
            // input.
            nameElem.AppendChild(doc.CreateTextNode(reportName));
            reportElem.AppendChild(nameElem);

            XmlElement commentElem = doc.CreateElement("Comment");
            commentElem.AppendChild(doc.CreateTextNode(HRResource.GetResource("招聘管理报表", "009004027197")));
            reportElem.AppendChild(commentElem);

            // Kept for the Url, because reportName is set to TRMReport next, whatever was passed.
            string oldReportName = reportName;

            //查询字段
            reportName = "TRMReport";
            // Uses the variant builders. Conditions come from status 1 and end with a JobGradeID
            // filter, and the display columns are appended after all fields.
            reportElem.AppendChild(this.MakeRecruitReportConditionElement2(doc, reportName));
            //排序字段
            reportElem.AppendChild(this.MakeRecruitReportSortElement2(doc, reportName));
            //显示字段
            reportElem.AppendChild(this.MakeRecuitReportProjectElement2(doc, reportName, 2));

                // Example: for "ApplicantHireSelect" the Url text is
                // ../RCManage/RecruitAdvanceFilter.aspx?type=ApplicantHireSelect. This method has
                // no branch to TRMPhaseAdvance.
                XmlElement highLevelElem = doc.CreateElement("HighLevel");
                XmlElement urlElem = doc.CreateElement("Url");
                urlElem.AppendChild(doc.CreateTextNode("../RCManage/RecruitAdvanceFilter.aspx?type=" + oldReportName));
                highLevelElem.AppendChild(urlElem);
                reportElem.AppendChild(highLevelElem);


            // Left empty, as in the other builders.
            XmlElement statisticModeElem = doc.CreateElement("StatisticMode");
            XmlElement urlElem1 = doc.CreateElement("Url");
            statisticModeElem.AppendChild(urlElem1);
            reportElem.AppendChild(statisticModeElem);


            XmlElement fromElem = doc.CreateElement("From");
            XmlElement fromTableElem = doc.CreateElement("FromTable");
            // Same source view as GetRecruitXmlDoc.
            fromTableElem.AppendChild(doc.CreateTextNode("V_RECReport_Type"));
            fromElem.AppendChild(fromTableElem);
            reportElem.AppendChild(fromElem);

            doc.DocumentElement.AppendChild(reportElem);

            return doc;
        }

        /// <summary>
        /// Condition block for the variant. It reads status 1 fields, not status 2 as the other
        /// condition blocks do. It skips one field ID and appends a JobGradeID filter last.
        /// </summary>
        private XmlElement MakeRecruitReportConditionElement2(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Same joins as the other condition queries, ordered by FSequence and then sequence_.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.sequence_, 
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
									Where D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence,A.sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            paras[1] = DbUtils.MakeInt32InParam("status", 1);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement conditionElem = doc.CreateElement("Condition");
            // Replaces any children, so it must come before the placeholder. GradeTree here is the
            // dialog named by JobGradeID's valueRef. Localized titles must not contain an
            // apostrophe, '<' or '&'.
            conditionElem.InnerXml = "<GradeTree url='Trees/GradeSystemTree.aspx?permissionName=二级菜单-招聘选拔报表' title='" + HRResource.GetResource("职等树", "009004027044") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></GradeTree><ChannelTypeTree url='Trees/PublicCodeTree.aspx?type=recchanneltype' title='" + HRResource.GetResource("招聘渠道", "009004027204") + "' feature='dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no'></ChannelTypeTree>";

            // A placeholder Variable with every attribute empty. It is appended before any field,
            // so it is always the first Variable.
            XmlElement emptyVarElem = doc.CreateElement("Variable");
            emptyVarElem.SetAttribute("table", "");
            emptyVarElem.SetAttribute("field", "");
            emptyVarElem.SetAttribute("fieldName", "");
            emptyVarElem.SetAttribute("valueType", "");
            emptyVarElem.SetAttribute("displayType", "");
            emptyVarElem.SetAttribute("valueRef", "");
            conditionElem.AppendChild(emptyVarElem);

            foreach (DataRow dr in dt.Rows)
            {
                // An exact, case-sensitive match on the lower-case text, as in the other skip
                // checks.
                if (dr["ID"].ToString() == "561bc91d-02e7-45ce-a7f5-8b95482531d9")
                {
                    continue;
                }
                // No report name is passed, so ApplicantName adds nothing extra here.
                MakeConditionVariable2(doc, dr, conditionElem);
            }

            #region 应聘职位职等职系树
            // Added after all database fields, so the grade filter is always the last Variable.
            // Its valueRef must match the GradeTree element above.
            XmlElement varElem = doc.CreateElement("Variable");
            varElem.SetAttribute("table", "V_RECReport_Type");
            varElem.SetAttribute("field", "JobGradeID");
            varElem.SetAttribute("fieldName", HRResource.GetResource("职等名称", "009004026944"));
            varElem.SetAttribute("valueType", "Guid");
            varElem.SetAttribute("displayType", "dialog");
            varElem.SetAttribute("valueRef", "GradeTree");
            conditionElem.AppendChild(varElem);
            #endregion

            // Children in order: GradeTree, ChannelTypeTree, the placeholder, the field Variables
            // with their option elements, and JobGradeID.
            return conditionElem;
        }
        

        /// <summary>
        /// Same mapping as MakeConditionVariableHigh. It adds nothing after ApplicantName.
        /// </summary>
        private void MakeConditionVariable2(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Appends one Variable to parentElem. For a code-table reference, its option elements
            // are appended ahead of it.
            XmlElement varElem = doc.CreateElement("Variable");
            varElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            varElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            varElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());

            if (dr == null)
            {
                varElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                SqlDbType sqlType;
                // A value that fails to parse becomes Variant and falls to the "string" default.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                switch (sqlType)
                {
                    case SqlDbType.UniqueIdentifier:
                        varElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        varElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        varElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        varElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        varElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        varElem.SetAttribute("valueType", "int");
                        break;
                    default:
                        varElem.SetAttribute("valueType", "string");
                        break;
                }
            }

            // The same ID table as in MakeConditionVariable and MakeConditionVariableHigh. A
            // change to one copy does not reach the others.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    varElem.SetAttribute("displayType", "select");
                    varElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "494604B3-A179-4FFB-9888-01B9B264CA61":
                    varElem.SetAttribute("displayType", "dialog");
                    varElem.SetAttribute("valueRef", "ChannelTypeTree");
                    break;
                default:
                    if (dr["RefFieldSysName"] == System.DBNull.Value)
                    {
                        varElem.SetAttribute("displayType", string.Empty);
                        varElem.SetAttribute("valueRef", string.Empty);
                    }
                    else
                    {
                        // Each reference field costs one more query through IsExistFieldInCode.
                        if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            varElem.SetAttribute("displayType", "select");
                            varElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            this.MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            varElem.SetAttribute("displayType", string.Empty);
                            varElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }

            parentElem.AppendChild(varElem);
        }

        /// <summary>
        /// Sort block for the variant. It uses status 4 fields and excludes the Text type.
        /// </summary>
        private XmlElement MakeRecruitReportSortElement2(XmlDocument doc, string reportName)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            // Same query text as MakeRecruitReportSortElement, ordered by FSequence and then
            // sequence_.
            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType,A.sequence_
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ? 
									Order by C.FSequence,A.sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Status 4, as in the other sort helpers except MakeSortElement, which uses 2.
            paras[1] = DbUtils.MakeInt32InParam("status", 4);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement sortElem = doc.CreateElement("Sort");

            SqlDbType sqlType;
            foreach (DataRow dr in dt.Rows)
            {
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;
                if (sqlType != SqlDbType.Text)
                {
                    // Unlike MakeRecruitReportSortElement, no fixed entries follow ApplicantName.
                    sortElem.AppendChild(this.MakeSortVariable2(doc, dr));
                }
            }

            return sortElem;
        }

        /// <summary>
        /// Same entry as MakeSortVariable: system names, label or "no title", ascending order,
        /// statistics off.
        /// </summary>
        private XmlElement MakeSortVariable2(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            fieldVariableElem.SetAttribute("sort", "ASC");
            fieldVariableElem.SetAttribute("displayStatistic", "false");
            fieldVariableElem.SetAttribute("statistic", "false");
            return fieldVariableElem;
        }

        /// <summary>
        /// Display block for the variant. It skips one field ID and then appends position, job
        /// (unchecked), the optional status column and unit, in that order. The extra columns are
        /// added once at the end, not after ApplicantName.
        /// </summary>
        private XmlElement MakeRecuitReportProjectElement2(XmlDocument doc, string reportName, int type)
        {
            string nameStr = "";
            if (HRResource.GetCultureInfo().Name == "en")
            {
                nameStr = "A.Name_En as Name";
            }
            else if (HRResource.GetCultureInfo().Name == "zh-CHT")
            {
                nameStr = "A.Name_CHT as Name";
            }
            else
            {
                nameStr = "A.Name as Name";
            }

            string sql = @"SELECT Distinct A.ID," + nameStr + @", A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence,A.Sequence_,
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
									Where  D.ReportName = ?
									And D.status = ?  
									Order by C.FSequence, A.Sequence_";

            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[2];
            paras[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Reads the status 1 display registrations.
            paras[1] = DbUtils.MakeInt32InParam("status", 1);
            DbUtils.RunSelectCommand(sql, out dt, paras);

            XmlElement projectElem = doc.CreateElement("Project");

            foreach (DataRow dr in dt.Rows)
            {
                // A case-sensitive comparison against the lower-case form.
                if (dr["ID"].ToString() == "561bc91d-02e7-45ce-a7f5-8b95482531d9")
                {
                    continue;
                }
                // The checked state comes from the fixed ID list in MakeProjectVariable2.
                projectElem.AppendChild(this.MakeProjectVariable2(doc, dr));
            }

            // The fixed columns are appended once, after all fields, whether or not ApplicantName
            // is registered.
            XmlElement fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
            fieldVariableElem.SetAttribute("field", "PositionName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘职位名称", "009004027198"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            // JobName is offered but starts unchecked.
            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
            fieldVariableElem.SetAttribute("field", "JobName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("职务名称", "009004026942"));
            fieldVariableElem.SetAttribute("checked", "false");
            projectElem.AppendChild(fieldVariableElem);

            // With the 2 passed by GetRecruitReportXmlDoc2, neither branch runs, so the tail is
            // PositionName, JobName, UnitFullName.
            if (type == 0)      //应聘人才职位页面状态显示应聘状态
            {
                fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "AppStatus");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘状态", "009004027202"));
                fieldVariableElem.SetAttribute("checked", "true");
                projectElem.AppendChild(fieldVariableElem);
            }
            else if (type == 1) //应聘人才阶段页面状态显示招聘阶段
            {
                fieldVariableElem = doc.CreateElement("Variable");
                fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
                fieldVariableElem.SetAttribute("field", "PhaseTypeName");
                fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("招聘阶段", "009004027199"));
                fieldVariableElem.SetAttribute("checked", "true");
                projectElem.AppendChild(fieldVariableElem);
            }


            fieldVariableElem = doc.CreateElement("Variable");
            fieldVariableElem.SetAttribute("table", "V_RECReport_Type");
            fieldVariableElem.SetAttribute("field", "UnitFullName");
            fieldVariableElem.SetAttribute("fieldName", HRResource.GetResource("应聘公司部门", "009004027200"));
            fieldVariableElem.SetAttribute("checked", "true");
            projectElem.AppendChild(fieldVariableElem);

            return projectElem;
        }

        /// <summary>
        /// Same as MakeProjectVariableHigh. Only the two listed IDs start checked.
        /// </summary>
        private XmlElement MakeProjectVariable2(XmlDocument doc, DataRow dr)
        {
            XmlElement fieldVariableElem = doc.CreateElement("Variable");

            // The reference attributes become empty strings when the left joins found no
            // reference.
            fieldVariableElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            fieldVariableElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            fieldVariableElem.SetAttribute("fieldName", dr["Name"].ToString() == "" ? "no title" : dr["Name"].ToString());
            fieldVariableElem.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            fieldVariableElem.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            fieldVariableElem.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());

            // The ID is upper-cased first, so the stored text matches in either case.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "9A11B1BE-9D40-4CF9-AC6E-064C6691D590":
                    fieldVariableElem.SetAttribute("checked", "true");
                    break;
                case "120A3B3E-69DD-4A03-905A-1195C131F679":
                    fieldVariableElem.SetAttribute("checked", "true");
                    break;
                default:
                    fieldVariableElem.SetAttribute("checked", "false");
                    break;
            }

            return fieldVariableElem;
        }
    }
}
