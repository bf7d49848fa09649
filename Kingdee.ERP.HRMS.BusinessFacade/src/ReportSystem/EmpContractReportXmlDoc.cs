/*
 * Builds the XML definition of an employee-contract report whose filter, sort and column lists all
 * point at the view v_HM_EM_ContractManage. GetContractRptXmlDoc creates a new document with a
 * ReportList root and fills one Report element from its four string arguments. It calls the three
 * private Make…Element helpers, passing the same XmlDocument so the nodes they create can be
 * appended into it. Each helper sets InnerXml from a literal with labels spliced in from
 * HRResource.GetResource, so the resource calls and the XML parse run on every call.
 * MakeProjectVariable builds one column entry from a DataRow instead of from a literal.
 */
using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// Holds no fields, so an instance keeps no state between calls and each call returns a fresh
    /// document.
    /// </summary>
    public class EmpContractReportXmlDoc
    {
        public EmpContractReportXmlDoc()
        { 
        }

        /// <summary>
        /// Returns a document with one Report under ReportList, whose children are appended in the
        /// order Name, Comment, Condition, Sort, Project, HighLevel, StatisticMode, From. The four
        /// arguments go in as text nodes, which the DOM escapes, so a name such as 'A&lt;B' is
        /// stored as text and not parsed as markup.
        /// </summary>
        public XmlDocument GetContractRptXmlDoc(string reportName,string reportDesc,string highLevelUrl,string statisticModeUrl)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<ReportList></ReportList>");

            XmlElement reportEl = xmlDoc.CreateElement("Report");
            // currentInfo carries the Name property of whatever HRResource.GetCultureInfo returns,
            // read at the moment the document is built.
            reportEl.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
 
            XmlElement nameEl = xmlDoc.CreateElement("Name");
            nameEl.AppendChild(xmlDoc.CreateTextNode(reportName));
            reportEl.AppendChild(nameEl);

            // nameEl is only a reused variable; each CreateElement yields a new node, so elements
            // already appended stay where they are.
            nameEl = xmlDoc.CreateElement("Comment");
            nameEl.AppendChild(xmlDoc.CreateTextNode(reportDesc));
            reportEl.AppendChild(nameEl);

            // The helpers create their nodes from xmlDoc because AppendChild throws for a node
            // that belongs to a different XmlDocument.
            reportEl.AppendChild(this.MakeConditionElement(xmlDoc));

            reportEl.AppendChild(this.MakeSortElement(xmlDoc));

            reportEl.AppendChild(this.MakeProjectElement(xmlDoc));

            // HighLevel and StatisticMode each wrap a single Url child holding the caller's URL
            // unchanged.
            nameEl = xmlDoc.CreateElement("HighLevel");
            XmlElement nameEl2 = xmlDoc.CreateElement("Url");
            nameEl2.AppendChild(xmlDoc.CreateTextNode(highLevelUrl));
            nameEl.AppendChild(nameEl2);

            reportEl.AppendChild(nameEl);

            nameEl = xmlDoc.CreateElement("StatisticMode");
            nameEl2 = xmlDoc.CreateElement("Url");
            nameEl2.AppendChild(xmlDoc.CreateTextNode(statisticModeUrl));
            nameEl.AppendChild(nameEl2);

            reportEl.AppendChild(nameEl);

            // The From table is the same view that every Variable built by the helpers gives as
            // its table attribute, so changing the source view means editing all of those places.
            nameEl = xmlDoc.CreateElement("From");
            nameEl2 = xmlDoc.CreateElement("FromTable");
            nameEl2.AppendChild(xmlDoc.CreateTextNode("v_HM_EM_ContractManage"));
            nameEl.AppendChild(nameEl2);
            
            reportEl.AppendChild(nameEl);

            // The finished Report becomes the only child of the ReportList root created by
            // LoadXml.
            xmlDoc.DocumentElement.AppendChild(reportEl);
            return xmlDoc;
        }

        /// <summary>
        /// Builds the Condition section: the filterable fields with their value types, plus the
        /// three picker elements that the dialog entries reference.
        /// </summary>
        private XmlElement MakeConditionElement(XmlDocument doc)
        {
            // Assigning InnerXml parses the string, so every label returned by
            // HRResource.GetResource must be valid attribute text; a double quote or a bare '&' in
            // one makes the assignment throw XmlException.
            XmlElement reportEl = doc.CreateElement("Condition");
 
            //设置变量字段
            reportEl.InnerXml = 
                @"	
				<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />
				<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""" + HRResource.GetResource("职员代码", "009004026903") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""EM_ID"" fieldName=""" + HRResource.GetResource("职员", "009004026724") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""EmployeeTree"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""UnitID"" fieldName=""" + HRResource.GetResource("部门", "009004025616") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""ContractCategory"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""ContractName"" fieldName=""" + HRResource.GetResource("合同名称", "009004026894") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""" + HRResource.GetResource("合同编号", "009004026895") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""" + HRResource.GetResource("合同签订日期", "009004026896") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""" + HRResource.GetResource("合同生效日期", "009004026897") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>	
					<Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""" + HRResource.GetResource("合同到期日", "009004025592") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""" + HRResource.GetResource("合同终止日期", "009004026898") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
					<Variable table=""v_HM_EM_ContractManage"" field=""Remark"" fieldName=""" + HRResource.GetResource("备注", "009004026899") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
					<EmployeeTree url=""Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml"" title=""" + HRResource.GetResource("职员树", "009004026900") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></EmployeeTree>
					<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
					<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004026902") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>";

            // The first Variable has all attributes empty and serves as a blank entry. Entries
            // with displayType "dialog" name, through valueRef, the sibling element carrying the
            // picker URL. For example, valueRef "UnitTree" points at the UnitTree element.
            // Renaming either side breaks that link. The '&amp;' in the URLs is XML escaping, and
            // the parsed attribute holds a plain '&'. Employee, position and unit filters compare
            // on the Guid ID columns, not on the names.
            return reportEl;
        }

        /// <summary>
        /// Builds the Sort section: nine fields, all ASC, with displayStatistic and statistic true
        /// only for EmployeeName and employeeCode and false for the rest. Unlike Condition,
        /// employee, position and unit appear here through their name columns (EmployeeName,
        /// PositionName, UnitName). ContractCategory, ContractName and Remark are not listed.
        /// </summary>
        private XmlElement MakeSortElement(XmlDocument doc)
        {
            XmlElement sortEl = doc.CreateElement("Sort");

            // Assigning InnerXml replaces any children of sortEl with the parsed Variable
            // elements, which are owned by doc.
            sortEl.InnerXml =  @"
				<Variable table=""v_HM_EM_ContractManage"" field=""EmployeeName"" fieldName=""" + HRResource.GetResource("职员", "009004026724") + @""" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""" + HRResource.GetResource("职员代码", "009004026903") + @""" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""PositionName"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""UnitName"" fieldName=""" + HRResource.GetResource("部门", "009004025616") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				 <Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""" + HRResource.GetResource("合同编号", "009004026895") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""" + HRResource.GetResource("合同签订日期", "009004026896") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> 
				<Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""" + HRResource.GetResource("合同生效日期", "009004026897") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""" + HRResource.GetResource("合同到期日", "009004025592") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""" + HRResource.GetResource("合同终止日期", "009004026898") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>";

            return sortEl;
        }

        /// <summary>
        /// Builds the Project section: twelve output columns, each with checked="true". It takes
        /// the filterable fields from Condition except EM_ID, PositionID and UnitID, and puts
        /// EmployeeName, PositionName and UnitName in their place. As a result, the output columns
        /// are the name fields, while the Condition filters use the ID fields.
        /// </summary>
        private XmlElement MakeProjectElement(XmlDocument doc)
        {
            XmlElement projectEl = doc.CreateElement("Project");
            //设置变量字段
            projectEl.InnerXml = @"
			<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""" + HRResource.GetResource("职员代码", "009004026903") + @"""  checked=""true"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""EmployeeName"" fieldName=""" + HRResource.GetResource("职员", "009004026724") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""UnitName"" fieldName=""" + HRResource.GetResource("部门", "009004025616") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""PositionName"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""ContractCategory"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""ContractName"" fieldName=""" + HRResource.GetResource("合同名称", "009004026894") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""" + HRResource.GetResource("合同编号", "009004026895") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""" + HRResource.GetResource("合同签订日期", "009004026896") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""" + HRResource.GetResource("合同生效日期", "009004026897") + @""" checked=""true"" ></Variable> 
				<Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""" + HRResource.GetResource("合同到期日", "009004025592") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""" + HRResource.GetResource("合同终止日期", "009004026898") + @""" checked=""true"" ></Variable>
				<Variable table=""v_HM_EM_ContractManage"" field=""Remark"" fieldName=""" + HRResource.GetResource("备注", "009004026899") + @""" checked=""true"" ></Variable>";
            return projectEl;
        }

        /// <summary>
        /// Builds a single Project Variable from a row's Name column, which supplies both field and
        /// fieldName.
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr)
        {
            XmlElement variableEl = doc.CreateElement("Variable");
            // A null row yields an entry whose attributes are all empty except checked. A non-null
            // row must have a Name column, or the DataRow indexer throws ArgumentException. A
            // DBNull Name becomes an empty string through ToString.
            variableEl.SetAttribute("table", dr == null ? string.Empty : "v_HM_EM_ContractManage");
            variableEl.SetAttribute("field", dr == null ? string.Empty : dr["Name"].ToString());
            variableEl.SetAttribute("fieldName", dr == null ? string.Empty : dr["Name"].ToString());
            // refTable, refField and showField come out empty whether or not a row is given.
            variableEl.SetAttribute("refTable", dr == null ? string.Empty : "");
            variableEl.SetAttribute("refField", dr == null ? string.Empty : "");
            variableEl.SetAttribute("showField", dr == null ? string.Empty : "");
            // checked is set to true in every case, matching each entry of MakeProjectElement.
            variableEl.SetAttribute("checked", "true");
            return variableEl;
        }

    }
}
