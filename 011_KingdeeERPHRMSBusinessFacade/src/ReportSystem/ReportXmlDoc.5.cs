using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public partial class ReportXmlDoc
    {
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
            // The root is created first. Report is filled completely and attached to it at the
            // end.
            doc.LoadXml("<ReportList></ReportList>");

            //创建一个Report节点
            XmlElement xmlReport = doc.CreateElement("Report");
            // Records the culture of the current request on the Report element, so a saved
            // document carries the language it was built in.
            string currentInfo = HRResource.GetCultureInfo().Name;
            xmlReport.SetAttribute("currentInfo", currentInfo);

            //创建Name节点，
            XmlElement xmlName = doc.CreateElement("Name");
            xmlName.AppendChild(doc.CreateTextNode(reportName));
            // Appending order fixes element order: Name, Comment, Condition, Sort, Project,
            // HighLevel, StatisticMode.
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
            // A null or empty highLevelUrl still produces a Url element, with empty text.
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
            doc.LoadXml("<ReportList></ReportList>");

            //创建一个Report节点
            XmlElement xmlReport = doc.CreateElement("Report");
            // Culture name of the current request, stored as an attribute as in the shorter
            // overload.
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
            // StatisticMode here always gets a Url child, even when statisticModeUrl is empty.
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
            // Condition fields for the report, without the table-type and session filters used by
            // GetConditionElementDataTable. The outer joins keep fields that have no reference
            // field or display field; those columns are then null.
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
            // The report name is passed as an NVarChar parameter of length 50.
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // status decides which list a field belongs to: Condition, Sort or InField (Project).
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
            // Assigning InnerXml replaces every child of the Condition element, so this must
            // happen before any field rows are added. The result is an empty placeholder Variable
            // with all attributes blank, followed by the operator and bracket lists from
            // GetConditionString.
            xmlElement.InnerXml = @"
					<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
					" + GetConditionString(language);

            //添加主体
            foreach (DataRow dr in dt.Rows)
            {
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
            // The Sort list starts with one blank placeholder Variable ahead of the fields.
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
            string strWhere = "";
            string multiTableOneId = null;
            // SelectedMultiTable is checked first, so when it holds a non-blank value
            // SetMultiTableSingletonValue is ignored. A value of only whitespace counts as not
            // set.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // The enum values are joined into the SQL as integers. The chosen table id is kept
                // out of the text and bound through the third '?' instead. Fill-type tables are
                // always included; a multi-row table is included only when it is the chosen one.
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
                // With neither session key set, only fill-type tables are listed, and no multi-row
                // table fields appear.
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

            DataTable dt;
            // The array length must match the number of '?' markers in strSql. There are two
            // (ReportName, status) unless a single multi-row table was chosen, which adds a third
            // inside strWhere.
            IDbDataParameter[] SqlParams = new IDbDataParameter[multiTableOneId == null ? 2 : 3];
            // '?' markers are bound by position, not by name. The order here must follow their
            // order in the SQL text: ReportName, then status, then the TableID that strWhere
            // places after status.
            SqlParams[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            SqlParams[1] = DbUtils.MakeInt32InParam("status", (int)PublicEnumeration.ReportFieldMember.Status.InField);
            if (multiTableOneId != null)
            {
                SqlParams[2] = DbUtils.MakeNVarCharInParam("TableID", multiTableOneId, 50);
            }
            DbUtils.RunSelectCommand(strSql, out dt, SqlParams);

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
            // Both branches run the same query. The checked branch also drops each field for which
            // IsAppend is false.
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
            DataTable dt = GetProjectElementDataTable(reportName, language);

            #region Project节点拼装

            XmlElement xmlElement = doc.CreateElement("Project");

            xmlElement.InnerXml = GetProjectString(language);

            // This field is looked up by ID so it can be placed ahead of every other Project
            // entry. If it is absent for this report, nothing is moved.
            DataRow[] drArr = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");

            if (drArr.Length > 0)
            {
                // InsertBefore FirstChild puts it even before the fixed entries from
                // GetProjectString, which were set through InnerXml just above.
                xmlElement.InsertBefore(MakeProjectVariable(doc, drArr[0], language), xmlElement.FirstChild);

                // Removing the row keeps the loop below from adding the same field a second time.
                // Removal must happen before the foreach starts, because changing dt.Rows during
                // enumeration throws.
                dt.Rows.Remove(drArr[0]);
            }

            foreach (DataRow dr in dt.Rows)
            {
                xmlElement.AppendChild(MakeProjectVariable(doc, dr, language));
            }

            return xmlElement;
            #endregion
        }

        private XmlElement MakeProjectElementCheckEmployeeDataRight(XmlDocument doc, string reportName, string language)
        {
            DataTable dt = GetProjectElementDataTable(reportName, language);

            #region Project节点拼装

            XmlElement xmlElement = doc.CreateElement("Project");

            xmlElement.InnerXml = GetProjectString(language);

            // Same leading field as the unfiltered branch. It is placed first without the IsAppend
            // permission check, which applies only to the rows in the loop.
            DataRow[] drArr = dt.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");

            if (drArr.Length > 0)
            {
                xmlElement.InsertBefore(MakeProjectVariable(doc, drArr[0], language), xmlElement.FirstChild);
                // Removed so the loop neither adds it again nor checks it.
                dt.Rows.Remove(drArr[0]);
            }

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // Only fields the current user may see, by table and field permission, are offered
                // for display.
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
            string strWhere = "";
            string multiTableOneId = null;
            // Same session precedence as the Project query: a non-blank SelectedMultiTable wins
            // over SetMultiTableSingletonValue.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // Restricts the list to fill-type tables plus the one chosen multi-row table,
                // bound by parameter.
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
                // Default: only fill-type table fields can be used as conditions.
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
            DataTable dt;
            // Sized the same way as the Project query: two markers, or three when strWhere carries
            // the chosen table id.
            IDbDataParameter[] SqlParams = new IDbDataParameter[multiTableOneId == null ? 2 : 3];
            // Bound in SQL text order. ReportName and status come after the fixed ID exclusions,
            // and TableID comes last in strWhere.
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
            // Same switch as for Project: with data-right checking on, condition fields are
            // filtered by IsAppend.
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
            // Order of children: the blank placeholder first, then the GetVariableString entries,
            // then the operator and bracket lists, and the database fields last.
            sb.Append(GetVariableString(language));
            sb.Append(GetConditionString(language));

            // InnerXml replaces any existing children, so it must be set before
            // MakeConditionVariable adds field rows.
            xmlElement.InnerXml = sb.ToString();

            foreach (DataRow dr in dt.Rows)
            {
                // MakeConditionVariable is given the Condition element itself rather than
                // returning a node for this method to append.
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
            // Same child order as the unfiltered branch: placeholder, variable entries, operators,
            // then permitted fields.
            sb.Append(GetVariableString(language));
            sb.Append(GetConditionString(language));

            xmlElement.InnerXml = sb.ToString();

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // Condition fields are limited by the same table and field permission check used
                // for Project and Sort.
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
            string strWhere = "";
            string multiTableOneId = null;
            // Same session precedence as the other two queries, so the Sort, Condition and Project
            // lists are limited to the same tables.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                multiTableOneId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // Fill-type tables plus the single chosen multi-row table.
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
                // Default: only fill-type table fields can be sorted on.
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
            // Two parameters, or three when the session names one multi-row table.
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
            // Same switch as for Project and Condition, so all three lists are filtered the same
            // way.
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

            // Fixed sort entries come first, and InnerXml must be set before the field rows are
            // appended.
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

            // Fixed sort entries are set first; the permission filter below applies only to the
            // database fields.
            xmlElement.InnerXml = GetSortString(language);

            string sysTableName;
            string sysFieldName;
            foreach (DataRow dr in dt.Rows)
            {
                sysTableName = dr["TableSysName"].ToString();
                sysFieldName = dr["FieldSysName"].ToString();
                // A field the user may not read is not offered as a sort key.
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
            // Table-level right decides first. Field-level rights are consulted only when the
            // table right is Yes.
            TableRight.TableRightType rightType = TableRightHelper.GetRightType(sysTableName);
            switch (rightType)
            {
                case TableRight.TableRightType.Yes:
                    // The key is "table#field", using system names, matching the keys in
                    // IsNotNeedToCheckRight. A field listed there passes without FieldRightHelper
                    // being called.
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
                // A table with right No hides all its fields, including those in
                // IsNotNeedToCheckRight.
                case TableRight.TableRightType.No:
                    return false;
                // NeedNot lets every field of the table through without any field check.
                case TableRight.TableRightType.NeedNot:
                    return true;
                // Any other right value is treated as no access.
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
                // Built once on first read and then shared by every instance.
                if (ReportXmlDoc._isNotNeedToCheckRight == null)
                {
                    _isNotNeedToCheckRight = new Dictionary<string, string>();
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
    }
}
