/*
 * Builds the XML definition that drives a leave-control analysis report.
 * GetVocationTypeQuotaReport assembles one Report element from fixed parts and from three helpers.
 * MakeConditionElement supplies the filter fields and their picker dialogs, MakeSortElement the
 * sort fields, and MakeProjectElement the output columns. MakeProjectElement adds two columns for
 * every leave type read from the database. The localized column labels are instance fields read
 * once at construction and shared by all three helpers, so a field carries the same label in every
 * section.
 */
using System;
using System.Xml;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
    /// <summary>
    /// 假期控制分析表
    /// </summary>
    public class VocationControlReport
    {
        /// <summary>
        /// Field initializers run in each constructor call, so every new instance looks the labels
        /// up for the culture active at that moment.
        /// </summary>
        public String EmployeeColumnName = HRResource.GetResource("职员", "009004027252");
        public String PositionColumnName = HRResource.GetResource("职位", "009004025544");
        public String JobColumnName = HRResource.GetResource("职务", "009004026905");
        public String JobCategoryColumnName = HRResource.GetResource("职务类型", "009004026906");
        public String GradeColumnName = HRResource.GetResource("职等名称","009004026944");
        public String SpecialityCodeColumnName = HRResource.GetResource("职称", "009004026908");
        public String SpecialityCategoryColumnName = HRResource.GetResource("职称类别", "009004027547");
        public String SpecialityLevelColumnName = HRResource.GetResource("职称级别", "009004026910");
        public String EnterDateColumnName = HRResource.GetResource("入司日期", "009004027075");
        public String InPositionDateColumnName = HRResource.GetResource("入职日期", "009004027548");
        public String OrgUnitColumnName = HRResource.GetResource("组织单元", "009004025468");

        public VocationControlReport()
        { }

        #region 假期控制分析
        /// <summary>
        /// The result is a ReportList root holding a single Report child. The child is appended to
        /// the root only after it is complete. Its sections come in a fixed order: Name, Comment,
        /// Condition, Sort, Project, HighLevel, StatisticMode and From.
        /// </summary>
        public XmlDocument GetVocationTypeQuotaReport()
	    {
		    
		    XmlDocument doc = new XmlDocument();
		    // Loading a literal gives the document its root element, so doc.DocumentElement is
		    // non-null when the Report is appended at the end.
		    doc.LoadXml("<ReportList></ReportList>");

		    XmlElement docElement = doc.CreateElement("Report");
            // Records which culture's labels the report was built with. This matters because every
            // fieldName below, and the dynamic column names, are resolved for this culture.
            docElement.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
		    
            XmlElement childElement = doc.CreateElement("Name");
		    // Fixed report key, unlike the localized Comment text that follows.
		    childElement.AppendChild(doc.CreateTextNode("JQGL"));
		    docElement.AppendChild(childElement);

		    childElement = doc.CreateElement("Comment");
		    childElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("假期管理表", "009004027544")));
		    docElement.AppendChild(childElement);

		    // Condition, Sort and Project are built by helpers against the same doc, so their
		    // elements belong to it and can be appended without importing.
		    docElement.AppendChild(MakeConditionElement(doc));
		    
            docElement.AppendChild(MakeSortElement(doc));

            docElement.AppendChild(MakeProjectElement(doc));

		    childElement = doc.CreateElement("HighLevel");
		    childElement.AppendChild(doc.CreateTextNode("../Attendance/VocationManagement_Advance.aspx"));
		    docElement.AppendChild(childElement);

		    // StatisticMode is emitted with an empty Url child rather than omitted.
		    childElement = doc.CreateElement("StatisticMode");
		    XmlElement urlElement = doc.CreateElement("Url");
		    childElement.AppendChild(urlElement);
		    docElement.AppendChild(childElement);

		    // The report reads from HRMS_VocationTypeQuota, while the Condition, Sort and fixed
		    // Project variables name v_Report_WorkInfo as their table.
		    childElement = doc.CreateElement("From");
		    XmlElement fromTableElement = doc.CreateElement("FromTable");
		    fromTableElement.AppendChild(doc.CreateTextNode("HRMS_VocationTypeQuota"));
		    childElement.AppendChild(fromTableElement);
		    docElement.AppendChild(childElement);

		    doc.DocumentElement.AppendChild(docElement);

		    return doc;
        }

        /// <summary>
        /// The labels are inserted into attribute text as they are, so a resource text holding a
        /// double quote, &lt; or &amp; would make the InnerXml assignment fail to parse.
        /// </summary>
        private  XmlElement MakeConditionElement(XmlDocument doc)
        {
            XmlElement docElement = doc.CreateElement("Condition");
            // Each Variable's valueRef names a sibling element below that describes its picker
            // dialog, so the two names must stay identical. Date fields have an empty displayType
            // and valueRef, meaning no dialog. The ampersands in the urls are written as &amp;
            // because this text is parsed as XML.
            docElement.InnerXml = @"			
            <Variable table=""v_Report_WorkInfo"" field=""EM_ID"" fieldName=""" + EmployeeColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""EmployeeTree"" ></Variable>			
            <Variable table=""v_Report_WorkInfo"" field=""PositionID"" fieldName=""" + PositionColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""JobID"" fieldName=""" + JobColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""JobCategoryID"" fieldName=""" + JobCategoryColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""JobGradeID"" fieldName=""" + GradeColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""SpecialityCode"" fieldName=""" + SpecialityCodeColumnName + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""SpecialityCatergory"" fieldName=""" + SpecialityCategoryColumnName + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""SpecialityLevel"" fieldName=""" + SpecialityLevelColumnName + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""EnterDate"" fieldName=""" + EnterDateColumnName + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""InDueDate"" fieldName=""" + InPositionDateColumnName + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
            	
            <EmployeeTree url=""Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml"" title=""" + HRResource.GetResource("职员树", "009004026900") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></EmployeeTree>
            <PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></PositionTree>
            <GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""" + HRResource.GetResource("职等树", "009004026925") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></GradeTree>
            <JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""" + HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></JobTree>
            <JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""" + HRResource.GetResource("职务类型树", "009004026927") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></JobCategoryTree>
            <SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""" + HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
            <SpecialityLevelTree url=""Public/F7Select.aspx?SelectType=specialitylevel&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleLevelXML.xml"" title=""" + HRResource.GetResource("职称级别树", "009004026929") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></SpecialityLevelTree>
            <SpecialityCategoryTree url=""Public/F7Select.aspx?SelectType=specialitycategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath= ../XMLF7/F7PositionTitleCategoryXML.xml"" title=""" + HRResource.GetResource("职称类别树", "009004027549") + @""" feature=""dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes""></SpecialityCategoryTree>
            ";
            return docElement;
        }
			
        /// <summary>
        /// Nine sort keys, all ascending and none with statistics. Unlike the Condition, it keys on
        /// display names such as EmployeeName and JobName rather than ID fields. Position and
        /// organization unit are not among them.
        /// </summary>
        private XmlElement MakeSortElement(XmlDocument doc)
        {
            XmlElement docElement = doc.CreateElement("Sort");
            // Assigning InnerXml replaces any existing children with the parsed markup. Label text
            // follows the same quoting rule as in MakeConditionElement.
            docElement.InnerXml = @"
			<Variable table=""v_Report_WorkInfo"" field=""EmployeeName"" fieldName=""" + EmployeeColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""JobName"" fieldName=""" + JobColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""JobCategoryName"" fieldName=""" + JobCategoryColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""JobGrade"" fieldName=""" + GradeColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""SpecialityCode"" fieldName=""" + SpecialityCodeColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""SpecialityCatergory"" fieldName=""" + SpecialityCategoryColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""SpecialityLevel"" fieldName=""" + SpecialityLevelColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""EnterDate"" fieldName=""" + EnterDateColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""InDueDate"" fieldName=""" + InPositionDateColumnName + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			";

            return docElement;
        }

        /// <summary>
        /// Output columns come in two groups. First are nine fixed work-info columns; employee,
        /// job, position and unit start checked. After them come two generated columns per limited
        /// leave type: a quota-length column and a remaining-leave column.
        /// </summary>
        private XmlElement MakeProjectElement(XmlDocument doc)
        {
            DataTable dt;
            // Only leave types with a nonzero IsLimited value get columns. If none exist, the
            // Project holds just the fixed columns.
            String strSql = @"SELECT * 
									FROM HRMS_VocationTypes where IsLimited<>0";
            DbUtils.RunSelectCommand(strSql, out dt);

            XmlElement docElement = doc.CreateElement("Project");
            // InnerXml must be set before the generated variables are appended. Assigning it
            // afterwards would discard them.
            docElement.InnerXml = @"
			<Variable table=""v_Report_WorkInfo"" field=""EmployeeName"" fieldName=""" + EmployeeColumnName + @""" checked=""true"" ></Variable>			
			<Variable table=""v_Report_WorkInfo"" field=""JobName"" fieldName=""" + JobColumnName + @""" checked=""true"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""JobCategoryName"" fieldName=""" + JobCategoryColumnName + @""" checked=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""JobGrade"" fieldName=""" + GradeColumnName + @""" checked=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""Speciality"" fieldName=""" + SpecialityCodeColumnName + @""" checked=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""SpecialityCatergory"" fieldName=""" + SpecialityCategoryColumnName + @""" checked=""false"" ></Variable>
			<Variable table=""v_Report_WorkInfo"" field=""SpecialityLevel"" fieldName=""" + SpecialityLevelColumnName + @""" checked=""false"" ></Variable>	
            <Variable table=""v_Report_WorkInfo"" field=""PositionName"" fieldName=""" + PositionColumnName + @""" checked=""true"" ></Variable>
            <Variable table=""v_Report_WorkInfo"" field=""UnitName"" fieldName=""" + OrgUnitColumnName + @""" checked=""true"" ></Variable>
			";

            // Clone copies the column schema of HRMS_VocationTypes without its rows. This gives
            // the new rows the same columns, including VocationTypeID, Name, Index_ and IsLimited.
            DataTable dtCloned = dt.Clone();
            dtCloned.Clear();
            string SeparateText = "";
            // The space separator is added only when the culture name is exactly "en" in any case.
            // For "en-US" the lowercased name is "en-us", so the name and label are joined with no
            // space.
            if(HRResource.GetCultureInfo().Name.ToLower()=="en")
            {
                SeparateText = " ";
            }
            // Each source row yields two adjacent rows, quota first and remaining second. For a
            // type named "Annual" under culture "en", the names are "Annual " plus the quota
            // label, and "Annual " plus the remaining label.
            foreach (DataRow row in dt.Rows)
            {
                    DataRow rowNew = dtCloned.NewRow();
                    rowNew["VocationTypeID"] = row["VocationTypeID"].ToString();
                    rowNew["Name"] = row["Name"].ToString() + SeparateText + HRResource.GetResource("额定长度", "009004027545");
                    // A database null reads as DBNull, whose ToString is empty, so such rows get
                    // Index_ -1. Nonempty values are stored as strings and converted by the
                    // column's type.
                    if (row["Index_"] != null && row["Index_"].ToString() != string.Empty)
                    {
                        rowNew["Index_"] = row["Index_"].ToString();
                    }
                    else
                    {
                        rowNew["Index_"] = -1;
                    }
                    rowNew["IsLimited"] = row["IsLimited"].ToString();
                    dtCloned.Rows.Add(rowNew);

                    // The second row repeats the ID, Index_ and IsLimited of the first. Only its
                    // Name suffix differs.
                    rowNew = dtCloned.NewRow();
                    rowNew["VocationTypeID"] = row["VocationTypeID"].ToString();
                    rowNew["Name"] = row["Name"].ToString() + SeparateText + HRResource.GetResource("剩余假期", "009004027546");
                    if (row["Index_"] != null && row["Index_"].ToString() != string.Empty)
                    {
                        rowNew["Index_"] = row["Index_"].ToString();
                    }
                    else
                    {
                        rowNew["Index_"] = -1;
                    }
                    rowNew["IsLimited"] = row["IsLimited"].ToString();
                    dtCloned.Rows.Add(rowNew);
            }
            // Columns are emitted in the row order built above, so each type's quota column
            // directly precedes its remaining column.
            foreach (DataRow clonedRow in dtCloned.Rows)
            {
                docElement.AppendChild(MakeProjectVariable(doc, clonedRow));
            }//end for each

            return docElement;
        }

        /// <summary>
        /// Turns one generated row into a Project column. The same Name text serves as both the
        /// visible label and the bracketed field name.
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement docElement = doc.CreateElement("Variable");

            // The table and field values each hold half of an aggregate expression. Only when
            // concatenated do the parentheses balance. For Name "Annual Quota" they are
            // "sum(vocationManagement" and "[Annual Quota])". The brackets keep names with spaces
            // intact.
            docElement.SetAttribute("table", dr == null ? string.Empty : "sum(vocationManagement");
            docElement.SetAttribute("field", dr == null ? string.Empty : "[" + dr["Name"].ToString() + "])");
            docElement.SetAttribute("fieldName", dr == null ? string.Empty : dr["Name"].ToString());
            // refTable, refField and showField are empty whether or not dr is null. A null dr also
            // empties table, field and fieldName.
            docElement.SetAttribute("refTable", dr == null ? string.Empty : "");
            docElement.SetAttribute("refField", dr == null ? string.Empty : "");
            docElement.SetAttribute("showField", dr == null ? string.Empty : "");
            // Generated columns are always checked, unlike the fixed ones, which carry individual
            // defaults.
            docElement.SetAttribute("checked", "true");
            return docElement;
        }

        #endregion

    }
}
