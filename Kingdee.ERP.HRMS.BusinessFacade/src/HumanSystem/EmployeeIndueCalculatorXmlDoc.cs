/*
 * Builds the XML definition for a batch assignment on employee confirmation: a ReportList root
 * holding one Report with a name, a localized comment and a Condition element listing the
 * variables the user may set. Which variables appear depends on the IsHasPositonLevelChange system
 * profile. With it on, the condition also offers a job-level select, whose options are the job
 * classes of the given position, and a dialog-based change-category picker. With it off, only the
 * confirmation date is offered. Variables and option lists are built as strings and parsed into
 * the document through InnerXml.
 */
using System;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class EmployeeIndueCalculatorXmlDoc
    {//EmployeeIndueCalculator
        public EmployeeIndueCalculatorXmlDoc()
        { }
        /// <summary>
        /// 生成指定人员转正的XML文档
        /// </summary>
        /// <param name="positionID">职位ID</param>
        /// <returns></returns>
        public XmlDocument GetEmployeeIndueCalculatorXmlDoc(Guid positionID)
        {
            XmlDocument calcDoc = new XmlDocument();
            calcDoc.LoadXml("<ReportList></ReportList>");

            XmlElement rootReportElem = calcDoc.CreateElement("Report");
            // currentInfo carries the current culture name, such as zh-CN, alongside the localized
            // texts below.
            rootReportElem.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name.ToString());
            XmlElement reportNameElem = calcDoc.CreateElement("Name");
            reportNameElem.AppendChild(calcDoc.CreateTextNode("EmployeeIndueCalculator"));
            rootReportElem.AppendChild(reportNameElem);

            // reportNameElem is reused for the Comment element after the Name element has already
            // been appended.
            reportNameElem = calcDoc.CreateElement("Comment");
            reportNameElem.AppendChild(
                calcDoc.CreateTextNode(HRResource.GetResource("员工转正批赋值", "009004027297")));
            rootReportElem.AppendChild(reportNameElem);
            // Condition is appended last, after Name and Comment, so the Report children keep that
            // order.
            rootReportElem.AppendChild(MakeConditionElement(calcDoc, positionID));

            calcDoc.DocumentElement.AppendChild(rootReportElem);
            return calcDoc;
        }
        /// <summary>
        /// 生成变量节点
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private XmlElement MakeConditionElement(XmlDocument doc, Guid positionID)
        {
            bool isPostionLevelEnable;
            isPostionLevelEnable = BaseInfo.IsSystemProfileSetTrue("IsHasPositonLevelChange");
            XmlElement conditionElem = doc.CreateElement("Condition");
            if (isPostionLevelEnable)
            {
                // Each Variable's valueRef names the element that supplies its choices. The
                // Select_JobLevel options and the JobLevelChangeCategory element are appended
                // right after these declarations from GetVariableValue.
                string strVaribles
                    = @"
				<Variable table=""Wf_biz_InDutyInfo"" field=""indueDate"" fieldName=""InPosDate"" showName=""" + HRResource.GetResource("转正日期", "009004027299") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" col="""" valueRelatedField=""""></Variable>
				<Variable table=""Wf_biz_InDutyInfo"" field=""JobLevel"" fieldName=""JobLevel"" showName=""" + HRResource.GetResource("转正后职级", "009004027298") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_JobLevel"" col="""" valueRelatedField=""""></Variable>				
				<Variable table=""Wf_biz_InDutyInfo"" field=""JobLevelChangeCategory"" fieldName=""JobLevelChangeCategory"" showName=""" + HRResource.GetResource("职级变动类型", "009004027301") + @""" valueType=""guid"" displayType=""dialog"" valueRef=""JobLevelChangeCategory"" col="""" valueRelatedField=""""></Variable>";
                string variableValue = GetVariableValue(positionID);
                strVaribles = strVaribles + variableValue;
                // InnerXml parses the combined string, so every value placed in it must already be
                // XML-escaped or the assignment throws an XmlException.
                conditionElem.InnerXml = strVaribles;
            }
            else
            {
                // Without position-level changes, only the confirmation date variable is offered
                // and no job-level query is run.
                string strVaribles = @"
							<Variable table=""Wf_biz_InDutyInfo"" field=""indueDate"" fieldName=""InPosDate"" showName=""" + HRResource.GetResource("转正日期", "009004027299") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" col="""" valueRelatedField=""""></Variable>";

                conditionElem.InnerXml = strVaribles;
            }

            return conditionElem;

        }

        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
        }

        private string GetVariableValue(Guid positionID)
        {
            string variableString = "";
            //获取变量类型为select的选择项
            string tempId;
            string tempName;
            StringBuilder sbuilder = new StringBuilder();

            // An empty result adds no Select_JobLevel options; the change-category element is
            // still appended.
            DataTable dt = this.GetJobLevelByPositionID(positionID);

            for (int m = 0; m < dt.Rows.Count; m++)
            {
                tempId = dt.Rows[m]["ID"].ToString();
                // Names are escaped because they end up inside an attribute parsed by InnerXml;
                // for example, a name A&B becomes A&amp;B. IDs are inserted as they are.
                tempName = System.Security.SecurityElement.Escape(dt.Rows[m]["Name"].ToString());
                variableString
                    = "<Select_JobLevel Text=\"{0}\" Value=\"{1}\" RelateFieldText=\"{2}\" RelateFieldValue=\"{3}\"></Select_JobLevel>";
                // RelateFieldText and RelateFieldValue are always empty for job-level options.
                variableString = string.Format(variableString, tempName, tempId, "", "");
                sbuilder.Append(variableString);
            }

            sbuilder.Append(GetVariableString());
            return sbuilder.ToString();
        }

        private string GetVariableString()
        {
            // Inside the URL, '&' is written as &amp; because this text is parsed as XML by
            // InnerXml. A bare '&' would make the parse fail.
            return @"<JobLevelChangeCategory url=""Public/F7Select.aspx?SelectType=Wf_biz_RedeployType&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;displayField=name&amp;xmlPath="" title=""" + HRResource.GetResource("职级变动类型树", "009004027300") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobLevelChangeCategory>";
        }

        /// <summary>
        /// 根据职位ID获取职级数据
        /// </summary>
        /// <param name="positionID"></param>
        /// <returns></returns>
        private DataTable GetJobLevelByPositionID(Guid positionID)
        {
            DataTable ret = new DataTable();
            // Walks from job class to job, position and job grade, keeps only undeleted job
            // classes of the given position, and orders them by grade index. Index_ is selected so
            // that DISTINCT can be combined with that ORDER BY.
            string tmpStr = @"SELECT distinct jc.ID,jc.Name,B.Index_ 
						FROM Org_JobClass jc
						left join ORG_Job oj on oj.ID=jc.JobID
						LEFT JOIN ORG_Position op on op.JobID=oj.ID
						left join ORG_JobGrade B on jc.GradeID = B.ID
						where op.id=? and jc.isdeleted = 0
						Order by B.Index_";
            // The single positional '?' is filled by the unnamed Guid parameter, and ret is
            // replaced by the table the command returns.
            DbUtils.RunSelectCommand(tmpStr, out ret, DbUtils.MakeGuidInParam("", positionID));
            return ret;
        }
    }
}
