/*
 * Produces XML report definitions for employee contract reports. Each one is a ReportList holding
 * one Report with Name, Comment, Condition filter fields and their pickers, Sort options, Project
 * columns, HighLevel and StatisticMode URLs and a From table. GetContractOfEmployeeManageReport
 * writes fixed markup over a view. GetXmlDoc hands its Report to GetContractXmlDoc, which adds
 * fixed employee columns and then one entry per contract field read from metadata by
 * GetContractItems. Labels follow the current culture. Static helpers turn one field's metadata
 * into a LEFT JOIN fragment or read cached labels from application state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// The class declares no fields. Each instance member works only from its arguments, the
    /// current culture and database metadata, so one instance can build any number of reports and
    /// keeps nothing between calls.
    /// </summary>
    public class ContractControlReport
    {
        /// <summary>
        /// Nothing needs setting up, because the builders take what they use as arguments or look
        /// it up on each call.
        /// </summary>
        public ContractControlReport()
        { 
        }

        /// <summary>
        /// Builds the definition for the HTGL report over the v_HM_EM_ContractManage view.
        /// Condition, Sort and Project are built from fixed lists plus culture-specific columns.
        /// </summary>
        public XmlDocument GetContractOfEmployeeManageReport()
        {
            // A new document is built on every call, so a caller may edit the returned tree
            // without affecting later reports. Every element below must be created through retXml,
            // because XmlNode.AppendChild rejects nodes that belong to another document.
            XmlDocument retXml = new XmlDocument();
            // Loading the empty ReportList root first gives DocumentElement a value. The finished
            // Report is appended to that root at the end, and without the root that call would
            // have a null DocumentElement to work on.
            retXml.LoadXml("<ReportList></ReportList>");
            // elt is reused for each simple section. Every element it holds is appended to
            // reportElement before the variable is pointed at the next one, so reassigning it
            // loses nothing.
            XmlElement elt = null;

            //创建反射元素
            XmlElement reportElement = retXml.CreateElement("Report");
            // The culture name is recorded on the report so the consumer knows which language the
            // labels and localized columns belong to.
            reportElement.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
            // The name is the fixed code HTGL. GetXmlDoc, given the same code, picks the same
            // advanced page and uses GetVisible's HTGL list, so both builders share this one code.
            elt = retXml.CreateElement("Name");
            elt.AppendChild(retXml.CreateTextNode("HTGL"));
            reportElement.AppendChild(elt);
            elt = retXml.CreateElement("Comment");
            // HRResource.GetResource is called with a default label and a resource key, the same
            // pattern used for every localized label in this class. The returned text becomes the
            // Comment.
            elt.AppendChild(retXml.CreateTextNode(HRResource.GetResource("职员合同管理表", "009004027251")));
            reportElement.AppendChild(elt);

            //创建Condition元素
            reportElement.AppendChild(MakeConditionElement(retXml));

            //创建Sort元素
            reportElement.AppendChild(MakeSortElement(retXml));

            //创建Projec元素
            reportElement.AppendChild(MakeProjectElement(retXml));

            //高级应用
            elt = retXml.CreateElement("HighLevel");
            // This HighLevel node holds the URL as text directly, whereas GetXmlDoc nests it
            // inside a Url child.
            elt.AppendChild(retXml.CreateTextNode("../HumanManage/ContractOfEmployeesManage_Advance.aspx"));
            reportElement.AppendChild(elt);

            //统计模式
            elt = retXml.CreateElement("StatisticMode");
            // StatisticMode is emitted with an empty Url, so this report offers no statistics
            // page.
            XmlElement statisticMode = retXml.CreateElement("Url");
            // The Url child gets no text node at all, so it serializes as an empty element.
            // GetXmlDoc adds an empty text node instead, which also serializes with no content.
            elt.AppendChild(statisticMode);
            reportElement.AppendChild(elt);

            // 数据来源
            elt = retXml.CreateElement("From");
            // From names a single FromTable. Every Variable built by the Condition, Sort and
            // Project helpers uses this same view as its table attribute, so each field they list
            // has to exist there.
            XmlElement from = retXml.CreateElement("FromTable");
            // This report reads from the view, while GetXmlDoc reads from HM_EM_ContractInfo.
            from.AppendChild(retXml.CreateTextNode("v_HM_EM_ContractManage"));
            elt.AppendChild(from);
            reportElement.AppendChild(elt);

            // The root stays empty until every section is built. The Report's children appear in
            // the order they were appended: Name, Comment, Condition, Sort, Project, HighLevel,
            // StatisticMode and From.
            retXml.DocumentElement.AppendChild(reportElement);

            return retXml;
        }
        /// <summary>
        /// 生成条件节点
        /// </summary>
        /// <returns>XmlElement</returns>
        private XmlElement MakeConditionElement(XmlDocument doc)
        {
            //创建Condition元素
            XmlElement nodeCondition = doc.CreateElement("Condition");
            // The whole Condition is built as text and parsed once at the end. The order in which
            // fragments are appended here is therefore the order of Variable elements a consumer
            // of the report sees.
            StringBuilder sb = new StringBuilder();
            // The first entry has all its attributes empty, the same first entry GetXmlDoc's
            // Condition has. Employee code and three dialog fields follow. Their valueRef names
            // EmployeeTree, PositionTree and UnitTree point to elements emitted later in this same
            // Condition string.
            sb.Append(string.Format(@"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />
			<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""{0}"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""EM_ID"" fieldName=""{1}"" valueType=""Guid"" displayType=""dialog"" valueRef=""EmployeeTree"" ></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""PositionID"" fieldName=""{2}"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""UnitID"" fieldName=""{3}"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable>", 
                HRResource.GetResource("职员代码", "009004026903"), 
                HRResource.GetResource("职员", "009004027252"),
                HRResource.GetResource("职位", "009004025463"),
                HRResource.GetResource("部门", "009004025616")
                ));
            // Culture matching here ignores case. "en" and "zh-cht" select their own category
            // column, and every other culture uses the base column.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                // Only exact lower-cased names match. "en-US" becomes "en-us" and falls to the
                // default column, while "zh-CHT" becomes "zh-cht" and takes the second case.
                case "en":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategoryEN"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>");
                    break;

                case "zh-cht":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategoryCHT"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>");
                    break;
                default:
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategory"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>");
                    break;
            }

            // Placeholders {0} to {19} take the twenty labels below in argument order. Inserting a
            // Variable means renumbering every later placeholder and adding its label at the
            // matching position. The markup holds no literal braces, and any that are added must
            // be doubled for string.Format.
            sb.Append(string.Format(@"  
            <Variable table=""v_HM_EM_ContractManage"" field=""ContractName"" fieldName=""{0}"" valueType=""string"" displayType="""" valueRef="""" ></Variable>       
            <Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""{1}"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""{2}"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""{3}"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""{4}"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""{5}"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""A_unitID"" fieldName=""{6}"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable>		
			<Variable table=""v_HM_EM_ContractManage"" field=""a_address"" fieldName=""{7}"" valueType=""text"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""a_delegateperson"" fieldName=""{8}"" valueType=""Guid"" displayType=""dialog"" valueRef=""EmployeeTree"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""b_address"" fieldName=""{9}"" valueType=""text"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""b_cardID"" fieldName=""{10}"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""StatusID"" fieldName=""{11}"" valueType=""Guid"" displayType=""dialog"" valueRef=""ContractStatusTree"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""ContinueReason"" fieldName=""{12}"" valueType=""text"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""ChangeReason"" fieldName=""{13}"" valueType=""text"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""EndReason"" fieldName=""{14}"" valueType=""text"" displayType="""" valueRef="""" ></Variable>

            <Variable table=""v_HM_EM_ContractManage"" field=""Remark"" fieldName=""{15}"" valueType=""string"" displayType="""" valueRef=""""></Variable>
				
            <EmployeeTree url=""Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml"" title=""{16}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></EmployeeTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""{17}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""{18}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>
            <ContractStatusTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=1888163F-3B70-4DFE-A1C4-E0545E5991FC&amp;xmlpath=../XMLF7/F7PublicCodeXML.xml"" title=""{19}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></ContractStatusTree>",
            HRResource.GetResource("合同名称", "009004026894"),
            HRResource.GetResource("合同编号", "009004026895"),
            HRResource.GetResource("合同签订日期", "009004026896"),
            HRResource.GetResource("合同生效日期", "009004026897"),
            HRResource.GetResource("合同到期日", "009004025592"),
            HRResource.GetResource("合同终止日期", "009004026898"),
            HRResource.GetResource("甲方", "009004027253"),
            HRResource.GetResource("甲方地址", "009004027254"),
            HRResource.GetResource("甲方代表人", "009004027255"),
            HRResource.GetResource("乙方住址", "009004027256"),
            HRResource.GetResource("乙方身份证", "009004027257"),
            HRResource.GetResource("合同状态", "009004027258"),
            HRResource.GetResource("续签原因", "009004027259"),
            HRResource.GetResource("变更原因", "009004027260"),
            HRResource.GetResource("终止/解除原因", "009004027261"),
            HRResource.GetResource("备注", "009004026899"),
            HRResource.GetResource("职员树", "009004026900"),
            HRResource.GetResource("职位树", "009004026901"), 
            HRResource.GetResource("组织单元树", "009004026902"),
            HRResource.GetResource("合同状态树", "009004027262") 
            ));
            // The string is parsed as a whole, so the '&' in URLs must stay as &amp;, and labels
            // must not contain characters that break an attribute.
            nodeCondition.InnerXml = sb.ToString();
            // The element is returned unattached. GetContractOfEmployeeManageReport appends it,
            // which only works because it was created from that same document.
            return nodeCondition;
        }
        /// <summary>
        /// 生成排序节点
        /// </summary>
        /// <returns>XmlElement</returns>
        private XmlElement MakeSortElement(XmlDocument doc)
        {
            //创建Sort元素
            XmlElement nodeSort = doc.CreateElement("Sort");
            // Fixed columns are appended first and the culture-specific status column last, so in
            // every culture the status entry ends the Sort list.
            StringBuilder sb = new StringBuilder();
            // Placeholders {0} to {10} map to the eleven labels below in order. Employee name and
            // code are the only entries in this list marked with displayStatistic and statistic
            // true. The rest are plain ascending sort options.
            sb.Append(string.Format(@"
			<Variable table=""v_HM_EM_ContractManage"" field=""EmployeeName"" fieldName=""{0}"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""{1}"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""PositionName"" fieldName=""{2}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""UnitName"" fieldName=""{3}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""{4}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""{5}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""{6}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""{7}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""{8}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
		    <Variable table=""v_HM_EM_ContractManage"" field=""A_unitName"" fieldName=""{9}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
            <Variable table=""v_HM_EM_ContractManage"" field=""delegateperson"" fieldName=""{10}"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>",
            HRResource.GetResource("职员", "009004027252"),
            HRResource.GetResource("职员代码", "009004026903"),
            HRResource.GetResource("职位", "009004025463"),
            HRResource.GetResource("部门", "009004025616"),
            HRResource.GetResource("合同编号", "009004026895"),
            HRResource.GetResource("合同签订日期", "009004026896"),
            HRResource.GetResource("合同生效日期", "009004026897"),
            HRResource.GetResource("合同到期日", "009004025592"),
            HRResource.GetResource("合同终止日期", "009004026898"),
            HRResource.GetResource("甲方", "009004027253"),
            HRResource.GetResource("甲方代表人", "009004027255")
            ));

            // The status name column follows the same culture rule as the category column in
            // MakeConditionElement.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                // The category switch's exact-match rule applies here too: "en-GB" lower-cases to
                // "en-gb" and sorts on FName, the default status column.
                case "en":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName_EN"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>");
                    break;

                case "zh-cht":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName_CHT"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>");
                    break;

                default:
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>");
                    break;
            }
            // Parsed in one step, like the Condition section.
            nodeSort.InnerXml = sb.ToString();
            // The element is returned detached for the caller to append, like the Condition
            // element.
            return nodeSort;
        }
        /// <summary>
        /// 生成方案节点
        /// </summary>
        /// <returns>XmlElement</returns>
        private XmlElement MakeProjectElement(XmlDocument doc)
        {
            //临时创建Projec元素
            XmlElement nodeProject = doc.CreateElement("Project");
            // Project entries carry only a checked flag. Entries marked true form the default
            // column selection of the report.
            StringBuilder sb = new StringBuilder();
            // The four employee columns open the list and all start checked. {0} to {3} take the
            // labels below in order.
            sb.Append(string.Format(@"
			<Variable table=""v_HM_EM_ContractManage"" field=""employeeCode"" fieldName=""{0}""  checked=""true"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""EmployeeName"" fieldName=""{1}"" checked=""true"" ></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""UnitName"" fieldName=""{2}"" checked=""true"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""PositionName"" fieldName=""{3}"" checked=""true"" ></Variable>",
            HRResource.GetResource("职员代码", "009004026903"),
            HRResource.GetResource("职员", "009004027252"),
            HRResource.GetResource("部门", "009004025616"),
            HRResource.GetResource("职位", "009004025463")
            ));
            // The category column is placed between the fixed employee columns and the contract
            // columns, so this order is the default column order.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "en":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategoryEN"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" checked=""true"" ></Variable>");
                    break;

                case "zh-cht":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategoryCHT"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" checked=""true"" ></Variable>");
                    break;
                default:
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""ContractCategory"" fieldName=""" + HRResource.GetResource("合同类别", "009004026893") + @""" checked=""true"" ></Variable>");
                    break;
            }

            // The address and delegate columns start unchecked. The main contract columns start
            // checked.
            sb.Append(string.Format(@"<Variable table=""v_HM_EM_ContractManage"" field=""ContractName"" fieldName=""{0}"" checked=""true"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""SerialNo"" fieldName=""{1}"" checked=""true"" ></Variable>		            	
			<Variable table=""v_HM_EM_ContractManage"" field=""SignatureDate"" fieldName=""{2}"" checked=""true"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""BeginDate"" fieldName=""{3}"" checked=""true"" ></Variable>            
            <Variable table=""v_HM_EM_ContractManage"" field=""EndDate"" fieldName=""{4}"" checked=""true"" ></Variable>			
			<Variable table=""v_HM_EM_ContractManage"" field=""TerminateDate"" fieldName=""{5}"" checked=""true"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""A_unitName"" fieldName=""{6}"" checked=""false"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""a_address"" fieldName=""{7}"" checked=""false"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""delegateperson"" fieldName=""{8}"" checked=""false"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""b_address"" fieldName=""{9}"" checked=""false"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""b_cardID"" fieldName=""{10}"" checked=""false"" ></Variable>",
            HRResource.GetResource("合同名称", "009004026894"), 
            HRResource.GetResource("合同编号", "009004026895"),
            HRResource.GetResource("合同签订日期", "009004026896"),
            HRResource.GetResource("合同生效日期", "009004026897"),
            HRResource.GetResource("合同到期日", "009004025592"),
            HRResource.GetResource("合同终止日期", "009004026898"),
            HRResource.GetResource("甲方", "009004027253"),
            HRResource.GetResource("甲方地址", "009004027254"),
            HRResource.GetResource("甲方代表人", "009004027255"),
            HRResource.GetResource("乙方住址", "009004027256"),
            HRResource.GetResource("乙方身份证", "009004027257")
            ));
            // The status column for the current culture is added unchecked.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                // Project gets the same culture-chosen status column as Sort, so both lists name
                // the same field for a given culture.
                case "en":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName_EN"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" checked=""false"" ></Variable>");
                    break;

                case "zh-cht":
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName_CHT"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" checked=""false"" ></Variable>");
                    break;
                default:
                    sb.Append(@"
                        <Variable table=""v_HM_EM_ContractManage"" field=""FName"" fieldName=""" + HRResource.GetResource("合同状态", "009004027258") + @""" checked=""false"" ></Variable>");
                    break;
            }

            // Placeholders restart at {0} because this is a separate Format call. Of the four
            // trailing columns, only Remark starts checked.
            sb.Append(string.Format(@"
            <Variable table=""v_HM_EM_ContractManage"" field=""ContinueReason"" fieldName=""{0}"" checked=""false"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""ChangeReason"" fieldName=""{1}"" checked=""false"" ></Variable>
            <Variable table=""v_HM_EM_ContractManage"" field=""EndReason"" fieldName=""{2}"" checked=""false"" ></Variable>
			<Variable table=""v_HM_EM_ContractManage"" field=""Remark"" fieldName=""{3}"" checked=""true"" ></Variable>",
            HRResource.GetResource("续签原因", "009004027259"),
            HRResource.GetResource("变更原因", "009004027260"),
            HRResource.GetResource("终止/解除原因", "009004027261"),
            HRResource.GetResource("备注", "009004026899")));
            // All Project entries share the view as their table, so every field must exist in that
            // view.
            nodeProject.InnerXml = sb.ToString();
            // Project is the last of the three lists to join the report, after Condition and Sort.
            return nodeProject;
        }
        /// <summary>
        /// 生成方案
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr)
        {
            // A null row yields a Variable with empty table, field and name attributes. checked is
            // always "true".
            XmlElement elt = doc.CreateElement("Variable");
            // With a row, both field and fieldName take the row's Name column as stored, so the
            // label is that raw value. The row must have a Name column, or the DataRow indexer
            // throws.
            elt.SetAttribute("table", dr == null ? string.Empty : "v_HM_EM_ContractManage");
            elt.SetAttribute("field", dr == null ? string.Empty : dr["Name"].ToString());
            elt.SetAttribute("fieldName", dr == null ? string.Empty : dr["Name"].ToString());
            elt.SetAttribute("refTable", dr == null ? string.Empty : "");
            elt.SetAttribute("refField", dr == null ? string.Empty : "");
            elt.SetAttribute("showField", dr == null ? string.Empty : "");
            elt.SetAttribute("checked", "true");
            return elt;
        }

        /// <summary>
        /// 构造豪华报表的XML文档对象
        /// </summary>
        /// <param name="type">按不同类型生成报表</param>
        public XmlDocument GetXmlDoc(string type)
        {
            // type is a report code such as MYHT, HTGL, YYXHT, YHTWYW or EmpContractReport. It is
            // written verbatim as Name and as the first Comment. GetContractXmlDoc then appends a
            // second Comment holding the localized title, so this Report has two Comment elements.
            XmlDocument retXml = new XmlDocument();
            retXml.LoadXml("<ReportList></ReportList>");
            XmlElement elt = null;

            //创建反射元素
            XmlElement reportElement = retXml.CreateElement("Report");
            reportElement.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
            elt = retXml.CreateElement("Name");
            elt.AppendChild(retXml.CreateTextNode(type));
            reportElement.AppendChild(elt);
            elt = retXml.CreateElement("Comment");
            elt.AppendChild(retXml.CreateTextNode(type));
            reportElement.AppendChild(elt);

            //增加字段
            GetContractXmlDoc(type, reportElement, retXml);

            //高级应用
            string highLevelUrl = "../HumanManage/ContractOfEmployees_Advance.aspx";
            // Types other than the three listed keep the default advanced-page URL.
            if (type == "MYHT")  //满一年合同
            {
                // These type tests are exact, case-sensitive string comparisons. "myht" or "Htgl"
                // therefore keep the default ContractOfEmployees_Advance page.
                highLevelUrl = "../HumanManage/WorkContractForInvalidationReport_Advance.aspx";
            }
            else if (type == "HTGL")
            {
                highLevelUrl = "../HumanManage/ContractOfEmployeesManage_Advance.aspx";
            }
            else if (type == "EmpContractReport")
            {
                // EmpContractReport's pages live under ../Report/, while the pages for the other
                // named types are under ../HumanManage/.
                highLevelUrl = "../Report/EmpContractReport_Advance.aspx";
            }

            // GetContractXmlDoc has already appended Comment, Project, Condition and Sort. The
            // finished Report therefore lists Name, Comment, Comment, Project, Condition, Sort,
            // HighLevel, StatisticMode and From, in that order.
            elt = retXml.CreateElement("HighLevel");
            XmlElement url = retXml.CreateElement("Url");
            url.AppendChild(retXml.CreateTextNode(highLevelUrl));
            elt.AppendChild(url);
            reportElement.AppendChild(elt);

            //统计模式
            elt = retXml.CreateElement("StatisticMode");
            // url is pointed at a new element. The HighLevel Url was already appended to its
            // parent, so reusing the variable leaves that element in place.
            url = retXml.CreateElement("Url");
            // Only MYHT and EmpContractReport get a statistics page. Every other type emits an
            // empty Url.
            string statisticModeUrl = "";
            if (type == "MYHT")    //满一年合同
            {
                // For MYHT, both the advanced page and the statistics page are
                // WorkContractForInvalidationReport pages.
                statisticModeUrl = "../HumanManage/WorkContractForInvalidationReport_Statistics.aspx";
            }
            else if (type == "EmpContractReport")
            {
                statisticModeUrl = "../Report/EmpContractReport_Stat.aspx";
            }
            // The text node is added even when statisticModeUrl is empty. For HTGL this gives an
            // empty Url, the same shape GetContractOfEmployeeManageReport writes for that code.
            url.AppendChild(retXml.CreateTextNode(statisticModeUrl));
            elt.AppendChild(url);
            reportElement.AppendChild(elt);

            //数据来源
            elt = retXml.CreateElement("From");
            XmlElement from = retXml.CreateElement("FromTable");
            from.AppendChild(retXml.CreateTextNode("HM_EM_ContractInfo"));
            elt.AppendChild(from);
            reportElement.AppendChild(elt);
            // The Report is attached only now, after every section is inside it. The root it is
            // attached to exists because of the LoadXml call at the start.
            retXml.DocumentElement.AppendChild(reportElement);
            return retXml;
        }

        //生成增加字段
        void GetContractXmlDoc(string type, XmlElement reportElement, XmlDocument doc)
        {
            // ab carries one section's markup at a time: Project, then Condition, then Sort. Each
            // is parsed into its element before the builder is emptied for the next one.
            StringBuilder ab = new StringBuilder();
            //创建描述备注
            XmlElement commentElement = doc.CreateElement("Comment");
            // Each entry is a GUID followed by a label, separated by '|'. Only the GUID part
            // matters, because rows are tested with IndexOf on their upper-case FID. Contract
            // fields whose GUID appears here are left out of Project and Condition.
            string hideItems = "24A93B03-1D03-4ADC-B2F5-F3AB9AC77AFB合同文件|A7B4CF39-AAAF-4FBA-B4AC-F5869B8D0FC5源ID|3E635D3B-198C-4DEA-91BE-142D55541BFC唯一标识|35D8FF97-3077-4D08-BBE6-F05926601F13员工ID|07D77E6B-B77F-4B6C-A35C-F7D2B0AD115C是否当前有效";
            // Sort uses this longer list, so it also omits the reason, address and remark fields
            // that Project and Condition still show.
            string showItems = "24A93B03-1D03-4ADC-B2F5-F3AB9AC77AFB合同文件|A7B4CF39-AAAF-4FBA-B4AC-F5869B8D0FC5源ID|3E635D3B-198C-4DEA-91BE-142D55541BFC唯一标识|35D8FF97-3077-4D08-BBE6-F05926601F13员工ID|82FE2938-41FA-4221-B07F-C32B2C35ACE9续签原因|51FA5616-F264-4E4E-9145-2453356C6B48变更原因|90B2CD57-3F2F-4681-84F0-5ECF8ABCB301终止/解除原因|712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4甲方地址|CE51F584-BFEB-4FC8-A18C-E30E37E76566乙方住址|07D77E6B-B77F-4B6C-A35C-F7D2B0AD115C是否当前有效|373CF6D8-D005-4B22-A669-137B65E1957F备注";
            // This label is the default for the days column. YYXHT replaces it with the
            // remaining-days label, and the other types keep this one.
            string overdueDay = HRResource.GetResource("超期天数", "009019031250");
            // Each recognised type adds a localized title. MYHT and any unrecognised type leave
            // commentElement empty, but it is still appended below.
            if (type == "HTGL")  //职员合同管理表
            {
                commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("职员合同管理表", "009004027251")));
            }
            else if (type == "YYXHT")    //有一年合同表
            {
                overdueDay = HRResource.GetResource("剩余天数", "009019031249");
                commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("新劳动合同法", "009004048990")));
            }
            else if (type == "YHTWYW")    //已合同未约为
            {
                overdueDay = HRResource.GetResource("超期天数", "009019031250");
                commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("新劳动合同法", "009004048990")));
            }
            else if (type == "EmpContractReport") //职员合同报表
            {
                commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("职员合同报表", "009020034551")));
                // EmpContractReport drops the last entry from the hide list, so that field appears
                // in its Project and Condition lists.
                hideItems = "24A93B03-1D03-4ADC-B2F5-F3AB9AC77AFB合同文件|A7B4CF39-AAAF-4FBA-B4AC-F5869B8D0FC5源ID|3E635D3B-198C-4DEA-91BE-142D55541BFC唯一标识|35D8FF97-3077-4D08-BBE6-F05926601F13员工ID";
                // This showItems is the default list without its last two entries. For
                // EmpContractReport those two fields are no longer kept out of Sort.
                showItems = "24A93B03-1D03-4ADC-B2F5-F3AB9AC77AFB合同文件|A7B4CF39-AAAF-4FBA-B4AC-F5869B8D0FC5源ID|3E635D3B-198C-4DEA-91BE-142D55541BFC唯一标识|35D8FF97-3077-4D08-BBE6-F05926601F13员工ID|82FE2938-41FA-4221-B07F-C32B2C35ACE9续签原因|51FA5616-F264-4E4E-9145-2453356C6B48变更原因|90B2CD57-3F2F-4681-84F0-5ECF8ABCB301终止/解除原因|712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4甲方地址|CE51F584-BFEB-4FC8-A18C-E30E37E76566乙方住址";
            }
            // The Comment is appended before Project, Condition and Sort, so it sits right after
            // the Comment that GetXmlDoc wrote.
            reportElement.AppendChild(commentElement);

            // Despite its name, this string goes into the Project list. conditionVariable2 is the
            // matching Condition entry and sortVariable the Sort entry.
            string conditionVariable1 = "<Variable table=\"s__HM_EM_Data\" field=\"OverDays\" fieldName=\"" + overdueDay + "\" checked=\"true\" ></Variable>";
            // The Condition version of the days entry is typed int with no picker, so the column
            // is filtered as a plain number.
            string conditionVariable2 = "<Variable table=\"s__HM_EM_Data\" field=\"OverDays\" fieldName=\"" + overdueDay + "\" valueType=\"int\" displayType=\"\" valueRef=\"\"></Variable>";
            // Like the other fixed sort entries, the days entry sorts ascending and is left out of
            // statistics. It lands at the end of the fixed Sort block through placeholder {30}.
            string sortVariable = "<Variable table=\"s__HM_EM_Data\" field=\"OverDays\" fieldName=\"" + overdueDay + "\" sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable>";
            // AvailableContract is read through the s__HM_EM_Data alias, the same alias the days
            // entries use.
            string variable = "<Variable table=\"s__HM_EM_Data\" field=\"AvailableContract\" fieldName=\"" + HRResource.GetResource("有效劳动合同", "009004027263") + "\" checked=\"false\" ></Variable>";
            // The days column exists only for types outside these three, for example YYXHT and
            // YHTWYW.
            if (type == "MYHT" || type == "HTGL" || type == "EmpContractReport")
            { 
                //满一年合同 
                conditionVariable1 = "";
                conditionVariable2 = "";
                sortVariable = "";
            }
            // The valid-contract column is offered only for MYHT, and unchecked by default.
            if (type != "MYHT")
            {
                variable = "";
            }

            // All three lists below iterate this same table, so a field's position follows
            // Sequence_ in each of them.
            DataTable contractTable = GetContractItems();
            // Holds the lower-cased culture name. The lists below take their localized columns
            // from the helper methods instead.
            string curInfo = HRResource.GetCultureInfo().Name.ToLower();
            // fieldName is reused with different meanings. It holds the upper-cased FID in the
            // Project and Sort loops and the lower-cased display name in the Condition loop.
            string fieldName = "";
            // Holds the culture's ref-show column name, which must match the extra column selected
            // by GetContractItems.
            string refShowFieldName = GetRefShowFieldName();

            // The builder is still empty here. Setting Length to 0 clears it in place, the same
            // reset used between sections.
            ab.Length = 0;
            //创建Project元素
            XmlElement projElement = doc.CreateElement("Project");
            // Employee code and name are shown or hidden per report type through GetVisible. The
            // fixed columns below them are always unchecked.
            ab.Append(string.Format(@"\r\n<Variable table=""s__HM_Employees"" field=""Code"" fieldName=""{0}"" checked=""{1}"" ></Variable>\r\n<Variable table=""s__HM_Employees"" field=""Name"" fieldName=""{2}"" checked=""{3}"" ></Variable>",
            GetFieldName(new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A")),
            GetVisible(type, "E4CF25D5-BE8E-44F5-B171-73E938735E8A"),
            GetFieldName(new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3")),
            GetVisible(type, "CB25FACB-5849-47AB-8142-CDD91F1FA3A3")
            ));
            // Inside these verbatim strings, \r\n is four literal characters rather than a line
            // break, so the parsed Project gets backslash text between these Variable elements.
            // The contract-row appends below use ordinary strings, where \r\n is a real CRLF.
            ab.Append(@"\r\n<Variable table=""s__HM_Employees"" field=""Birthday"" fieldName=""" + GetFieldName(new Guid("8BB8F360-7599-4768-B678-EDD447FA4B28")) + @""" checked=""false"" ></Variable>");
            // Unit name, unit full name and position take their checked flag from GetVisible. The
            // full-name GUID is in none of GetVisible's lists, so that column is false for every
            // type. For HTGL the other two are true.
            ab.Append(string.Format(@"\r\n<Variable table=""s__ORG_Unit""		field=""Name"" fieldName=""{0}"" checked=""{1}"" ></Variable>\r\n<Variable table=""s__ORG_Unit""		field=""FullName"" fieldName=""{2}"" checked=""{3}"" ></Variable>\r\n<Variable table=""s__ORG_Position"" field=""Name"" fieldName=""{4}"" checked=""{5}"" ></Variable>",
            GetFieldName(new Guid("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C")),
            GetVisible(type, "CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C"),
            GetFieldName(new Guid("65E460A1-7D81-4D9A-BC7F-314EBB594C9D")),
            GetVisible(type, "65E460A1-7D81-4D9A-BC7F-314EBB594C9D"),
            GetFieldName(new Guid("5C5420A1-CBC6-4263-AD63-0E801A3511A9")),
            GetVisible(type, "5C5420A1-CBC6-4263-AD63-0E801A3511A9")
            ));
            // Job class and job follow as fixed unchecked columns whose labels come from
            // GetFieldName.
            ab.Append(@"\r\n<Variable table=""s__ORG_JobClass"" field=""Name"" fieldName=""" + GetFieldName(new Guid("D3EF0F94-0ACD-4F7C-9068-6C2A957E60B6")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__ORG_Job""		field=""Name"" fieldName=""" + GetFieldName(new Guid("342520DF-5A0C-48F5-A174-AF4A6611B27A")) + @""" checked=""false"" ></Variable>");
            // The same localized public-code column is read through three different aliases,
            // s__HR_Base_PublicCode, s__hbpc4 and s__hbpc5, so each alias needs its own join in
            // the query.
            ab.Append(string.Format(@"\r\n<Variable table=""s__HR_Base_PublicCode""  field=""{0}"" fieldName=""{1}"" checked=""false"" ></Variable>",
            GetFieldNameOfPublicCode(),
            GetFieldName(new Guid("7862F3B2-77AE-4230-A6D3-5EEC9A91E205"))));
            // For culture "en", GetFieldNameOfPublicCode returns FName_EN, so this entry reads
            // s__hbpc4.FName_EN. The label still comes from GetFieldName.
            ab.Append(string.Format(@"\r\n<Variable table=""s__hbpc4"" field=""{0}"" fieldName=""{1}"" checked=""false"" ></Variable>",
            GetFieldNameOfPublicCode(),
            GetFieldName(new Guid("535D7B64-2F34-4FB0-A768-6007E1584414"))));
            ab.Append(string.Format(@"\r\n<Variable table=""s__hbpc5"" field=""{0}"" fieldName=""{1}"" checked=""false"" ></Variable>",
            GetFieldNameOfPublicCode(),
            GetFieldName(new Guid("2097C8AF-B1EE-42FD-A296-AFB27BC66463"))));
            // Work type is checked for YYXHT, YHTWYW, MYHT and unrecognised types, whose lists
            // include its GUID. It is unchecked for HTGL and EmpContractReport.
            ab.Append(string.Format(@"\r\n<Variable table=""s__HM_EM_WorkType"" field=""Name"" fieldName=""{0}"" checked=""{1}"" ></Variable>",
            GetFieldName(new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16")),
            GetVisible(type, "46AADBBE-A802-481F-8CBA-9230D4C64F16")));
            // Example: for YYXHT the enter-date GUID is in GetVisible's list, so checked is
            // "true". For HTGL it is not, so checked is "false". The next two work-info entries
            // follow the same split.
            ab.Append(string.Format(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDate"" fieldName=""{0}"" checked=""{1}"" ></Variable>",
            GetFieldName(new Guid("8762B980-A695-4C87-8BF3-B21060D8C920")),
            GetVisible(type, "8762B980-A695-4C87-8BF3-B21060D8C920")));
            ab.Append(string.Format(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""ProbationTerm"" fieldName=""{0}"" checked=""{1}"" ></Variable>",
            GetFieldName(new Guid("A47C6742-C819-4F83-8AF6-E59A7BF34BD9")),
            GetVisible(type, "A47C6742-C819-4F83-8AF6-E59A7BF34BD9")));
            ab.Append(string.Format(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""InDueDate"" fieldName=""{0}"" checked=""{1}"" ></Variable>",
            GetFieldName(new Guid("C5187708-EDE6-4130-94F1-558B980DC906")),
            GetVisible(type, "C5187708-EDE6-4130-94F1-558B980DC906")));
            // From here down to the skill columns, every entry has checked="false" written in,
            // whatever the type.
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""EnterGroupDate"" fieldName=""" + GetFieldName(new Guid("44879B49-3073-4331-B6AD-02777D27C211")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDeptDate"" fieldName=""" + GetFieldName(new Guid("C1647046-78CA-48D8-9DFA-08C88776E1B1")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""ReJoinGroupDate"" fieldName=""" + GetFieldName(new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""InPositionDate"" fieldName=""" + GetFieldName(new Guid("0314703F-843C-46F1-8887-DF363372523A")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""EmploymentUnitName"" fieldName=""" + GetFieldName(new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""FInJobLevelDate"" fieldName=""" + GetFieldName(new Guid("C7B96546-4178-4F07-9C1B-B53D6F878A26")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""InJobDate"" fieldName=""" + GetFieldName(new Guid("B9A99FD3-A407-432F-B414-0287B0D06378")) + @""" checked=""false"" ></Variable>");
            // s__hbpc2 and s__hbpc3 are two more aliases read through the culture's public-code
            // name column, like s__hbpc4 and s__hbpc5 above.
            ab.Append(string.Format(@"\r\n<Variable table=""s__hbpc2"" field=""{0}"" fieldName=""{1}"" checked=""false"" ></Variable>",
            GetFieldNameOfPublicCode(),
            GetFieldName(new Guid("C5D5AEE2-56A5-4607-901D-33A1383E64B9"))));
            ab.Append(string.Format(@"\r\n<Variable table=""s__hbpc3"" field=""{0}"" fieldName=""{1}"" checked=""false"" ></Variable>",
            GetFieldNameOfPublicCode(),
            GetFieldName(new Guid("2135CF18-8E26-44E9-9591-C5739519D51F"))));
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewStartDate"" fieldName=""" + GetFieldName(new Guid("9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewEndDate"" fieldName=""" + GetFieldName(new Guid("D7B78689-E622-4D1D-A2D9-37858DD3E35F")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_Em_WorkAddInfo"" field=""WorkforcePropCode"" fieldName=""" + GetFieldName(new Guid("5D23AB22-AF99-47B2-BEB8-4610428A7334")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_EM_SkillInfo"" field=""Skill"" fieldName=""" + GetFieldName(new Guid("7796AA92-5AD1-4F9E-8651-5F01FA648C69")) + @""" checked=""false"" ></Variable>");
            ab.Append(@"\r\n<Variable table=""s__HM_EM_SkillInfo"" field=""Level_"" fieldName=""" + GetFieldName(new Guid("15D196DE-FC9B-43AE-A337-48CB3E300CFC")) + @""" checked=""false"" ></Variable>");
            // These are empty strings unless the type keeps them, so they add nothing for the
            // excluded types.
            ab.Append(@"\r\n" + conditionVariable1 + variable);
            // table receives each contract row's lower-cased FSqlFieldName in all three loops
            // below.
            string table = "", field = "";
            // fileTable is the alias used for plain contract columns. GetSqlFromPart and its
            // siblings also attach their joins to this alias, s__HM_EM_Contracts.
            string fileTable = "s__HM_EM_Contracts";
            // The placeholders are table, field, label and checked. The Condition and Sort loops
            // later reassign varFormat to their own shapes.
            string varFormat = "<Variable table=\"{0}\" field=\"{1}\" fieldName=\"{2}\" checked=\"{3}\" ></Variable>";//合同信息列表
            if (contractTable.Rows.Count > 0)
            {
                // Rows arrive in Sequence_ order. Each row produces one Project entry, or none
                // when its FID is in the hide list.
                for (int i = 0; i < contractTable.Rows.Count; i++)
                {
                    // FID is upper-cased because the hide list and the GUID constants below are
                    // upper case and the comparisons are case-sensitive.
                    fieldName = contractTable.Rows[i]["FID"].ToString().ToUpper();
                    // The lower-cased physical column name is used as the field for plain contract
                    // columns.
                    table = contractTable.Rows[i]["FSqlFieldName"].ToString().ToLower();
                    // Trim makes whitespace-only reference metadata count as empty in the
                    // reference test below, so such rows fall through to the plain-column branch.
                    string FRefTableName = contractTable.Rows[i]["FRefTableName"].ToString().Trim();
                    string FRefTableNameAS = contractTable.Rows[i]["FRefTableNameAS"].ToString().Trim();
                    string FRefFieldName = contractTable.Rows[i]["FRefFieldName"].ToString().Trim();
                    // Indexing by refShowFieldName works because GetContractItems selected that
                    // same culture-chosen column. The value is the name of the column shown from
                    // the referenced table.
                    string refShowField = contractTable.Rows[i][refShowFieldName].ToString().Trim();
                    string refShowFieldType = contractTable.Rows[i]["FBusinessTypeID"].ToString().ToLower();

                    // IndexOf searches the whole hide list as one string, so the row is hidden if
                    // its GUID appears anywhere in it. An empty FID gives IndexOf 0 and is
                    // therefore treated as hidden.
                    if (hideItems.IndexOf(fieldName) <= -1)
                    {
                        // These plain contract columns take their visibility from GetVisible.
                        // Other contract fields are mapped to a joined table, and several are
                        // forced unchecked.
                        if (fieldName == "F17811E7-CB80-4633-A531-6BEADA0C45CA"     //合同编号
                            || fieldName == "A9A85984-2C37-4222-B43E-7F2D63AFD086"     //到期日
                            || fieldName == "5F2BDE53-17D4-4B95-823A-F7BF21FC8503"     //合同签定日期
                            || fieldName == "F8AE7AE4-6CD1-4300-B7BE-3FAC0A26084F"     //生效日期
                            || fieldName == "325A470B-6E86-4BD2-930F-2E1881F3B284"    //终止/解除日期
                            || fieldName == "373CF6D8-D005-4B22-A669-137B65E1957F")    //备注
                        {
                            // Example: for HTGL the contract-number GUID is in GetVisible's list,
                            // so checked is "true". For MYHT the fallback list lacks it, so
                            // checked is "false".
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table, contractTable.Rows[i]["FieldName"], GetVisible(type, fieldName)));
                        }
                        else if (fieldName == "57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0")   //合同属性
                        {
                            // This field is displayed through the HR_Base_PublicCode1 alias and
                            // its localized name column, not the raw id stored on the contract.
                            ab.Append("\r\n" + string.Format(varFormat, "HR_Base_PublicCode1", GetFieldNameOfPublicCode(),
                                contractTable.Rows[i]["FieldName"], GetVisible(type, fieldName)));
                        }
                        else if (fieldName == "C6E91480-1463-4D7E-A438-776DCE23D10D")   //单位
                        {
                            // Unit and employee are always unchecked, whatever the report type.
                            ab.Append("\r\n" + string.Format(varFormat, "s__OrgUnitA", "Name", contractTable.Rows[i]["FieldName"], "false"));
                        }
                        else if (fieldName == "E5518941-CF5D-4010-BD14-9440C9C1D3D0")   //职员
                        {
                            ab.Append("\r\n" + string.Format(varFormat, "HM_Employees1", "Name", contractTable.Rows[i]["FieldName"], "false"));
                        }
                        else if (fieldName == "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")   //合同类别
                        {
                            // Category is shown through the culture-chosen public-code name column
                            // of s__HR_Base_Item rather than the contract column itself. Sort uses
                            // the same alias and column.
                            ab.Append("\r\n" + string.Format(varFormat, "s__HR_Base_Item", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"], GetVisible(type, fieldName)));
                        }
                        else if (fieldName == "81C24485-280F-4304-BF9A-57ED47A5DA8F")   //合同名称
                        {
                            ab.Append("\r\n" + string.Format(varFormat, "s__HM_EM_ContractInfo", "Name", contractTable.Rows[i]["FieldName"], GetVisible(type, fieldName)));
                        }
                        else if (fieldName == "0A673259-87C4-4B20-B0E3-E82C9CFB0F46")
                        {  //续签原因
                            // These two reason fields are read through s__hbpc and s__hbpc1 and
                            // always start unchecked. The Sort loop reads them through the same
                            // aliases.
                            ab.Append("\r\n" + string.Format(varFormat, "s__hbpc", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"], "false"));
                        }
                        else if (fieldName == "6182F893-946C-486F-BD1F-DE8D1225D213")
                        {    //变更原因
                            ab.Append("\r\n" + string.Format(varFormat, "s__hbpc1", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"], "false"));
                        }
                        else if (FRefTableName != "" && FRefFieldName != "" && refShowField != "")
                        {
                            // The alias is preferred because the query refers to the joined table
                            // by its alias, so two joins to the same table can stay apart.
                            if (FRefTableNameAS != "")
                            {
                                FRefTableName = FRefTableNameAS;
                            }
                            // Example: FRefTableName "RefT", alias "R1" and show column "Name"
                            // give table="R1" field="Name". With no alias, the table attribute is
                            // RefT.
                            ab.Append("\r\n" + string.Format(varFormat, FRefTableName, refShowField, contractTable.Rows[i]["FieldName"], "false"));
                        }
                        else
                        {
                            // This uses the original-case column name rather than the lower-cased
                            // copy in table.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, contractTable.Rows[i]["FSqlFieldName"], contractTable.Rows[i]["FieldName"], "false"));
                        }
                    }
                }
            }
            // InnerXml parses the whole string at once. Labels from the database are placed into
            // attributes as they are, so a label containing a double quote, '<' or '&' would make
            // the parse throw.
            projElement.InnerXml = ab.ToString();
            // Project is appended before Condition and Sort exist, so it is the first of the three
            // lists in the Report.
            reportElement.AppendChild(projElement);
            // The builder is reused for each section and must be cleared between them, or one
            // section's XML would leak into the next.
            ab.Length = 0;

            //创建Condition元素
            ab.Append(string.Format(@"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""s__HM_Employees"" field=""Code"" fieldName=""{0}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Employees"" field=""Name"" fieldName=""{1}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Employees"" field=""Birthday"" fieldName=""{2}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__org_position"" field=""UnitID"" fieldName=""{3}""  valueType=""guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
			<Variable table=""s__org_position_employee"" field=""PositionID"" fieldName=""{4}""  valueType=""guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""s__ORG_JobClass"" field=""Name"" fieldName=""{5}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__ORG_Job"" field=""ID"" fieldName=""{6}"" valueType=""guid"" displayType=""dialog"" valueRef=""JobTree""></Variable>
			<Variable table=""s__HR_Base_PublicCode"" field=""FName"" fieldName=""{7}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_EmployeesAddInfo"" field=""WorkAddress"" fieldName=""{8}""  valueType=""guid"" displayType=""dialog"" valueRef=""WorkAddressTree""></Variable>
			<Variable table=""s__HM_EmployeesAddInfo"" field=""OtherUnit"" fieldName=""{9}""  valueType=""guid"" displayType=""dialog"" valueRef=""OtherUnitTree""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""Type_"" fieldName=""{10}""  valueType=""guid"" displayType=""dialog"" valueRef=""WorkTypeTree""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDate"" fieldName=""{11}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""ProbationTerm"" fieldName=""{12}""  valueType=""int"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InDueDate"" fieldName=""{13}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterGroupDate"" fieldName=""{14}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDeptDate"" fieldName=""{15}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""ReJoinGroupDate"" fieldName=""{16}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InPositionDate"" fieldName=""{17}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EmploymentUnitName"" fieldName=""{18}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FInJobLevelDate"" fieldName=""{19}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InJobDate"" fieldName=""{20}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FIsReserved"" fieldName=""{21}""  valueType=""guid"" displayType=""select"" valueRef=""select_yesno""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FIsReview"" fieldName=""{22}""  valueType=""guid"" displayType=""select"" valueRef=""select_yesno""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewStartDate"" fieldName=""{23}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewEndDate"" fieldName=""{24}""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_Em_WorkAddInfo"" field=""WorkforcePropCode"" fieldName=""{25}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_EM_SkillInfo"" field=""Skill"" fieldName=""{26}""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""s__HM_EM_SkillInfo"" field=""Level_"" fieldName=""{27}""  valueType=""int"" displayType="""" valueRef=""""></Variable>
			{28}",
            GetFieldName(new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A")),
            GetFieldName(new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3")),
            GetFieldName(new Guid("8BB8F360-7599-4768-B678-EDD447FA4B28")),
            GetFieldName(new Guid("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C")),
            GetFieldName(new Guid("5C5420A1-CBC6-4263-AD63-0E801A3511A9")),
            GetFieldName(new Guid("D3EF0F94-0ACD-4F7C-9068-6C2A957E60B6")),
            GetFieldName(new Guid("342520DF-5A0C-48F5-A174-AF4A6611B27A")),
            GetFieldName(new Guid("7862F3B2-77AE-4230-A6D3-5EEC9A91E205")),
            GetFieldName(new Guid("535D7B64-2F34-4FB0-A768-6007E1584414")),
            GetFieldName(new Guid("2097C8AF-B1EE-42FD-A296-AFB27BC66463")),
            GetFieldName(new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16")),
            GetFieldName(new Guid("8762B980-A695-4C87-8BF3-B21060D8C920")),
            GetFieldName(new Guid("A47C6742-C819-4F83-8AF6-E59A7BF34BD9")),
            GetFieldName(new Guid("C5187708-EDE6-4130-94F1-558B980DC906")),
            GetFieldName(new Guid("44879B49-3073-4331-B6AD-02777D27C211")),
            GetFieldName(new Guid("C1647046-78CA-48D8-9DFA-08C88776E1B1")),
            GetFieldName(new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799")),
            GetFieldName(new Guid("0314703F-843C-46F1-8887-DF363372523A")),
            GetFieldName(new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37")),
            GetFieldName(new Guid("C7B96546-4178-4F07-9C1B-B53D6F878A26")),
            GetFieldName(new Guid("B9A99FD3-A407-432F-B414-0287B0D06378")),
            GetFieldName(new Guid("C5D5AEE2-56A5-4607-901D-33A1383E64B9")),
            GetFieldName(new Guid("2135CF18-8E26-44E9-9591-C5739519D51F")),
            GetFieldName(new Guid("9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4")),
            GetFieldName(new Guid("D7B78689-E622-4D1D-A2D9-37858DD3E35F")),
            GetFieldName(new Guid("5D23AB22-AF99-47B2-BEB8-4610428A7334")),
            GetFieldName(new Guid("7796AA92-5AD1-4F9E-8651-5F01FA648C69")),
            GetFieldName(new Guid("15D196DE-FC9B-43AE-A337-48CB3E300CFC")),
            conditionVariable2));

            // The fixed part above ends with {28}, which is conditionVariable2. That value is
            // empty for MYHT, HTGL and EmpContractReport, so those types get no days filter.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The Condition format adds valueType, displayType and valueRef. valueRef names a
            // sibling element in the same Condition holding that field's options or picker.
            varFormat = "<Variable table=\"{0}\" field=\"{1}\" fieldName=\"{2}\"  valueType=\"{3}\" displayType=\"{4}\" valueRef=\"{5}\"></Variable>";
            if (contractTable.Rows.Count > 0)
            {
                for (int i = 0; i < contractTable.Rows.Count; i++)
                {
                    // In this loop table is the lower-cased SQL column. It serves as the field
                    // attribute and, for some rows, as the name of option elements.
                    table = contractTable.Rows[i]["FSqlFieldName"].ToString().ToLower();
                    // valueType is lower-cased so that the bit test below and GetType both see
                    // lower-case type names.
                    string valueType = contractTable.Rows[i]["FValueType"].ToString().ToLower();

                    //处理组织单元及单位，组合对象
                    fieldName = contractTable.Rows[i]["FieldName"].ToString().ToLower();
                    // Only the final branch, for columns with no reference, uses dataType. The
                    // earlier branches write their own value types.
                    string dataType = GetType(valueType);
                    string fieldId = contractTable.Rows[i]["FID"].ToString().ToUpper();
                    string FRefTableName = contractTable.Rows[i]["FRefTableName"].ToString().Trim();
                    string FRefTableNameAS = contractTable.Rows[i]["FRefTableNameAS"].ToString().Trim();
                    string FRefFieldName = contractTable.Rows[i]["FRefFieldName"].ToString().Trim();
                    string refShowField = contractTable.Rows[i][refShowFieldName].ToString().Trim();
                    string refShowFieldType = contractTable.Rows[i]["FBusinessTypeID"].ToString().ToLower();
                    // The hide list is applied to the upper-cased FID, matching how the list
                    // stores GUIDs.
                    if (hideItems.IndexOf(fieldId) <= -1)
                    {
                        // The category id passed to GetPublicCodeList for these options is the
                        // same id used as the InParam of ContractStatusTree in
                        // MakeConditionElement.
                        if (fieldId == "57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0")
                        {   //合同属性
                            // Project and Sort show this field through HR_Base_PublicCode1. The
                            // filter instead targets the raw column on the contract table, and its
                            // option values are public-code FIDs.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                contractTable.Rows[i]["FieldName"], "guid", "select", "ContractStatus"));

                            //如果是合同属性，需要过滤状态
                            DataTable pubList = GetPublicCodeList("1888163F-3B70-4DFE-A1C4-E0545E5991FC");
                            // Each option's value is the code's FID and its text is the localized
                            // FName. SecurityElement.Escape turns <, >, &, double quotes and
                            // single quotes into entities, so the names can sit inside attributes.
                            foreach (DataRow dr in pubList.Rows)
                            {
                                ab.Append("\r\n<ContractStatus value=\"" + System.Security.SecurityElement.Escape(dr["FID"].ToString())
                                    + "\" text=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "\" ></ContractStatus>");
                            }
                        }
                        else if (fieldId == "C6E91480-1463-4D7E-A438-776DCE23D10D")
                        {   //所属单位
                            // The unit and employee filters reuse the shared UnitTree and
                            // EmployeeTree pickers appended after the loop, and compare the raw
                            // guid stored in the contract column.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                contractTable.Rows[i]["FieldName"], "guid", "dialog", "UnitTree"));
                        }
                        else if (fieldId == "E5518941-CF5D-4010-BD14-9440C9C1D3D0")
                        {   //职员
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                contractTable.Rows[i]["FieldName"], "guid", "dialog", "EmployeeTree"));
                        }
                        else if (fieldId == "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")
                        {   //合同类别
                            // Category and contract name filter on text columns of their joined
                            // aliases, so they take no picker and their valueType is string.
                            ab.Append("\r\n" + string.Format(varFormat, "s__HR_Base_Item", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"], "string", "", ""));
                        }
                        else if (fieldId == "81C24485-280F-4304-BF9A-57ED47A5DA8F")
                        {   //合同名称
                            ab.Append("\r\n" + string.Format(varFormat, "s__HM_EM_ContractInfo", "Name", contractTable.Rows[i]["FieldName"], "string", "", ""));
                        }
                        else if (fieldId == "0A673259-87C4-4B20-B0E3-E82C9CFB0F46")
                        {   //续签原因
                            // The lower-cased column name serves both as the field and as the
                            // valueRef, so the option elements below are named after the column
                            // itself.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                contractTable.Rows[i]["FieldName"], "guid", "select", table));

                            //如果是引用公共编码，需要添加value
                            string typeId0 = contractTable.Rows[i]["FBusinessTypeID"].ToString().ToLower();
                            // The row's own business type id, lower-cased, selects which
                            // public-code category supplies the options.
                            DataTable pubList = GetPublicCodeList(typeId0);
                            foreach (DataRow dr in pubList.Rows)
                            {
                                // Option elements are named after the column: for a column col1
                                // the entries are <col1 value="..." text="..."></col1>. The column
                                // name must therefore also be a valid XML element name.
                                ab.Append("\r\n<" + table + " value=\"" + System.Security.SecurityElement.Escape(dr["FID"].ToString())
                                    + "\" text=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "\"></" + table + ">");
                            }
                        }
                        else if (fieldId == "6182F893-946C-486F-BD1F-DE8D1225D213")
                        {    //变更原因
                            // One field yields two condition entries on the same column, each
                            // opening its own public-code picker. Their valueRef names must match
                            // the two picker elements appended next.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                HRResource.GetResource("终止劳动合同原因", "009004048994"), "guid", "dialog", "FEndWorkContractReason1"));
                            // Both entries filter the same column with guid values chosen in a
                            // dialog. Only their labels and picker names tell them apart.
                            ab.Append("\r\n" + string.Format(varFormat, fileTable, table,
                                HRResource.GetResource("解除劳动合同原因", "009004048995"), "guid", "dialog", "FEndWorkContractReason2"));

                            //增加Custom属性
                            ab.Append(@"
<FEndWorkContractReason1 url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=A4319E72-21C2-406f-9B68-57100FDA708F&amp;xmlpath=../XMLF7/F7PublicCodeXML.xml&amp;showlevel=10&amp;TableXml=&amp;DisplayType=report"" title=""" + HRResource.GetResource("终止劳动合同原因", "009004048994") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></FEndWorkContractReason1>");
                            ab.Append(@"
<FEndWorkContractReason2 url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=4995AE05-A93F-4a1e-84B6-F8CCDC557C93&amp;xmlpath=../XMLF7/F7PublicCodeXML.xml&amp;showlevel=10&amp;TableXml=&amp;DisplayType=report"" title=""" + HRResource.GetResource("终止劳动合同原因", "009004048995") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></FEndWorkContractReason2>");
                        }
                        else if (valueType == "bit")
                        {
                            // Bit columns are typed guid and filtered with select_yesno, whose
                            // options 1 and 0 are appended after the loop. The table literal here
                            // is the same alias as fileTable.
                            ab.Append("\r\n" + string.Format(varFormat, "s__HM_EM_Contracts", table,
                                contractTable.Rows[i]["FieldName"], "guid", "select", "select_yesno"));
                        }
                        else
                        {
                            // Referenced fields become select lists over the joined alias. Field
                            // names without a reference fall back to a plain typed entry on the
                            // contract table.
                            if (FRefTableName != "" && FRefFieldName != "" && refShowField != "")
                            {
                                string FRefTableName1 = contractTable.Rows[i]["FRefTableName"].ToString().Trim();
                                // Lower-casing makes this check ignore case, so
                                // "HR_Base_PublicCode" and "hr_base_publiccode" both take the
                                // public-code branch.
                                if (FRefTableName1.ToLower() == "hr_base_publiccode")
                                {
                                    //公共编码作为枚举类型显示，
                                    string valueRef = "Select_" + table;

                                    // This passes FRefTableNameAS directly, unlike the Project and
                                    // Sort loops, which fall back to FRefTableName when the alias
                                    // is empty.
                                    ab.Append("\r\n" + string.Format(varFormat, FRefTableNameAS, refShowField,
                                        fieldName, "guid", "select", valueRef));

                                    //如果是引用公共编码，需要添加value
                                    DataTable pubList = GetPublicCodeList(refShowFieldType);
                                    foreach (DataRow dr in pubList.Rows)
                                    {
                                        // Both value and text are the localized name, so a chosen
                                        // option is compared against the show column rather than
                                        // the code id.
                                        ab.Append("\r\n<" + valueRef + " value=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "\" text=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "\"></" + valueRef + ">");
                                    }
                                }
                                else
                                {
                                    //引用表的作为枚举类型显示，valueRef使用Select_+fieldName                            
                                    string valueRef = "Select_" + table;

                                    // Other referenced tables use the same Select_ prefix. For a
                                    // column col1 the options are elements named Select_col1,
                                    // matching this entry's valueRef.
                                    ab.Append("\r\n" + string.Format(varFormat, FRefTableNameAS, refShowField,
                                        fieldName, "guid", "select", valueRef));

                                    //如果是引用公共编码，需要添加value
                                    DataTable pubList = GetRefFields(table);
                                    // GetRefFields looks up this column's reference metadata and
                                    // returns every row of the referenced table as FID and FName.
                                    // Only FName is used here, for both value and text.
                                    foreach (DataRow dr in pubList.Rows)
                                    {
                                        ab.Append("\r\n<" + valueRef + " value=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString())
                                            + "\" text=\"" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "\"></" + valueRef + ">");
                                    }
                                }

                            }
                            else
                            {
                                // Unreferenced columns carry the SQL type mapped by GetType, e.g.
                                // "smalldatetime" becomes "datetime".
                                ab.Append("\r\n" + string.Format(varFormat, fileTable, table, contractTable.Rows[i]["FieldName"], dataType, "", ""));
                            }
                        }

                    }
                }
            }
            // These shared options and pickers serve every valueRef used above, such as
            // select_yesno, EmployeeTree and UnitTree. Renaming one here requires renaming every
            // Variable that refers to it.
            ab.Append(string.Format(@"
			<select_yesno value=""1"" text=""{0}"" ></select_yesno>
			<select_yesno value=""0"" text=""{1}"" ></select_yesno>            
			<EmployeeTree url=""Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml"" title=""{2}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></EmployeeTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""{3}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""{4}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>
			<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""{5}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
			<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""{6}"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
			<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""{7}"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
			<WorkTypeTree url=""Public/F7Select.aspx?SelectType=emptype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeTypeXML.xml"" title=""{8}"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
			<WorkAddressTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=58E7EF4A-FEA1-4242-866B-F8F341F718CF&amp;displayField=Name&amp;xmlpath=../XMLF7/F7PublicCodeXML.xml&amp;showlevel=3"" title="""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkAddressTree>
			<OtherUnitTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=8BC4238B-6F41-4B69-8510-95B63F687FE2&amp;displayField=Name&amp;xmlpath=../XMLF7/F7PublicCodeXML.xml&amp;showlevel=3"" title="""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></OtherUnitTree>	
			",
            HRResource.GetResource("是", "009004050497"),
            HRResource.GetResource("否", "009004050498"),
            HRResource.GetResource("职员树", "009004026900"),
            HRResource.GetResource("职位树", "009004026901"),
            HRResource.GetResource("组织单元树", "009004026902"),
            HRResource.GetResource("职等树", "009004026925"),
            HRResource.GetResource("职务树", "009001024385"),
            HRResource.GetResource("职称级别树", "009004027270"),
            HRResource.GetResource("员工类别树", "009004026924")
            ));
            // The whole Condition is parsed in one step. Each valueRef only has to match an
            // element somewhere in the same string, whether before or after its Variable.
            conditionElement.InnerXml = ab.ToString();
            reportElement.AppendChild(conditionElement);
            ab.Length = 0;
            //创建Sort元素
            {
                // Sort follows the same pattern: fixed employee and work columns first, then the
                // contract rows filtered by showItems.
                XmlElement sortElement = doc.CreateElement("Sort");
                // Only EmpContractReport marks employee code and name as statistic columns. Every
                // other type lists them as plain sort options.
                if (type == "EmpContractReport")
                {
                    ab.Append(string.Format(@"
				<Variable table=""s__HM_Employees"" field=""Code"" fieldName=""{0}"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
				<Variable table=""s__HM_Employees"" field=""Name"" fieldName=""{1}"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>",
                        GetFieldName(new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A")),
                        GetFieldName(new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3"))));

                }
                else
                {
                    ab.Append(string.Format(@"
				<Variable table=""s__HM_Employees"" field=""Code"" fieldName=""{0}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				<Variable table=""s__HM_Employees"" field=""Name"" fieldName=""{1}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>", 
                        GetFieldName(new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A")),
                        GetFieldName(new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3"))));
                }
                // Placeholder {30} receives sortVariable, which is empty for types without the
                // days column.
                ab.Append(string.Format(@"			
			<Variable table=""s__HM_Employees"" field=""Birthday"" fieldName=""{0}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__ORG_Unit"" field=""Name"" fieldName=""{1}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__ORG_Unit"" field=""FullName"" fieldName=""{2}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__ORG_Position"" field=""Name"" fieldName=""{3}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__ORG_JobClass"" field=""Name"" fieldName=""{4}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__ORG_Job"" field=""Name"" fieldName=""{5}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HR_Base_PublicCode"" field=""{6}"" fieldName=""{7}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__hbpc4"" field=""{8}"" fieldName=""{9}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__hbpc5"" field=""{10}"" fieldName=""{11}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_EM_WorkType"" field=""Name"" fieldName=""{12}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDate"" fieldName=""{13}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""ProbationTerm"" fieldName=""{14}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InDueDate"" fieldName=""{15}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterGroupDate"" fieldName=""{16}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EnterDeptDate"" fieldName=""{17}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""ReJoinGroupDate"" fieldName=""{18}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InPositionDate"" fieldName=""{19}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""EmploymentUnitName"" fieldName=""{20}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FInJobLevelDate"" fieldName=""{21}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""InJobDate"" fieldName=""{22}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FIsReserved"" fieldName=""{23}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FIsReview"" fieldName=""{24}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewStartDate"" fieldName=""{25}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>e>
			<Variable table=""s__HM_Em_WorkInfo"" field=""FReviewEndDate"" fieldName=""{26}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_Em_WorkAddInfo"" field=""WorkforcePropCode"" fieldName=""{27}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_EM_SkillInfo"" field=""Skill"" fieldName=""{28}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""s__HM_EM_SkillInfo"" field=""Level_"" fieldName=""{29}"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			{30}",            
                GetFieldName(new Guid("8BB8F360-7599-4768-B678-EDD447FA4B28")),
                GetFieldName(new Guid("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C")),
                GetFieldName(new Guid("65E460A1-7D81-4D9A-BC7F-314EBB594C9D")),
                GetFieldName(new Guid("5C5420A1-CBC6-4263-AD63-0E801A3511A9")),
                GetFieldName(new Guid("D3EF0F94-0ACD-4F7C-9068-6C2A957E60B6")),
                GetFieldName(new Guid("342520DF-5A0C-48F5-A174-AF4A6611B27A")),
                GetFieldNameOfPublicCode(),
                GetFieldName(new Guid("7862F3B2-77AE-4230-A6D3-5EEC9A91E205")),
                GetFieldNameOfPublicCode(),
                GetFieldName(new Guid("535D7B64-2F34-4FB0-A768-6007E1584414")),
                GetFieldNameOfPublicCode(),
                GetFieldName(new Guid("2097C8AF-B1EE-42FD-A296-AFB27BC66463")),
                GetFieldName(new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16")),
                GetFieldName(new Guid("8762B980-A695-4C87-8BF3-B21060D8C920")),
                GetFieldName(new Guid("A47C6742-C819-4F83-8AF6-E59A7BF34BD9")),
                GetFieldName(new Guid("C5187708-EDE6-4130-94F1-558B980DC906")),
                GetFieldName(new Guid("44879B49-3073-4331-B6AD-02777D27C211")),
                GetFieldName(new Guid("C1647046-78CA-48D8-9DFA-08C88776E1B1")),
                GetFieldName(new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799")),
                GetFieldName(new Guid("0314703F-843C-46F1-8887-DF363372523A")),
                GetFieldName(new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37")),
                GetFieldName(new Guid("C7B96546-4178-4F07-9C1B-B53D6F878A26")),
                GetFieldName(new Guid("B9A99FD3-A407-432F-B414-0287B0D06378")),
                GetFieldName(new Guid("C5D5AEE2-56A5-4607-901D-33A1383E64B9")),
                GetFieldName(new Guid("2135CF18-8E26-44E9-9591-C5739519D51F")),
                GetFieldName(new Guid("9C4297D6-AD12-4CD0-8BAC-BD3DF5D997E4")),
                GetFieldName(new Guid("D7B78689-E622-4D1D-A2D9-37858DD3E35F")),
                GetFieldName(new Guid("5D23AB22-AF99-47B2-BEB8-4610428A7334")),
                GetFieldName(new Guid("7796AA92-5AD1-4F9E-8651-5F01FA648C69")),
                GetFieldName(new Guid("15D196DE-FC9B-43AE-A337-48CB3E300CFC")),
                sortVariable));
                // Every contract-derived sort entry ascends and is excluded from statistics.
                varFormat = "<Variable table=\"{0}\" field=\"{1}\" fieldName=\"{2}\" sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable>";
                if (contractTable.Rows.Count > 0)
                {
                    for (int i = 0; i < contractTable.Rows.Count; i++)
                    {
                        // Sort reads the same per-row metadata as Project, and fieldName again
                        // holds the upper-cased FID for the GUID tests below.
                        table = contractTable.Rows[i]["FSqlFieldName"].ToString().ToLower();
                        fieldName = contractTable.Rows[i]["FID"].ToString().ToUpper();
                        string FRefTableName = contractTable.Rows[i]["FRefTableName"].ToString().Trim();
                        string FRefTableNameAS = contractTable.Rows[i]["FRefTableNameAS"].ToString().Trim();
                        string FRefFieldName = contractTable.Rows[i]["FRefFieldName"].ToString().Trim();
                        string refShowField = contractTable.Rows[i][refShowFieldName].ToString().Trim();
                        string refShowFieldType = contractTable.Rows[i]["FBusinessTypeID"].ToString().ToLower();
                        // Sort filters on showItems, not hideItems, so its set of contract fields
                        // differs from Project and Condition.
                        if (showItems.IndexOf(fieldName) <= -1)
                        {
                            if (fieldName == "57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0")
                            {      //合同属性
                                // Sort shows contract property through HR_Base_PublicCode1, as
                                // Project does, so the sorted value is the localized code name
                                // rather than the stored id.
                                ab.Append("\r\n" + string.Format(varFormat, "HR_Base_PublicCode1", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "C6E91480-1463-4D7E-A438-776DCE23D10D")
                            {   //所属单位
                                // Unit and employee sort on the Name of their joined aliases,
                                // s__OrgUnitA and HM_Employees1, the same aliases Project shows.
                                ab.Append("\r\n" + string.Format(varFormat, "s__OrgUnitA", "Name", contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "E5518941-CF5D-4010-BD14-9440C9C1D3D0")
                            {   //职员
                                ab.Append("\r\n" + string.Format(varFormat, "HM_Employees1", "Name", contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")
                            {   //合同类别
                                ab.Append("\r\n" + string.Format(varFormat, "s__HR_Base_Item", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "81C24485-280F-4304-BF9A-57ED47A5DA8F")
                            {  //合同名称
                                ab.Append("\r\n" + string.Format(varFormat, "s__HM_EM_ContractInfo", "Name", contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "0A673259-87C4-4B20-B0E3-E82C9CFB0F46")
                            {   //续签原因
                                ab.Append("\r\n" + string.Format(varFormat, "s__hbpc", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"]));
                            }
                            else if (fieldName == "6182F893-946C-486F-BD1F-DE8D1225D213")
                            {    //变更原因
                                ab.Append("\r\n" + string.Format(varFormat, "s__hbpc1", GetFieldNameOfPublicCode(), contractTable.Rows[i]["FieldName"]));
                            }
                            else if (FRefTableName != "" && FRefFieldName != "" && refShowField != "")
                            {
                                // Same alias preference as in the Project loop.
                                if (FRefTableNameAS != "")
                                {
                                    FRefTableName = FRefTableNameAS;
                                }
                                ab.Append("\r\n" + string.Format(varFormat, FRefTableName, refShowField, contractTable.Rows[i]["FieldName"]));
                            }
                            else
                            {
                                // Unlike Project's fallback, the field here is the lower-cased
                                // copy in table rather than the original-case FSqlFieldName.
                                ab.Append("\r\n" + string.Format(varFormat, fileTable, table, contractTable.Rows[i]["FieldName"]));
                            }
                        }
                    }
                }
                // Parsed in one step like the other sections, so every appended fragment must be
                // well-formed XML.
                sortElement.InnerXml = ab.ToString();
                // Sort is the last section GetContractXmlDoc adds. GetXmlDoc then appends
                // HighLevel, StatisticMode and From after it.
                reportElement.AppendChild(sortElement);
            }
        }

        /// <summary>
        /// 根据类型获取对应的显示字段
        /// </summary>
        private string GetVisible(string type, string name)
        {
            // Each list is a single string searched with IndexOf, so the result is "true" whenever
            // name occurs anywhere in it. The bool is lower-cased to the attribute values "true"
            // and "false". An empty name would give "true" for every type.
            if (type == "YYXHT") //有一年合同
            {
                // Entries such as the remaining-days label carry no GUID, so a GUID name can never
                // match them. They do not affect the result for GUID lookups.
                return (("E4CF25D5-BE8E-44F5-B171-73E938735E8A职员代码|CB25FACB-5849-47AB-8142-CDD91F1FA3A3姓名|46AADBBE-A802-481F-8CBA-9230D4C64F16员工类别" +
                    "|F17811E7-CB80-4633-A531-6BEADA0C45CA合同编号|81C24485-280F-4304-BF9A-57ED47A5DA8F合同名称|A9A85984-2C37-4222-B43E-7F2D63AFD086到期日|剩余天数" +
                    "|CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C组织单元名称|5C5420A1-CBC6-4263-AD63-0E801A3511A9职位名称|8762B980-A695-4C87-8BF3-B21060D8C920入司日期" +
                    "|A47C6742-C819-4F83-8AF6-E59A7BF34BD9试用期|C5187708-EDE6-4130-94F1-558B980DC906转正日期").IndexOf(name) > -1).ToString().ToLower();
            }
            else if (type == "YHTWYW") //已合同未约为
            {
                // YHTWYW's list is YYXHT's list plus the contract property GUID, so this is the
                // only type that checks that column in Project.
                return (("E4CF25D5-BE8E-44F5-B171-73E938735E8A职员代码|CB25FACB-5849-47AB-8142-CDD91F1FA3A3姓名|46AADBBE-A802-481F-8CBA-9230D4C64F16员工类别" +
                "|F17811E7-CB80-4633-A531-6BEADA0C45CA合同编号|81C24485-280F-4304-BF9A-57ED47A5DA8F合同名称|57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0合同属性" +
                "|A9A85984-2C37-4222-B43E-7F2D63AFD086到期日|超期天数|CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C组织单元名称|5C5420A1-CBC6-4263-AD63-0E801A3511A9职位名称" +
                "|8762B980-A695-4C87-8BF3-B21060D8C920入司日期|A47C6742-C819-4F83-8AF6-E59A7BF34BD9试用期|C5187708-EDE6-4130-94F1-558B980DC906转正日期").IndexOf(name) > -1).ToString().ToLower();
            }
            else if (type == "HTGL") //职员合同管理表
            {
                // HTGL's list holds eleven GUIDs and no work-type or work-info entries, so for
                // this type those columns start unchecked.
                return (("E4CF25D5-BE8E-44F5-B171-73E938735E8A职员代码|CB25FACB-5849-47AB-8142-CDD91F1FA3A3姓名|CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C组织单元名称" +
                   "|5C5420A1-CBC6-4263-AD63-0E801A3511A9职位名称|ECABC9C6-AB1B-4B7D-815F-46B2B4246C79合同类别" +
               "|81C24485-280F-4304-BF9A-57ED47A5DA8F合同名称|F17811E7-CB80-4633-A531-6BEADA0C45CA合同编号|5F2BDE53-17D4-4B95-823A-F7BF21FC8503合同签定日期" +
               "|A9A85984-2C37-4222-B43E-7F2D63AFD086到期日|325A470B-6E86-4BD2-930F-2E1881F3B284终止/解除日期|373CF6D8-D005-4B22-A669-137B65E1957F备注").IndexOf(name) > -1).ToString().ToLower();
            }
            else if (type == "EmpContractReport") //职员合同报表
            {
                // The GUIDs here are the same eleven as HTGL's, so EmpContractReport and HTGL
                // check the same columns. Its extra label-only entry changes nothing for GUID
                // lookups.
                return (("E4CF25D5-BE8E-44F5-B171-73E938735E8A职员代码|CB25FACB-5849-47AB-8142-CDD91F1FA3A3姓名|CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C组织单元名称" +
                   "|5C5420A1-CBC6-4263-AD63-0E801A3511A9职位名称|ECABC9C6-AB1B-4B7D-815F-46B2B4246C79合同类别" +
               "|81C24485-280F-4304-BF9A-57ED47A5DA8F合同名称|F17811E7-CB80-4633-A531-6BEADA0C45CA合同编号|5F2BDE53-17D4-4B95-823A-F7BF21FC8503合同签定日期|生效日期" +
               "|A9A85984-2C37-4222-B43E-7F2D63AFD086到期日|325A470B-6E86-4BD2-930F-2E1881F3B284终止/解除日期|373CF6D8-D005-4B22-A669-137B65E1957F备注").IndexOf(name) > -1).ToString().ToLower();
            }

            // Any type not handled above, including MYHT, falls back to this list of employee
            // columns.
            return (("E4CF25D5-BE8E-44F5-B171-73E938735E8A职员代码|CB25FACB-5849-47AB-8142-CDD91F1FA3A3姓名|46AADBBE-A802-481F-8CBA-9230D4C64F16员工类别" +
            "|8762B980-A695-4C87-8BF3-B21060D8C920入司日期|A47C6742-C819-4F83-8AF6-E59A7BF34BD9试用期|C5187708-EDE6-4130-94F1-558B980DC906转正日期" +
            "|CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C组织单元名称|5C5420A1-CBC6-4263-AD63-0E801A3511A9职位名称").IndexOf(name) > -1).ToString().ToLower();

        }

        /// <summary>
        /// 字段转换
        /// </summary>
        private string GetType(string type)
        {
            // The result starts as "string", and every case below assigns ret before it breaks.
            string ret = "string";
            // Matching ignores case, and any type not listed, such as nvarchar, becomes "string".
            switch (type.ToLower())
            { 
                // Example: "SmallInt" lower-cases to "smallint" and maps to "int". "money" matches
                // no case and maps to "string".
                case "int":
                case "tinyint":
                case "smallint":
                case "bigint":
                    ret = "int";
                    break;
                case "decimal":
                case "float":
                case "real":
                case "numeric":
                    ret = "numeric";
                    break;
                case "datetime":
                case "smalldatetime":
                    ret = "datetime";
                    break;
                case "uniqueidentifier":
                    ret = "guid";
                    break;
                // bit maps to "guid" like uniqueidentifier. The condition loop handles bit fields
                // separately, with the 1/0 yes-no select.
                case "bit":
                    ret = "guid";
                    break;
                case "ntext":
                case "text":                
                    ret = "text";
                    break;
                default:
                    ret = "string";
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Returns the metadata rows of the contract fields for one fixed table id in HRMS_Fields,
        /// one row per field, in Sequence_ order. Any exception from the query is swallowed, and
        /// myTable, which starts null, is returned as it stands.
        /// </summary>
        private DataTable GetContractItems()
        {
            DataTable myTable = null;
            string sql = "";
            string name = "";
            try
            {
                // Case-sensitive culture test, consistent with GetFieldNameOfPublicCode and
                // GetRefShowFieldName. Any other culture uses the base Name column.
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    name = "Name_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    name = "Name_EN";
                }
                else
                {
                    name = "Name";
                }
                // {0} picks the localized display-name column, aliased as FieldName. {1} adds the
                // culture's ref-show column under its own name, which is how rows are later
                // indexed with refShowFieldName. Sequence_ fixes the order in which contract
                // fields appear in every list.
                sql = string.Format(@"select A.ID as FID, A.{0} as FieldName, B.sys_table_name as FSqlTableName, A.sys_field_name_ as FSqlFieldName, 
A.DataType as FValueType, A.FBusinessTypeID, A.FRefTableName, A.FRefTableNameAS, A.FRefFieldName, A.{1}, A.FF7Parameter, A.FF7NameFieldID
from HRMS_Fields A
left join HRMS_Tables B on A.TableID=B.ID
where A.TableID='95526CA7-4FDB-4584-9138-BC7715938274' 
order by A.Sequence_", name, GetRefShowFieldName());
                // The columns selected here (FID, FieldName, FSqlFieldName, FValueType,
                // FBusinessTypeID, the reference columns and the show column) are the ones
                // GetContractXmlDoc's three loops index by name.
                DbUtils.RunSelectCommand(sql, out myTable);
            }
            catch { }
            return myTable;
        }
        /// <summary>
        /// Loads the selectable values for a referenced contract column in two steps: first that
        /// column's reference metadata, then every row of the referenced table aliased to FID and
        /// FName. Unlike GetContractItems and GetPublicCodeList, it has no try block, so query
        /// errors reach the caller.
        /// </summary>
        private DataTable GetRefFields(string fieldName)
        {
            string sql = "SELECT FRefFieldName, FRefShowFieldName, FRefShowFieldName_CHT, FRefShowFieldName_EN, FRefTableName FROM HRMS_Fields WHERE TableID='95526CA7-4FDB-4584-9138-BC7715938274' AND sys_field_name_= ?";
            DataTable ret = null;
            DataTable refDt = null;
            // fieldName here is a lower-cased SQL column name from the caller. It is passed as an
            // nvarchar parameter of length 500 for the single ? marker.
            DbUtils.RunSelectCommand(sql, out ret
                , DbUtils.MakeNVarCharInParam("@sys_field_name_", fieldName, 500));
            // With no metadata row, refDt stays null and the method returns null.
            if (ret != null && ret.Rows.Count > 0)
            {
                // Only the first metadata row is read. If several fields share the column name,
                // the other rows play no part.
                string FRefFieldName = ret.Rows[0]["FRefFieldName"].ToString().Trim();
                string FRefShowFieldName = ret.Rows[0]["FRefShowFieldName"].ToString().Trim();
                string FRefShowFieldName_CHT = ret.Rows[0]["FRefShowFieldName_CHT"].ToString().Trim();
                string FRefShowFieldName_EN = ret.Rows[0]["FRefShowFieldName_EN"].ToString().Trim();
                string FRefTableName = ret.Rows[0]["FRefTableName"].ToString().Trim();
                // Culture names are compared case-sensitively here ("zh-CHT", "en"). A localized
                // show column is used only when it is non-empty, otherwise the base show column
                // stays in effect.
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT") && FRefShowFieldName_CHT != "")
                {
                    FRefShowFieldName = FRefShowFieldName_CHT;
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en") && FRefShowFieldName_EN != "")
                {
                    FRefShowFieldName = FRefShowFieldName_EN;
                }
                // The lookup returns every row of the referenced table, aliased to FID and FName,
                // so callers can read both columns whatever the source names were.
                sql = string.Format("SELECT {0} AS FID, {1} AS FName FROM {2}", FRefFieldName, FRefShowFieldName, FRefTableName);
                // Example: FRefFieldName "FID", show column "FName_EN" and table "RefT" give
                // "SELECT FID AS FID, FName_EN AS FName FROM RefT".
                DbUtils.RunSelectCommand(sql, out refDt);
            }
            return refDt;
        }
        /// <summary>
        /// Returns the public codes of one category, or of all categories when typeId is empty,
        /// with the culture's name column as FName. A null typeId is not treated as empty: it goes
        /// to the filtered branch and binds an empty category id. Query errors are swallowed, and
        /// myTable is returned as it stands.
        /// </summary>
        private DataTable GetPublicCodeList(string typeId)
        {
            DataTable myTable = null;
            string sql = "";
            string name = "";
            try
            {
                name = GetFieldNameOfPublicCode();
                // An empty typeId returns every public code in all categories. A non-empty one
                // limits the result to that category. Both are ordered by FNumber.
                if (typeId == "")
                {
                    // The localized name column is aliased to FName, so callers read dr["FName"]
                    // whatever the culture.
                    sql = "SELECT FID, " + name + " AS FName FROM HR_Base_PublicCode ORDER BY FNumber";
                    DbUtils.RunSelectCommand(sql, out myTable);
                }
                else
                {
                    // The single ? is filled by the category parameter below, and FID is returned
                    // as stored.
                    sql = "SELECT FID, " + name + " AS FName FROM HR_Base_PublicCode WHERE FCategoryTypeID=? ORDER BY FNumber";
                    DbUtils.RunSelectCommand(sql, out myTable,
                        DbUtils.MakeNVarCharInParam("@FCategoryTypeID", typeId ?? string.Empty, 500));
                }
            }
            catch { }
            return myTable;
        }
        /// <summary>
        /// Returns the public-code name column for the current culture. Cultures other than
        /// "zh-CHT" and "en" use FName.
        /// </summary>
        private string GetFieldNameOfPublicCode()
        {
            // Example: culture "zh-CHT" gives FName_CHT, but a lower-case "zh-cht" matches neither
            // test and gives FName.
            string name;
            if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
            {
                name = "FName_CHT";
            }
            else if (HRResource.GetCultureInfo().Name.Equals("en"))
            {
                name = "FName_EN";
            }
            else
            {
                name = "FName";
            }
            return name;
        }

        /// <summary>
        /// Static because the static SQL builders also need it. Culture names are compared
        /// case-sensitively.
        /// </summary>
        private static string GetRefShowFieldName()
        {
            // Its three results must match column names selected by GetContractItems and filtered
            // on in GetSqlFromPart and GetSqlFromSelect. Renaming one of those metadata columns
            // means changing it here.
            string name;
            if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
            {
                name = "FRefShowFieldName_CHT";
            }
            else if (HRResource.GetCultureInfo().Name.Equals("en"))
            {
                name = "FRefShowFieldName_EN";
            }
            else
            {
                name = "FRefShowFieldName";
            }
            return name;
        }
        /// <summary>
        /// 获取字段名称
        /// </summary>
        /// <param name="id">字段ID</param>
        private string GetFieldName(Guid id)
        {
            // Each call runs its own scalar query and nothing is cached, unlike the static string
            // overload. The name column follows the same case-sensitive culture test as
            // GetContractItems.
            string retData = "";
			string nameColumn = "";
			string sql = "";
            object dataRet = null;
            try
            {
                //根据字段显示名称自动取相应的字段
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    nameColumn = "Name_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    nameColumn = "Name_EN";
                }
                else
                {
                    nameColumn = "Name";
                }            
                // The Guid is formatted with its default hyphenated form, so the SQL text holds
                // the standard 36-character id.
                sql = @"SELECT " + nameColumn + @" FROM HRMS_FIELDS WHERE ID='{0}'";
                dataRet = DbUtils.RunScalarCommand(string.Format(sql, id));
                // A missing row gives a null scalar, and the method returns the empty string.
                // Query failures are swallowed below with the same result.
                if (dataRet != null)
                {
                    // A DBNull result is not null, so it passes this test, and DBNull's ToString
                    // gives the empty string, the same result as a missing row.
                    retData = dataRet.ToString();
                }


            }
            catch { }
            return retData;
        }

        /// <summary>
        /// 根据常规报表高级设计中字段名称生成对应字段的Sql语句 
        /// </summary>
        public static string GetSqlFromPart(string fieldShowName, string tableName)
        {
          
            // sb stays empty unless exactly one metadata row matches, so the empty string is the
            // result that means no join.
            StringBuilder sb = new StringBuilder();
            // The left joins through sysobjects, syscolumns and systypes look up the SQL type name
            // of the referenced column in the referenced table. TypeMatch compares that name with
            // the field's declared DataType.
            string sqlWhere = @"SELECT A.sys_field_name_, A.FBusinessTypeID, A.sys_field_name_, A.FRefTableName, A.FRefTableNameAs, 
                A.FRefFieldName, CASE WHEN A.DataType=T.Name THEN 1 ELSE 0 END AS TypeMatch, A.DataType,  T.Name AS RefDataType, A.Name, A.Name_En, A.Name_Cht
                FROM HRMS_FIELDS A
                LEFT JOIN sysobjects O ON O.Name=A.FRefTableName
                LEFT JOIN syscolumns C ON C.id=O.id and C.Name=A.FRefFieldName
                LEFT JOIN systypes T ON T.xusertype=C.xtype
                WHERE A.TableID='95526CA7-4FDB-4584-9138-BC7715938274' AND A.{0}=? AND (A.FRefTableName=? OR A.FRefTableNameAS=?)
                ORDER BY A.Sequence_";
            // The placeholder becomes the show-field column for the current culture, so
            // fieldShowName is matched in the caller's language. The three parameters bind to the
            // '?' marks by position and must stay in this order.
            string sql = string.Format(sqlWhere, GetRefShowFieldName());
            DataTable myTable = null;
            DbUtils.RunSelectCommand(sql, out myTable,
                DbUtils.MakeNVarCharInParam("@fieldShowName", fieldShowName ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("@FRefTableName", tableName ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("@FRefTableNameAS", tableName ?? string.Empty, 500));
            // Picks which localized name goes into the mismatch error message.
            string curInfo = HRResource.GetCultureInfo().Name.ToLower();
            string name = "Name";
            // curInfo is lower-cased, so "zh-CHT" and "ZH-CHT" both match here. The filter column
            // was chosen by GetRefShowFieldName's case-sensitive test.
            if (curInfo.Equals("zh-cht"))
            {
                name = "Name_CHT";
            }
            else if (curInfo.Equals("en"))
            {
                name = "Name_EN";
            }
            // A join is produced only when exactly one field matches. Zero matches, or the same
            // show name appearing under two fields, returns the empty string and no join.
            if (myTable != null && myTable.Rows.Count == 1)
            {
                string typeMatch = myTable.Rows[0]["TypeMatch"].ToString();
                // name may be "Name_CHT" while the query selects Name_Cht. DataTable column lookup
                // falls back to a case-insensitive match, so the column is still found.
                string fineName = myTable.Rows[0][name].ToString();
                // fieldNameCode is the contract column the join attaches to. It is also the second
                // value reported in the type-mismatch message.
                string fieldNameCode = myTable.Rows[0]["sys_field_name_"].ToString();
                string dataType = myTable.Rows[0]["DataType"].ToString();
                string FRefTableName = myTable.Rows[0]["FRefTableName"].ToString();
                string FRefFieldName = myTable.Rows[0]["FRefFieldName"].ToString();
                string FRefDataType = myTable.Rows[0]["RefDataType"].ToString();
                // TypeMatch is 0 whenever the declared DataType differs from the referenced
                // column's type name. It is also 0 when the referenced table or column is not
                // found, because the left joins then give a NULL type and the CASE falls to ELSE.
                // Either way the method throws instead of returning a join.
                if (typeMatch == "0")
                {
                    throw new Exception(string.Format(HRResource.GetResource("字段{0}（{1}）的数据类型{2}与表{3}中该字段引用字段{4}的数据类型{5}不匹配，无法查询。", "009004027272"), fineName, fieldNameCode, dataType, FRefTableName, FRefFieldName, FRefDataType));
                }
                // The index "FRefTableNameAS" differs in case from the selected FRefTableNameAs
                // and still resolves through the same case-insensitive column lookup.
                string FRefTableNameAs = myTable.Rows[0]["FRefTableNameAS"].ToString();
                string FBusinessTypeID = myTable.Rows[0]["FBusinessTypeID"].ToString();
                // Example: FRefTableName "RefT", alias "R1", FRefFieldName "FID" and field "col1"
                // give "LEFT JOIN RefT AS R1 ON R1.FID = s__HM_EM_Contracts.col1". The leading
                // CRLF lets several fragments be appended one after another.
                sb.Append("\r\nLEFT JOIN " + FRefTableName + " AS " + FRefTableNameAs);
                sb.Append(" ON " + FRefTableNameAs + "." + FRefFieldName + " = s__HM_EM_Contracts." + fieldNameCode);
                // A category filter is added only for the public code table, so a join against it
                // is restricted to the field's own business type.
                if (FBusinessTypeID != null && FBusinessTypeID.Length > 0 && FRefTableName.ToLower() == "hr_base_publiccode")
                {
                    // Example: alias "P1" and business type X append " AND P1.FCategoryTypeID='X'"
                    // to the ON clause.
                    sb.Append(" AND " + FRefTableNameAs + ".FCategoryTypeID='" + FBusinessTypeID + "'");
                }
            }
            // Each non-empty result starts with its own CRLF and LEFT JOIN, so callers can
            // concatenate several results.
            return sb.ToString();
        }

        /// <summary>
        /// 根据常规报表高级设计中字段名称生成对应字段的Sql语句 
        /// </summary>
        [Obsolete("已经被string GetSqlFromPart(string fieldShowName, string tableName)替代，将在下一个版本废弃")]
        public static string GetSqlFromSelect(string fieldShowName, string tableName)
        {
            // Runs the same query with the same parameters, checks and output as GetSqlFromPart,
            // so moving a caller to that method keeps the generated join text identical.
            StringBuilder sb = new StringBuilder();
            string sqlWhere = @"SELECT A.sys_field_name_, A.FBusinessTypeID, A.sys_field_name_, A.FRefTableName, A.FRefTableNameAs, 
                A.FRefFieldName, CASE WHEN A.DataType=T.Name THEN 1 ELSE 0 END AS TypeMatch, A.DataType,  T.Name AS RefDataType, A.Name, A.Name_En, A.Name_Cht
                FROM HRMS_FIELDS A
                LEFT JOIN sysobjects O ON O.Name=A.FRefTableName
                LEFT JOIN syscolumns C ON C.id=O.id and C.Name=A.FRefFieldName
                LEFT JOIN systypes T ON T.xusertype=C.xtype
                WHERE A.TableID='95526CA7-4FDB-4584-9138-BC7715938274' AND A.{0}=? AND (A.FRefTableName=? OR A.FRefTableNameAS=?)
                ORDER BY A.Sequence_";
            // Same culture-specific column substitution and positional parameter order as
            // GetSqlFromPart.
            string sql = string.Format(sqlWhere, GetRefShowFieldName());
            DataTable myTable = null;
            DbUtils.RunSelectCommand(sql, out myTable,
                DbUtils.MakeNVarCharInParam("@fieldShowName", fieldShowName ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("@FRefTableName", tableName ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("@FRefTableNameAS", tableName ?? string.Empty, 500));
            string curInfo = HRResource.GetCultureInfo().Name.ToLower();
            string name = "Name";
            if (curInfo.Equals("zh-cht"))
            {
                name = "Name_CHT";
            }
            else if (curInfo.Equals("en"))
            {
                name = "Name_EN";
            }
            if (myTable != null && myTable.Rows.Count == 1)
            {
                string typeMatch = myTable.Rows[0]["TypeMatch"].ToString();
                string fineName = myTable.Rows[0][name].ToString();
                string fieldNameCode = myTable.Rows[0]["sys_field_name_"].ToString();
                string dataType = myTable.Rows[0]["DataType"].ToString();
                string FRefTableName = myTable.Rows[0]["FRefTableName"].ToString();
                string FRefFieldName = myTable.Rows[0]["FRefFieldName"].ToString();
                string FRefDataType = myTable.Rows[0]["RefDataType"].ToString();
                if (typeMatch == "0")
                {
                    throw new Exception(string.Format(HRResource.GetResource("字段{0}（{1}）的数据类型{2}与表{3}中该字段引用字段{4}的数据类型{5}不匹配，无法查询。", "009004027272"), fineName, fieldNameCode, dataType, FRefTableName, FRefFieldName, FRefDataType));
                }
                string FRefTableNameAs = myTable.Rows[0]["FRefTableNameAS"].ToString();
                string FBusinessTypeID = myTable.Rows[0]["FBusinessTypeID"].ToString();
                sb.Append("\r\nLEFT JOIN " + FRefTableName + " AS " + FRefTableNameAs);
                sb.Append(" ON " + FRefTableNameAs + "." + FRefFieldName + " = s__HM_EM_Contracts." + fieldNameCode);
                if (FBusinessTypeID != null && FBusinessTypeID.Length > 0 && FRefTableName.ToLower() == "hr_base_publiccode")
                {
                    sb.Append(" AND " + FRefTableNameAs + ".FCategoryTypeID='" + FBusinessTypeID + "'");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 根据常规报表高级设计中where子句生成对应字段的Sql语句 
        /// </summary>
        [Obsolete("已经被string GetSqlFromPart(string fieldShowName, string tableName)替代，将在下一个版本废弃")]
        public static string GetSqlFromWhere(string fieldName, string tableName)
        {
            StringBuilder sb = new StringBuilder();
            // This overload matches on the physical column name rather than a display name, and
            // does not filter on the referenced table.
            string sql = @"SELECT A.sys_field_name_, A.FBusinessTypeID, A.sys_field_name_, A.FRefTableName, A.FRefTableNameAs, 
                A.FRefFieldName, CASE WHEN A.DataType=T.Name THEN 1 ELSE 0 END AS TypeMatch, A.DataType, T.Name AS RefDataType, A.Name, A.Name_En, A.Name_Cht
                FROM HRMS_FIELDS A
                LEFT JOIN sysobjects O ON O.Name=A.FRefTableName
                LEFT JOIN syscolumns C ON C.id=O.id and C.Name=A.FRefFieldName
                LEFT JOIN systypes T ON T.xusertype=C.xtype
                WHERE A.TableID='95526CA7-4FDB-4584-9138-BC7715938274' AND A.sys_field_name_=? 
                ORDER BY A.Sequence_";
            DataTable myTable = null;
            // A single parameter fills the one ? marker. A null fieldName binds an empty string.
            DbUtils.RunSelectCommand(sql, out myTable,
                DbUtils.MakeNVarCharInParam("@sys_field_name_", fieldName ?? string.Empty, 500));
            string curInfo = HRResource.GetCultureInfo().Name.ToLower();
            string name = "Name";
            if (curInfo.Equals("zh-cht"))
            {
                name = "Name_CHT";
            }
            else if (curInfo.Equals("en"))
            {
                name = "Name_EN";
            }
            // Same rule as GetSqlFromPart: only a single matching row yields a join fragment.
            if (myTable != null && myTable.Rows.Count == 1)
            {
                string typeMatch = myTable.Rows[0]["TypeMatch"].ToString();
                string fineName = myTable.Rows[0][name].ToString();
                string fieldNameCode = myTable.Rows[0]["sys_field_name_"].ToString();
                string dataType = myTable.Rows[0]["DataType"].ToString();
                string FRefTableName = myTable.Rows[0]["FRefTableName"].ToString();
                string FRefFieldName = myTable.Rows[0]["FRefFieldName"].ToString();
                string FRefDataType = myTable.Rows[0]["RefDataType"].ToString();
                // The message reports the caller's fieldName rather than the stored column name,
                // which are equal here because the lookup matches on that column.
                if (typeMatch == "0")
                {
                    throw new Exception(string.Format(HRResource.GetResource("字段{0}（{1}）的数据类型{2}与表{3}中该字段引用字段{4}的数据类型{5}不匹配，无法查询。", "009004027272"), fineName, fieldName, dataType, FRefTableName, FRefFieldName, FRefDataType));
                }
                string FRefTableNameAs = myTable.Rows[0]["FRefTableNameAS"].ToString();
                string FBusinessTypeID = myTable.Rows[0]["FBusinessTypeID"].ToString();
                // The join text has the same shape as GetSqlFromPart's; only the metadata lookup
                // that feeds it differs.
                sb.Append("\r\nLEFT JOIN " + FRefTableName + " AS " + FRefTableNameAs);
                sb.Append(" ON " + FRefTableNameAs + "." + FRefFieldName + " = s__HM_EM_Contracts." + fieldNameCode);
                if (FBusinessTypeID != null && FBusinessTypeID.Length > 0 && FRefTableName.ToLower() == "hr_base_publiccode")
                {
                    sb.Append(" AND " + FRefTableNameAs + ".FCategoryTypeID='" + FBusinessTypeID + "'");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// This static overload resolves only the fixed set of IDs cached below and needs a current
        /// HttpContext to reach application state.
        /// </summary>
        public static string GetFieldName(string id)
        {
            string nameColumn = "";
            string sql = "";
            DataTable dt;
            string curInfo = HRResource.GetCultureInfo().Name.ToLower();
            // This table is cached in application state under one key shared by every session and
            // user. It holds all three language columns, so the culture is chosen per call and not
            // baked into the cache.
            dt = (DataTable)System.Web.HttpContext.Current.Application["HRMS_Fields_Contracts"];

            // A null entry means no table is cached yet: it was either never loaded or stored as
            // null after a query that returned no table.
            if (dt == null)
            {
                // Only the IDs listed here can ever be resolved by this overload. Any other ID
                // finds no row and yields the empty string.
                sql = @"SELECT ID, Name, Name_CHT, Name_EN FROM HRMS_Fields WHERE ID IN ('CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C'/*组织单元名称*/,
                    '5C5420A1-CBC6-4263-AD63-0E801A3511A9'/*职位名称*/,'E4CF25D5-BE8E-44F5-B171-73E938735E8A'/*职员代码*/,
                    'CB25FACB-5849-47AB-8142-CDD91F1FA3A3'/*姓名*/,'46AADBBE-A802-481F-8CBA-9230D4C64F16'/*员工类别*/,
                    'F17811E7-CB80-4633-A531-6BEADA0C45CA'/*合同编号*/,'ECABC9C6-AB1B-4B7D-815F-46B2B4246C79'/*合同类别*/,
                    '81C24485-280F-4304-BF9A-57ED47A5DA8F'/*合同名称*/,'A9A85984-2C37-4222-B43E-7F2D63AFD086'/*到期日*/,
                    '8762B980-A695-4C87-8BF3-B21060D8C920'/*入司日期*/,'A47C6742-C819-4F83-8AF6-E59A7BF34BD9'/*试用期*/,
                    'C5187708-EDE6-4130-94F1-558B980DC906'/*转正日期*/,'57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0'/*合同属性*/)";
                // DbUtils.RunSelectCommand fills dt through its out parameter. There is no try
                // block here, so a query error reaches the caller and the store below is skipped.
                DbUtils.RunSelectCommand( sql, out dt);
                // The result is stored even when the query produced no table. A null entry makes
                // the next call run the query again, while an empty table stays cached for the
                // life of the application.
                System.Web.HttpContext.Current.Application["HRMS_Fields_Contracts"] = dt;
            }

            // The culture is lower-cased here, so this test does not depend on case, unlike the
            // instance helpers.
            if (curInfo.Equals("zh-cht"))
            {
                nameColumn = "Name_CHT";
            }
            else if (curInfo.Equals("en"))
            {
                nameColumn = "Name_EN";
            }
            else
            {
                nameColumn = "Name";
            }


            string retData = "";
            // dt is checked again because the stored value may be null. With no rows, every ID
            // returns the empty string.
            if (dt != null && dt.Rows.Count > 0)
            {
                // The filter string quotes the id, so the id must be a plain GUID text; a match is
                // only used when exactly one row has that ID. No match or a duplicate ID returns
                // the empty string.
                DataRow[] rows = dt.Select("ID='" + id + "'");
                if (rows.Length == 1)
                {
                    // Example: culture "en-US" lower-cases to "en-us", matches neither test and
                    // returns the Name column.
                    return rows[0][nameColumn].ToString();
                }
            }
            return retData;
        }
    }
}
