/*
 * Builds the XML definition of the appraisal level distribution report as a ReportList document
 * holding one Report element. GetAppraisalLevelStatisticsXmlDoc writes the report name, a
 * localized comment and the current culture name. It then takes the filter conditions, an empty
 * sort section and the output columns from three private builders. It finishes with two page URLs
 * and the source table. Filters refer to the RESULT table while output columns and the From
 * element use #result, and every display label comes from HRResource, so the text follows the
 * current culture.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// Holds no state besides the two table names, so one instance can build any number of
    /// documents, and each call returns a new XmlDocument.
    /// </summary>
    public class AppraisalLevelStatisticsXmlDoc
    {
        /// <summary>
        /// Table named in the From element and by every output column.
        /// </summary>
        private readonly string tableName = "#result";
        /// <summary>
        /// Table named by every filter variable that has a field.
        /// </summary>
        private readonly string conditionTableName = "RESULT";
        public AppraisalLevelStatisticsXmlDoc()
        { }
        public System.Xml.XmlDocument GetAppraisalLevelStatisticsXmlDoc()
        {
            System.Xml.XmlDocument result = new System.Xml.XmlDocument();
            // The Report element is built detached and only appended under this root at the end,
            // after all its children are in place.
            result.LoadXml("<ReportList></ReportList>");
            System.Xml.XmlElement root = result.CreateElement("Report");
            // The culture name is recorded next to the labels, which HRResource resolves for that
            // same culture.
            string currentInfo = HRResource.GetCultureInfo().Name;

            root.SetAttribute("currentInfo", currentInfo);

            System.Xml.XmlElement eleName = result.CreateElement("Name");
            eleName.AppendChild(result.CreateTextNode("AppraisalLevelStatistics"));
            root.AppendChild(eleName);


            System.Xml.XmlElement eleComment = result.CreateElement("Comment");
            eleComment.AppendChild(result.CreateTextNode(HRResource.GetResource("绩效等级分布表", "009004026860")));
            root.AppendChild(eleComment);

            // Sections are appended in a fixed order: condition, sort and project, then the two
            // URL sections and the From section.
            root.AppendChild(GetConditionElement(result));
            root.AppendChild(GetSortElement(result));
            root.AppendChild(GetProhectElement(result));


            // HighLevel and StatisticMode each carry one relative Url to a page under
            // ../Appraisal.
            System.Xml.XmlElement eleHighLevel = result.CreateElement("HighLevel");
            System.Xml.XmlElement eleUrl = result.CreateElement("Url");
            eleUrl.AppendChild(result.CreateTextNode("../Appraisal/AppraisalLevelStatistics_Select.aspx"));
            eleHighLevel.AppendChild(eleUrl);
            root.AppendChild(eleHighLevel);

            System.Xml.XmlElement eleStatisticMode = result.CreateElement("StatisticMode");
            System.Xml.XmlElement eleUrl2 = result.CreateElement("Url");
            eleUrl2.AppendChild(result.CreateTextNode("../Appraisal/AppraisalLevelStatistics_Advance.aspx"));
            eleStatisticMode.AppendChild(eleUrl2);
            root.AppendChild(eleStatisticMode);

            System.Xml.XmlElement eleFrom = result.CreateElement("From");
            System.Xml.XmlElement eleTable = result.CreateElement("FromTable");
            eleTable.AppendChild(result.CreateTextNode(tableName));
            eleFrom.AppendChild(eleTable);
            root.AppendChild(eleFrom);

            result.DocumentElement.AppendChild(root);
            return result;
        }

        /// <summary>
        /// Filters shown as a drop-down set displayType to select and valueRef to an element name.
        /// Their options are appended later in this same Condition element under that name.
        /// </summary>
        private System.Xml.XmlElement GetConditionElement(System.Xml.XmlDocument result)
        {
            System.Xml.XmlElement eleCondition = result.CreateElement("Condition");

            System.Xml.XmlElement elePeriod = result.CreateElement("Variable");
            elePeriod.SetAttribute("table", "");
            elePeriod.SetAttribute("field", "");
            elePeriod.SetAttribute("fieldName", "");
            elePeriod.SetAttribute("valueType", "");
            elePeriod.SetAttribute("displayType", "");
            elePeriod.SetAttribute("valueRef", "");
            eleCondition.AppendChild(elePeriod);

            System.Xml.XmlElement elePosition = result.CreateElement("Variable");
            elePosition.SetAttribute("table", conditionTableName);
            // Each filter variable names a field of the RESULT table, a localized label and a
            // valueType.
            elePosition.SetAttribute("field", "PositionName");
            elePosition.SetAttribute("fieldName", HRResource.GetResource("职位", "009004026861"));
            elePosition.SetAttribute("valueType", "string");
            elePosition.SetAttribute("displayType", "");
            elePosition.SetAttribute("valueRef", "");
            eleCondition.AppendChild(elePosition);

            System.Xml.XmlElement elePositionType = result.CreateElement("Variable");
            elePositionType.SetAttribute("table", conditionTableName);
            elePositionType.SetAttribute("field", "POSITIONTYPENAME");
            elePositionType.SetAttribute("fieldName", HRResource.GetResource("职位分类属性", "009004026862"));
            elePositionType.SetAttribute("valueType", "string");
            elePositionType.SetAttribute("displayType", "");
            elePositionType.SetAttribute("valueRef", "");
            eleCondition.AppendChild(elePositionType);

            System.Xml.XmlElement elePositionTypeClass = result.CreateElement("Variable");
            elePositionTypeClass.SetAttribute("table", conditionTableName);
            elePositionTypeClass.SetAttribute("field", "POSITIONTYPECLASS");
            elePositionTypeClass.SetAttribute("fieldName", HRResource.GetResource("职位分类属性类别", "009004026873"));
            elePositionTypeClass.SetAttribute("valueType", "string");
            elePositionTypeClass.SetAttribute("displayType", "");
            elePositionTypeClass.SetAttribute("valueRef", "");
            eleCondition.AppendChild(elePositionTypeClass);

            System.Xml.XmlElement eleJobName = result.CreateElement("Variable");
            eleJobName.SetAttribute("table", conditionTableName);
            eleJobName.SetAttribute("field", "JOBNAME");
            eleJobName.SetAttribute("fieldName", HRResource.GetResource("职务", "009004026863"));
            eleJobName.SetAttribute("valueType", "string");
            eleJobName.SetAttribute("displayType", "");
            eleJobName.SetAttribute("valueRef", "");
            eleCondition.AppendChild(eleJobName);

            System.Xml.XmlElement eleJobType = result.CreateElement("Variable");
            eleJobType.SetAttribute("table", conditionTableName);
            // Job category is the only Guid-typed filter, so its option values below are Guid
            // strings taken from the category rows.
            eleJobType.SetAttribute("field", "JobCategoryID");
            eleJobType.SetAttribute("fieldName", HRResource.GetResource("职务类型", "009004026864"));
            eleJobType.SetAttribute("valueType", "Guid");
            eleJobType.SetAttribute("displayType", "select");
            eleJobType.SetAttribute("valueRef", "JobCategorySelect");
            eleCondition.AppendChild(eleJobType);

            System.Xml.XmlElement eleJobClassName = result.CreateElement("Variable");
            eleJobClassName.SetAttribute("table", conditionTableName);
            eleJobClassName.SetAttribute("field", "JOBCLASSNAME");
            eleJobClassName.SetAttribute("fieldName", HRResource.GetResource("职级", "009004026865"));
            eleJobClassName.SetAttribute("valueType", "string");
            eleJobClassName.SetAttribute("displayType", "");
            eleJobClassName.SetAttribute("valueRef", "");
            eleCondition.AppendChild(eleJobClassName);


            System.Xml.XmlElement eleExamState = result.CreateElement("Variable");
            eleExamState.SetAttribute("table", conditionTableName);
            eleExamState.SetAttribute("field", "ObjectiveStatus");
            eleExamState.SetAttribute("fieldName", HRResource.GetResource("考核状态", "009004026866"));
            eleExamState.SetAttribute("valueType", "string");
            eleExamState.SetAttribute("displayType", "select");
            eleExamState.SetAttribute("valueRef", "ExamStateSelect");
            eleCondition.AppendChild(eleExamState);

            // Adds one JobCategorySelect option per category row, with Name as the text and ID as
            // the value; an empty table simply gives no options.
            DataTable dt = JobCategory.GetAllCategoryForBusinessGroup();
            foreach (DataRow dr in dt.Rows)
            {
                System.Xml.XmlElement jobTypeSelect = result.CreateElement("JobCategorySelect");
                jobTypeSelect.SetAttribute("text", dr["Name"].ToString());
                jobTypeSelect.SetAttribute("value", dr["ID"].ToString());
                eleCondition.AppendChild(jobTypeSelect);
            }

            // Both exam state options use the same localized label as text and value, so the value
            // matched against ObjectiveStatus depends on the current culture.
            System.Xml.XmlElement eleExamStateSelect1 = result.CreateElement("ExamStateSelect");
            eleExamStateSelect1.SetAttribute("text", HRResource.GetResource("进行中", "009004026867"));
            eleExamStateSelect1.SetAttribute("value", HRResource.GetResource("进行中", "009004026867"));
            eleCondition.AppendChild(eleExamStateSelect1);
            System.Xml.XmlElement eleExamStateSelect2 = result.CreateElement("ExamStateSelect");
            eleExamStateSelect2.SetAttribute("text", HRResource.GetResource("已完成", "009004026868"));
            eleExamStateSelect2.SetAttribute("value", HRResource.GetResource("已完成", "009004026868"));
            eleCondition.AppendChild(eleExamStateSelect2);
            return eleCondition;
        }

        /// <summary>
        /// Returns an empty Sort element; no default ordering is added.
        /// </summary>
        private System.Xml.XmlElement GetSortElement(System.Xml.XmlDocument result)
        {
            System.Xml.XmlElement eleSort = result.CreateElement("Sort");
            return eleSort;
        }

        /// <summary>
        /// Every output column targets #result and is marked checked. The job class and exam status
        /// labels reuse the resource keys of the matching filters, so their headings match the
        /// filter names.
        /// </summary>
        private System.Xml.XmlElement GetProhectElement(System.Xml.XmlDocument result)
        {
            System.Xml.XmlElement eleProject = result.CreateElement("Project");

            System.Xml.XmlElement eleAppYear = result.CreateElement("Variable");
            eleAppYear.SetAttribute("table", tableName);
            eleAppYear.SetAttribute("field", "PeriodName");
            eleAppYear.SetAttribute("fieldName", HRResource.GetResource("考核周期", "009004026869"));
            eleAppYear.SetAttribute("checked", "true");
            eleProject.AppendChild(eleAppYear);

            System.Xml.XmlElement eleSolutionName = result.CreateElement("Variable");
            eleSolutionName.SetAttribute("table", tableName);
            eleSolutionName.SetAttribute("field", "SolutionName");
            eleSolutionName.SetAttribute("fieldName", HRResource.GetResource("考核方案", "009004026870"));
            eleSolutionName.SetAttribute("checked", "true");
            eleProject.AppendChild(eleSolutionName);

            System.Xml.XmlElement eleOrgName = result.CreateElement("Variable");
            eleOrgName.SetAttribute("table", tableName);
            eleOrgName.SetAttribute("field", "OrgName");
            eleOrgName.SetAttribute("fieldName", HRResource.GetResource("所属组织单元", "009004026871"));
            eleOrgName.SetAttribute("checked", "true");
            eleProject.AppendChild(eleOrgName);

            System.Xml.XmlElement eleJobClassName = result.CreateElement("Variable");
            eleJobClassName.SetAttribute("table", tableName);
            eleJobClassName.SetAttribute("field", "JOBCLASSNAME");
            eleJobClassName.SetAttribute("fieldName", HRResource.GetResource("职级", "009004026865"));
            eleJobClassName.SetAttribute("checked", "true");
            eleProject.AppendChild(eleJobClassName);

            System.Xml.XmlElement elePERJOBCLASSNUM = result.CreateElement("Variable");
            elePERJOBCLASSNUM.SetAttribute("table", tableName);
            elePERJOBCLASSNUM.SetAttribute("field", "PERJOBCLASSNUM");
            elePERJOBCLASSNUM.SetAttribute("fieldName", HRResource.GetResource("参与考核人数", "009004026872"));
            elePERJOBCLASSNUM.SetAttribute("checked", "true");
            eleProject.AppendChild(elePERJOBCLASSNUM);

            System.Xml.XmlElement eleObjectiveStatus = result.CreateElement("Variable");
            eleObjectiveStatus.SetAttribute("table", tableName);
            eleObjectiveStatus.SetAttribute("field", "ObjectiveStatus");
            eleObjectiveStatus.SetAttribute("fieldName", HRResource.GetResource("考核状态", "009004026866"));
            eleObjectiveStatus.SetAttribute("checked", "true");
            eleProject.AppendChild(eleObjectiveStatus);

            return eleProject;
        }
    }
}
