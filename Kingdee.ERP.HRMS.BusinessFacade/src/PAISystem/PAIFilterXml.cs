/*
 * Builds the XML description of a filter report: one Report element under a ReportList root,
 * holding the report name, a Comment, a Condition list of filterable columns with their select
 * options and dialog definitions, a Sort list, a Project list of output columns, and the Urls of
 * the advanced and statistics pages. GetXmlDoc is the only public entry. It chooses a private
 * builder by the report type string, and that builder appends its sections to the shared Report
 * element of the one document. Some builders write fixed XML text with resource labels. Others
 * assemble Variable entries from rows read by the private query helpers, and each helper chooses
 * its name column from the current culture. The class keeps no state, and every node must be
 * created by the same XmlDocument that the builders are given.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.PAISystem
{

    using System;
    using System.Xml;
    using Kingdee.ERP.HRMS.Common;
    using System.Data;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using System.Text;
    /// <summary>
    /// PAIFilterXml 的摘要说明。
    /// </summary>
    public class PAIFilterXml
    {
        /// <summary>
        /// The class declares no fields, so the constructor sets nothing up. One instance can serve
        /// any number of GetXmlDoc calls, and each call works on its own new XmlDocument.
        /// </summary>
        public PAIFilterXml()
        {
        }

        #region 异动报表XML
        /// <summary>
        /// This builds one ReportList document holding a single Report for the given report type.
        /// The Report holds the culture name, the Name, the Comment/Condition/Sort/Project sections
        /// added by the type's builder, and a HighLevel Url. A StatisticMode Url is added only for
        /// the salary-class report.
        /// </summary>
        public XmlDocument GetXmlDoc(string type, string userAccount)
        {
        
            #region "创建报表XML主框架"

            // Each call gets a fresh document. The builders below create all their nodes from this
            // same doc, because XmlNode.AppendChild rejects a node owned by another XmlDocument.
            XmlDocument doc = new XmlDocument();
            // LoadXml gives the document its ReportList root, which becomes DocumentElement. The
            // finished Report is appended to it as the last step.
            doc.LoadXml("<ReportList></ReportList>");

            // The Report stays detached until the end while the type builders append Comment,
            // Condition, Sort and Project to it. Its children therefore come out as Name, Comment,
            // Condition, Sort, Project, HighLevel and, for one type, StatisticMode.
            XmlElement nReport = doc.CreateElement("Report");
            // The attribute carries the same culture name that the query helpers and
            // GetConditionString compare against when they choose label columns and option text.
            nReport.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
            XmlElement nName = doc.CreateElement("Name");
            // CreateTextNode stores the type as character data, so a type holding < or & is
            // escaped on output and does not break the document. Name holds the raw type string,
            // not a resource label.
            nName.AppendChild(doc.CreateTextNode(type));
            nReport.AppendChild(nName);

            #endregion

            // urlClass becomes the HighLevel Url and urlStatic becomes the StatisticMode Url. Both
            // start empty, and only the matching case fills them.
            string urlClass = "";
            string urlStatic = "";
            // An unknown type matches no case. The Report then has only Name, plus a HighLevel
            // element whose Url is empty, and no Condition, Sort or Project sections.
            switch (type)
            {
                #region 员工变更确认
                // The three change-confirm types each have their own builder but share one
                // advanced page. Those builders write fixed Condition and Sort text and a Project
                // with no Variable entries.
                case "PAIEmployeeChangeConfirm":
                    GetPAIEmployeeXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIChangeConfrimAdvance.aspx";
                    break;
                #endregion
                #region 组织单元变更确认
                case "PAIDeptChangeConfirm":
                    GetPAIDeptXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIChangeConfrimAdvance.aspx";
                    break;
                #endregion
                #region 职位变更确认
                case "PAIPositionChangeConfirm":
                    GetPAIPositionXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIChangeConfrimAdvance.aspx";
                    break;
                #endregion
                #region 使用_静薪
                // All the usage types share PAIUsingHRDataAdvance.aspx. JX and KQ fill Condition
                // from database rows, SB writes a fixed list, and Sort and Project carry no
                // entries for any of them.
                case "PAIUsingJX":
                    GetPAIUsingJXXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIUsingHRDataAdvance.aspx";
                    break;
                #endregion
                #region 使用_考勤
                case "PAIUsingKQ":
                    GetPAIUsingKQXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIUsingHRDataAdvance.aspx";
                    break;
                #endregion
                #region 使用_社保变化
                case "PAIUsingSB":
                    GetPAIUsingSBXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIUsingHRDataAdvance.aspx";
                    break;
                #endregion
                #region 使用_年终奖
                // PAIUsingTotal and PAIUsingNZ share one builder, which writes empty Condition,
                // Sort and Project sections.
                case "PAIUsingTotal":
                case "PAIUsingNZ":
                    GetPAIUsingNZXmlDoc(nReport, doc);	
                    urlClass =  "../PAISystem/PAIUsingHRDataAdvance.aspx";
                    break;
                #endregion
                #region 职员属性表
                // The employee attribute report and the unit grade report use the same builder.
                // They differ only in the advanced-page Url.
                case "PAIEmployeePropRpt":
                    // userAccount is used only by the builders that list pay items, and it decides
                    // which items appear in Project.
                    GetPAIEmployeeUnitDoc(nReport, doc, userAccount);	
                    urlClass =  "../PAISystem/PAIEmploReptAdvance.aspx";
                    break;
                #endregion
                #region 薪酬类别统计表
                // This is the only case that sets urlStatic, so only this report type gets a
                // StatisticMode element next to HighLevel.
                case "PAISalaryClassStatRpt":
                    GetPAISalaryClassDoc(nReport, doc, userAccount);	
                    urlStatic = "../PAISystem/PAISalaryClassStatRptCond.aspx";
                    urlClass = "../PAISystem/PAISalaryClassStatRptAdv.aspx";
                    break;
                #endregion
                #region 职员职等统计
                case "PAIUnitGradeRpt":
                    GetPAIEmployeeUnitDoc(nReport, doc, userAccount);	
                    urlClass =  "../PAISystem/PAIUnitGradeReptAdvance.aspx";
                    break;
                #endregion
			}

            // HighLevel is appended after the builder has run, so it comes after whatever sections
            // the builder added. Even an empty urlClass produces a Url child, so HighLevel/Url is
            // present in every returned Report.
            XmlElement highLevelElement = doc.CreateElement("HighLevel");
            XmlElement element = doc.CreateElement("Url");
            element.AppendChild(doc.CreateTextNode(urlClass));
            highLevelElement.AppendChild(element);
            nReport.AppendChild(highLevelElement);
            
            // An empty string means the type has no statistics page, and then the StatisticMode
            // element is left out entirely.
            if (urlStatic != "")
            {
                // StatisticMode has the same single-Url shape as HighLevel and is placed directly
                // after it.
                XmlElement statisticModeElement = doc.CreateElement("StatisticMode");
                XmlElement statisticUrlElement = doc.CreateElement("Url");
                statisticUrlElement.AppendChild(doc.CreateTextNode(urlStatic));
                statisticModeElement.AppendChild(statisticUrlElement);
                nReport.AppendChild(statisticModeElement);
            }
            // The Report is attached to the root last, after every child has been added. A builder
            // that throws leaves the root empty and no document is returned.
            doc.DocumentElement.AppendChild(nReport);
            // The returned document holds exactly one Report under ReportList. No field in the
            // class keeps a reference to it.
            return doc;
        }

        //组织单元
        private void GetPAIDeptXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // typeXmlStr is reused for the Condition, Sort and Project text in turn. Each
            // section's text is parsed right after it is built, so the reuse never mixes sections.
            string typeXmlStr = "";

            #region 报表名称

            // The Comment is attached to the Report immediately, ahead of the three sections,
            // which are appended only at the end of the method.
            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // Each Variable in Condition pairs a table and field with a fieldName label and a
            // valueType. Where displayType is dialog or select, valueRef names the element that
            // supplies the picker definition or the list of value/text option elements.
            XmlElement conditionElement = doc.CreateElement("Condition");

            // The first Variable with every attribute empty is kept as the leading entry of each
            // Condition list. The report-type builders that start their list with one keep this
            // shape. Each valueRef names a sibling element in this same fragment, such as UnitTree
            // or Select_DisposeStatus, so a renamed element must be renamed in both places.
            typeXmlStr =
                @"
			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""unit"" field=""ID"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
			<Variable table=""ORG_Record_Info"" field=""SourceName"" fieldName=""" + HRResource.GetResource("组织单元名称", "009004026939") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Record_Info"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建日期", "009004027033") + @"""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HRMS_Users"" field=""Account"" fieldName=""" + HRResource.GetResource("操作员账户", "009004027030") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""hm_employees"" field=""Name"" fieldName=""" + HRResource.GetResource("操作员名称", "009004027031") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Record_Info"" field=""FDisposeState"" fieldName=""" + HRResource.GetResource("启用状态", "009004053748") + @"""  valueType=""int"" displayType=""select"" valueRef=""Select_DisposeStatus""></Variable>
			<Select_DisposeStatus value=""0"" text="""+HRResource.GetResource("否", "009004025588")+@""">      </Select_DisposeStatus>
			<Select_DisposeStatus value=""1"" text="""+HRResource.GetResource("是", "009004026723")+@""">      </Select_DisposeStatus>			
			<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=3&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""" + HRResource.GetResource("公司树", "009004027087") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </CompanyTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></DepartmentTree>			
			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004026902") + @"""  feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""> </UnitTree>								
    		";

            // InnerXml parses the whole fragment at once. An ampersand or quote in a localized
            // label that is not escaped makes it throw an XmlException, which is why the URLs
            // write &amp;.
            conditionElement.InnerXml = typeXmlStr;

            #endregion

            #region 报表条件


            // Sort lists five columns. Each is ASC with displayStatistic and statistic set to
            // false. There is no leading empty Variable and there are no option or dialog
            // elements, so nothing in Sort uses valueRef.
            XmlElement element1Sort = doc.CreateElement("Sort");
            typeXmlStr =
                @"
			<Variable table=""unit"" field=""Name"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""ORG_Record_Info"" field=""SourceName"" fieldName=""" + HRResource.GetResource("组织单元名称", "009004026939") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""ORG_Record_Info"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建日期", "009004027033") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HRMS_Users"" field=""Account"" fieldName=""" + HRResource.GetResource("操作员账户", "009004027030") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""hm_employees"" field=""Name"" fieldName=""" + HRResource.GetResource("操作员名称", "009004027031") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	

			";

            // Setting InnerXml on the new Sort element replaces its children with the five parsed
            // Variable entries in the order written.
            element1Sort.InnerXml = typeXmlStr;

            #endregion

            #region 报表字段

            // The Project text is whitespace only, so this report type's Project section lists no
            // columns.
            XmlElement element1Project = doc.CreateElement("Project");
            typeXmlStr =
                @"
			";
            element1Project.InnerXml = typeXmlStr;

            #endregion

            // The sections are added in the order Condition, Sort, Project, after the Comment
            // already added above.
            reportElement.AppendChild(conditionElement);
            reportElement.AppendChild(element1Sort);
            reportElement.AppendChild(element1Project);
        }

        //职位
        private void GetPAIPositionXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The same single buffer pattern as the unit builder: Condition, Sort and Project text
            // are built and parsed one after another.
            string typeXmlStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            // The Comment label for this builder is the position resource text.
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("职位", "009004025463")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // The position Condition has two dialog fields: the position itself through
            // PositionTree, and the position type through PositionTypeTree, whose F7 url carries
            // an InParam to the pubcode selector. FDisposeState is a 0/1 select.
            XmlElement conditionElement = doc.CreateElement("Condition");

            // The position filter reads ORG_Record_Info.SourceID, while its name and type come
            // from Org_Position. The creation date field here is FCreateDate, not the CreateDate
            // used by the unit report.
            typeXmlStr =
                @"
			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""ORG_Record_Info"" field=""SourceID"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""Unit"" field=""FullName"" fieldName=""" + HRResource.GetResource("组织单元全称", "009004027027") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""Org_Position"" field=""name"" fieldName=""" + HRResource.GetResource("职位名称", "009004027057") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""Org_Position"" field=""Type"" fieldName=""" + HRResource.GetResource("职位分类属性", "009004026862") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
			<Variable table=""ORG_Record_Info"" field=""Description"" fieldName=""" + HRResource.GetResource("描述", "009004027029") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Record_Info"" field=""FCreateDate"" fieldName=""" + HRResource.GetResource("创建日期", "009004027033") + @"""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HRMS_Users"" field=""Account"" fieldName=""" + HRResource.GetResource("操作员账户", "009004027030") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""hm_employees"" field=""Name"" fieldName=""" + HRResource.GetResource("操作员名称", "009004027031") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""ORG_Record_Info"" field=""FDisposeState"" fieldName=""" + HRResource.GetResource("启用状态", "009004053748") + @"""  valueType=""int"" displayType=""select"" valueRef=""Select_DisposeStatus""></Variable>
			<Select_DisposeStatus value=""0"" text="""+HRResource.GetResource("否", "009004025588")+@""">      </Select_DisposeStatus>
			<Select_DisposeStatus value=""1"" text="""+HRResource.GetResource("是", "009004026723")+@""">      </Select_DisposeStatus>			
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
            <PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""" + HRResource.GetResource("职位分类属性", "009004026862") + @""" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
			";

            conditionElement.InnerXml = typeXmlStr;

            #endregion

            #region 报表条件


            // Sort puts the position name first. It has no entry for the position id, Description
            // or FDisposeState, so it is not the Condition list reordered.
            XmlElement element1Sort = doc.CreateElement("Sort");
            typeXmlStr =
                @"
			<Variable table=""Org_Position"" field=""Name"" fieldName=""" + HRResource.GetResource("职位名称", "009004027057") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""Unit"" field=""name"" fieldName=""" + HRResource.GetResource("组织单元全称", "009004027027") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""Org_Position"" field=""Type"" fieldName=""" + HRResource.GetResource("职位分类属性", "009004026862") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""ORG_Record_Info"" field=""FCreateDate"" fieldName=""" + HRResource.GetResource("创建日期", "009004027033") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HRMS_Users"" field=""Account"" fieldName=""" + HRResource.GetResource("操作员账户", "009004027030") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""hm_employees"" field=""Name"" fieldName=""" + HRResource.GetResource("操作员名称", "009004027031") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	

			";

            element1Sort.InnerXml = typeXmlStr;

            #endregion

            #region 报表字段

            // As in the other change-confirm builders, Project gets whitespace-only text and
            // therefore no columns.
            XmlElement element1Project = doc.CreateElement("Project");
            typeXmlStr =
                @"
			";
            element1Project.InnerXml = typeXmlStr;

            #endregion

            // The three sections are attached only after all three have been parsed. A parse error
            // in Sort or Project leaves none of them on the Report, while the Comment is already
            // attached.
            reportElement.AppendChild(conditionElement);
            reportElement.AppendChild(element1Sort);
            reportElement.AppendChild(element1Project);
        }

        //职员
        private void GetPAIEmployeeXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // One buffer again serves all three sections of the employee-change report.
            string typeXmlStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            // The Comment text here is the employee-change label, not the unit label that most
            // other builders use.
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("职员变更", "009004027034")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // The employee Condition has two 0/1 selects. FStatus uses Select_Status and
            // FDisposeState uses Select_DisposeStatus, and each has its own pair of option
            // elements. The unit filter is a UnitTree dialog on FUnitID.
            XmlElement conditionElement = doc.CreateElement("Condition");

            // All filters except the unit name and full name read the HR_V_PAI_EmployeeChange
            // view. The two date fields, IndueDate and FPAEffectiveDate, are typed datetime.
            typeXmlStr =
                @"
			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""EmployeeName"" fieldName=""" + HRResource.GetResource("姓名", "009004025615") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FUnitID"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
			<Variable table=""Unit"" field=""name"" fieldName=""" + HRResource.GetResource("组织单元名称", "009004026939") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""Unit"" field=""FullName"" fieldName=""" + HRResource.GetResource("组织单元全称", "009004027027") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""IndueDate"" fieldName=""" + HRResource.GetResource("生效日期", "009004027037") + @"""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FStatus"" fieldName=""" + HRResource.GetResource("是否到生效日期", "009004027035") + @"""  valueType=""int"" displayType=""select"" valueRef=""Select_Status""></Variable>
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FDisposeState"" fieldName=""" + HRResource.GetResource("启用状态", "009004053748") + @"""  valueType=""int"" displayType=""select"" valueRef=""Select_DisposeStatus""></Variable>
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FPAEffectiveDate"" fieldName=""" + HRResource.GetResource("同步工资生效日期", "009019052346") + @"""  valueType=""datetime"" displayType="""" valueRef=""""></Variable>

			<Select_Status value=""0"" text="""+HRResource.GetResource("否", "009004025588")+@""">      </Select_Status>
			<Select_Status value=""1"" text="""+HRResource.GetResource("是", "009004026723")+@""">      </Select_Status>			
			<Select_DisposeStatus value=""0"" text="""+HRResource.GetResource("否", "009004025588")+@""">      </Select_DisposeStatus>
			<Select_DisposeStatus value=""1"" text="""+HRResource.GetResource("是", "009004026723")+@""">      </Select_DisposeStatus>			
			<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=3&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""" + HRResource.GetResource("公司树", "009004027087") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </CompanyTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></DepartmentTree>			
			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004026902") + @"""  feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""> </UnitTree>								
    		";

            conditionElement.InnerXml = typeXmlStr;

            #endregion

            #region 报表条件


            // Sort starts with FTypeName and also offers ApproveDate. Neither is a Condition
            // field, so the sort choices and the filter choices differ.
            XmlElement element1Sort = doc.CreateElement("Sort");
            typeXmlStr =
                @"
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FTypeName"" fieldName=""" + HRResource.GetResource("变动类别", "009004053872") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""FullName"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""Unit"" field=""name"" fieldName=""" + HRResource.GetResource("组织单元名称", "009004026939") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""EmployeeName"" fieldName=""" + HRResource.GetResource("姓名", "009004025615") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""ApproveDate"" fieldName=""" + HRResource.GetResource("批准日期", "009004027036") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_PAI_EmployeeChange"" field=""IndueDate"" fieldName=""" + HRResource.GetResource("生效日期", "009004027037") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
<Variable table=""HR_V_PAI_EmployeeChange"" field=""FDisposeState"" fieldName=""" + HRResource.GetResource("启用状态", "009004053748") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
<Variable table=""HR_V_PAI_EmployeeChange"" field=""FPAEffectiveDate"" fieldName=""" + HRResource.GetResource("同步工资生效日期", "009019052346") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			";
            
            element1Sort.InnerXml = typeXmlStr;

            #endregion

            #region 报表字段

            // Project again receives whitespace-only text and so lists no columns.
            XmlElement element1Project = doc.CreateElement("Project");
            typeXmlStr =
                @"
			";
            element1Project.InnerXml = typeXmlStr;

            #endregion

            // This builder runs no query. Its Condition and Sort change between calls only through
            // the HRResource labels.
            reportElement.AppendChild(conditionElement);
            reportElement.AppendChild(element1Sort);
            reportElement.AppendChild(element1Project);
		
		}

        //使用_静薪
        /// <summary>
        /// 使用_静薪
        /// </summary>
        private void GetPAIUsingJXXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // ds is assigned from getAssessmentField below. The null start only matters to the
            // null check that guards the loop.
            DataTable ds = null;
            string typeXmlStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // Unlike the fixed lists, this Condition has no leading empty Variable and writes no
            // displayType or valueRef, so each field is a plain typed entry.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The helper catches its own errors. On failure or no rows, the Condition is written
            // empty.
            ds = getAssessmentField();
            // A null table and a table with no rows both lead to an empty Condition. The check
            // keeps the loop from touching Rows on null.
            if (ds != null && ds.Rows.Count > 0)
            {
                // Each row adds one Variable in query order. For example, a row with FSqlTableName
                // APD_Gather and FSqlFieldName TotalScore becomes a Variable with
                // table="APD_Gather" and field="TotalScore", and its valueType is the raw
                // FDataType from HRMS_Fields.
                for (int index = 0; index < ds.Rows.Count; index++)
                {

                    // The label is escaped, so <, & or a quote in it does not make the InnerXml
                    // assignment below throw.
                    typeXmlStr = typeXmlStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + @""" ></Variable> ";
                }
            }
            // An empty string gives Condition no children. Otherwise every row's text is parsed in
            // one call, so all the rows land as siblings under Condition.
            conditionElement.InnerXml = typeXmlStr;
            // Each section is appended as soon as it is set. A failure in a later step leaves the
            // earlier sections on the Report.
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表条件

            // Setting InnerXml to an empty string gives an element with no children. Sort and
            // Project exist only so that the Report keeps its usual five-section layout.
            XmlElement element2Sort = doc.CreateElement("Sort");
            element2Sort.InnerXml = "";
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            XmlElement projectElement = doc.CreateElement("Project");
            projectElement.InnerXml = "";
            reportElement.AppendChild(projectElement);

            #endregion
        }
        #endregion
        #region 考勤报表XML
        //考勤
        /// <summary>
        /// 使用_考勤
        /// </summary>
        private void GetPAIUsingKQXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // Same layout as the JX builder, except that the fields come from the attendance
            // reader.
            DataTable ds = null;
            string typeXmlStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // As in the JX builder, this Condition holds one plain Variable per row and no leading
            // empty entry.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The list is whatever getAttendanceRecordsField returns, in that query's ORDER BY
            // order.
            ds = getAttendanceRecordsField();
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int index = 0; index < ds.Rows.Count; index++)
                {

                    // Only FieldName is escaped. The table, field and type values are written in
                    // their ToString form, so a DBNull in one of them becomes an empty attribute.
                    typeXmlStr = typeXmlStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + @""" ></Variable> ";
                }
            }
            conditionElement.InnerXml = typeXmlStr;
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表条件

            // As in the JX builder, Sort and Project carry no entries.
            XmlElement element2Sort = doc.CreateElement("Sort");
            element2Sort.InnerXml = "";
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            XmlElement projectElement = doc.CreateElement("Project");
            projectElement.InnerXml = "";
            reportElement.AppendChild(projectElement);

            #endregion
        }
        #endregion
        #region 社保变化XML
        //社保变化
        /// <summary>
        /// 使用_社保变化
        /// </summary>
        private void GetPAIUsingSBXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The social-security change report uses only fixed text and no query.
            string typeXmlStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            // The SB Condition is fixed text with no leading empty Variable. It holds the employee
            // name, a department dialog on org_unit.id, the department code and K3UnitCode, and
            // the year and period as ints.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // DepartmentTree is the only picker definition here, and the org_unit.id Variable
            // names it through valueRef. The HR_INS_Period fields carry year and period as int
            // valueType.
            typeXmlStr = @"	
			<Variable table=""hm_employees"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004025615") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""org_unit"" field=""id"" fieldName=""" + HRResource.GetResource("部门名称", "009004026884") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""DepartmentTree""></Variable>
			<Variable table=""org_unit"" field=""code"" fieldName=""" + HRResource.GetResource("部门代码", "009004027039") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""org_unit"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027040") + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @"""  valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期间", "009004027020") + @"""  valueType=""int"" displayType="""" valueRef="""">      </Variable>
			
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></DepartmentTree>
			";
            // The fixed text is parsed on every call, and no database read is involved, unlike the
            // JX and KQ builders.
            conditionElement.InnerXml = typeXmlStr;
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表条件

            XmlElement element2Sort = doc.CreateElement("Sort");
            element2Sort.InnerXml = "";
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            XmlElement projectElement = doc.CreateElement("Project");
            projectElement.InnerXml = "";
            reportElement.AppendChild(projectElement);

            #endregion
        }

        #endregion
        #region 年终奖XML
        //年终奖
        /// <summary>
        /// 使用_年终奖
        /// </summary>
        private void GetPAIUsingNZXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            #region 报表名称

            // The Comment is the only part of this builder with content.
            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件

            // Every section exists but is empty. The Report still has Name, Comment, Condition,
            // Sort, Project and HighLevel in the usual order, but offers no filters, sort columns
            // or output columns.
            XmlElement conditionElement = doc.CreateElement("Condition");
            conditionElement.InnerXml = @"";
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表条件
            XmlElement element2Sort = doc.CreateElement("Sort");
            element2Sort.InnerXml = "";
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            XmlElement projectElement = doc.CreateElement("Project");
            projectElement.InnerXml = "";
            reportElement.AppendChild(projectElement);

            #endregion
        }
        #endregion
        #region 职员属性表XML
        //职员属性表
        /// <summary>
        /// 职员属性表
        /// </summary>
        private void GetPAIEmployeeUnitDoc(XmlElement reportElement, XmlDocument doc, string userAccount)
        {
            // ds is reused for three reads: two calls to getEmployeeProp and one to getProject.
            DataTable ds = null;
            // Three separate buffers hold the Condition, Sort and Project text, so each section is
            // parsed on its own.
            string typeXmlStr = "";
            string typeXmlSortStr = "";
            string typeXmlCloumnStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The leading empty Variable goes first in typeXmlStr. The Select_IsSelect options are
            // later put in front of it, so it is not the first child of Condition.
            typeXmlStr += "<Variable table=\"\" field=\"\" fieldName=\"\" valueType=\"\" displayType=\"\" valueRef=\"\" />	";
            // This first read feeds the Condition list. getEmployeeProp swallows errors, so a
            // failed read removes only the view's fields, and the fixed t_paNewDataIDs entries
            // below still appear.
            ds = getEmployeeProp();
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int index = 0; index < ds.Rows.Count; index++)
                {
                    // Only a raw type of "bit" from getEmployeeProp gets a Yes/No select. Every
                    // other type becomes a plain input.
                    if (ds.Rows[index]["FDataType"].ToString() == "bit")
                    {
                        // A field whose FDataType is "bit" becomes a Variable with
                        // valueType="bit", displayType="select" and valueRef="Select_IsSelect".
                        // Its choices are the 1 and 0 options from GetConditionString.
                        typeXmlStr = typeXmlStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                            + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + @""" displayType=""select"" valueRef=""Select_IsSelect""></Variable> ";
                    }
                    else
                    {
                        // Any other type, for example "string" from an nvarchar column, gets empty
                        // displayType and valueRef attributes, so the entry is a plain field of
                        // that valueType.
                        typeXmlStr = typeXmlStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                            + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + "\" displayType=\"" + "" + "\" valueRef=\"" + "" + "\"></Variable> ";
                    }
                }
            }
            // These entries filter on ids in t_paNewDataIDs. Each one is tied through valueRef to
            // a dialog definition appended in the same text.
            typeXmlStr += @"
			<Variable table=""t_paNewDataIDs"" field=""FPositionID"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""t_paNewDataIDs"" field=""FJobID"" fieldName=""" + HRResource.GetResource("职务", "009004027041") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"">      </Variable>
			<Variable table=""t_paNewDataIDs"" field=""FJobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004027042") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"">      </Variable>
			<Variable table=""t_paNewDataIDs"" field=""FSpecialityID"" fieldName=""" + HRResource.GetResource("职称", "009004026908") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree"">      </Variable>
			<Variable table=""t_paNewDataIDs"" field=""FUnitID"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""DepartmentTree"">      </Variable>

			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
			<JobTree url=""Trees/JobTree.aspx"" title=""" + HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobTree>
			<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=20876032-8759-4CEB-BABB-32125309B776"" title=""" + HRResource.GetResource("职等树", "009004027044") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </GradeTree>			
			<SpecialityTree url=""Trees/SpecialityTree.aspx"" title=""" + HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004026902") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></DepartmentTree>
			";
            // The Select_IsSelect options come first so that they sit next to the Variable entries
            // that name them through valueRef. Every field whose data type is "bit" points at
            // these options, so they have to be present even when no such field comes back.
            String conditionXmlStr = GetConditionString(HRResource.GetCultureInfo().Name);
            // The StringBuilder only joins the two strings. The order of the Append calls decides
            // which text comes first in Condition.
            StringBuilder conditionBuilder = new StringBuilder();
            conditionBuilder.Append(conditionXmlStr);
            conditionBuilder.Append(typeXmlStr);
            // The joined text is parsed in one InnerXml call. Options, view fields, fixed entries
            // and dialog definitions all become siblings under Condition.
            conditionElement.InnerXml = conditionBuilder.ToString();
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表条件

            XmlElement element2Sort = doc.CreateElement("Sort");
            // The query runs a second time rather than reusing the earlier table. The Condition
            // list and the Sort list can therefore differ if the data changes between the two
            // calls.
            ds = getEmployeeProp();
            // As with Condition, a null or empty table leaves Sort with no entries. The fixed
            // t_paNewDataIDs columns are never added to Sort.
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int index = 0; index < ds.Rows.Count; index++)
                {

                    // Sort entries carry only the table, the field and the escaped label, each
                    // with ASC and both statistic flags false. Data types play no part here, so
                    // bit fields are listed like any other field.
                    typeXmlSortStr = typeXmlSortStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";
                }
            }
            element2Sort.InnerXml = typeXmlSortStr;
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            XmlElement projectElement = doc.CreateElement("Project");
            // The rows depend on the user's rights, as handled in getProject. Each item is listed
            // already checked.
            ds = getProject(userAccount);
            // An empty result, including the empty table that getProject returns after a swallowed
            // error, leaves Project with no columns.
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int index = 0; index < ds.Rows.Count; index++)
                {

                    // Each pay item becomes a Variable on table t_paNewData with its FEmpField as
                    // field. getProject's query has no ORDER BY, so the column order is whatever
                    // the database returns.
                    typeXmlCloumnStr = typeXmlCloumnStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  checked=\"true\" ></Variable> ";
                }
            }
            projectElement.InnerXml = typeXmlCloumnStr;
            reportElement.AppendChild(projectElement);

            #endregion
        }
        #endregion
        #region 薪酬类别统计XML
        //薪酬类别统计
        /// <summary>
        /// 薪酬类别统计
        /// </summary>
        private void GetPAISalaryClassDoc(XmlElement reportElement, XmlDocument doc, string userAccount)
        {
            // ds holds the GetEmployPropInPa rows first and the getProject rows later.
            DataTable ds = null;

            // isContainKc starts false and is set only in the default branch, for rows whose
            // FDataType is "11".
            bool isContainKc = false;

            string typeXmlConditionStr = "";
            string typeXmlSortStr = "";
            string typeXmlCloumnStr = "";

            #region 报表名称

            XmlElement element = doc.CreateElement("Comment");
            element.AppendChild(doc.CreateTextNode(HRResource.GetResource("组织单元", "009004026725")));
            reportElement.AppendChild(element);

            #endregion

            #region 报表条件

            XmlElement conditionElement = doc.CreateElement("Condition");

            // This entry is written before the query runs, so Condition has at least this Variable
            // even when GetEmployPropInPa returns no rows.
            typeXmlConditionStr += "<Variable table=\"\" field=\"\" fieldName=\"\" valueType=\"\" displayType=\"\" valueRef=\"\" />	";
            // The UNION ALL in GetEmployPropInPa adds the cost-center row to the item rows, so any
            // successful read returns at least one row.
            ds = this.GetEmployPropInPa();
            if (ds != null && ds.Rows.Count > 0)
            {
                // 布尔类 需要取出 工资项自定义的与列表名称

                int id;
                for (int index = 0; index < ds.Rows.Count; index++)
                {
                    // Column 0 is fpropid, read by position. DBNull or non-numeric text makes
                    // int.Parse throw a FormatException, and the exception leaves the method.
                    id = int.Parse(ds.Rows[index][0].ToString());
                    switch (id)
                    {
                        //职员类别
                        case 11:
                            // Id 11 ignores the row's own table and field. It filters
                            // T_EmpTypeName.Fname as a string, labeled with the row's FieldName.
                            typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"T_EmpTypeName\" field=\"Fname\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString())
                                + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable> ";
                            break;
                        //部门
                        case 12:
                            // Id 12 adds two entries, the number and the name from T_DepName. They
                            // carry resource labels instead of the row's FieldName, so one row
                            // gives two department filters.
                            typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"T_DepName\" field=\"FNumber\" fieldName=\"" + HRResource.GetResource("部门编号", "009004027052") + @"""" +
                                @"  valueType=""string"" displayType="""" valueRef=""""></Variable> ";
                            typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"T_DepName\" field=\"FName\" fieldName=\"" + HRResource.GetResource("部门名称", "009004026884") + @"""" +
                                @"  valueType=""string"" displayType="""" valueRef=""""></Variable> ";
                            break;
                        //银行
                        case 13:
                            // Id 13 maps to T_BankName.FName with the row's own label, like id 11.
                            typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"T_BankName\" field=\"FName\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString())
                                + @"""  valueType=""string"" displayType="""" valueRef=""""></Variable> ";
                            break;
                        //性别
                        case 1:
                            // Id 1 becomes a select on the row's own table and field, and it
                            // points at the Select_SendDown options written right after it.
                            typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                                + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + @""" displayType=""select"" valueRef=""Select_SendDown""></Variable> ";
                            // {0} appears twice, so each option's value equals its text. For
                            // example, Format with the male label X gives <Select_SendDown
                            // value="X" text="X">.
                            string sendDownXmlStr = @"<Select_SendDown value=""{0}"" text=""{0}""></Select_SendDown>";
                            typeXmlConditionStr = typeXmlConditionStr + string.Format(sendDownXmlStr, HRResource.GetResource("男", "009004027053"));
                            typeXmlConditionStr = typeXmlConditionStr + string.Format(sendDownXmlStr, HRResource.GetResource("女", "009004027054"));
                            break;
                        // Any id not listed above lands here, including 0 from the extra row in
                        // GetEmployPropInPa. FDataType "11" is the marker that GetEmployPropInPa's
                        // CASE gives to its own code 11. A row with that marker becomes a select
                        // field that uses Select_SendDown1 with 1 and 0 values.
                        default:
                            //是否 
                            if ((ds.Rows[index]["FDataType"] != DBNull.Value) && (ds.Rows[index]["FDataType"].ToString() == "11"))
                            {
                                // valueType is written as int here, not the row's "11", so the
                                // field is typed to match the 1 and 0 option values.
                                typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                                    + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + @""" valueType=""int"" displayType=""select"" valueRef=""Select_SendDown1""></Variable>";
                                // This flag makes the Select_SendDown1 options get written once
                                // after the loop rather than once per field. If the flag is
                                // dropped, the select fields would point at options that were
                                // never written.
                                isContainKc = true;
                            }
                            else
                            {
                                //成本中心
                                if (ds.Rows[index]["FSqlFieldName"].ToString() == "FCostCenterID")
                                {
                                    // Traced for the UNION row (0, label, FCostCenterID,
                                    // t_PANewDataIDs, Guid): id 0 reaches default, and Guid is not
                                    // "11". The row yields table="t_PANewDataIDs"
                                    // field="FCostCenterID" valueType="Guid" displayType="dialog"
                                    // valueRef="CostCenterTree".
                                    typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + @""" displayType=""dialog"" valueRef=""CostCenterTree""></Variable>";
                                    // The CostCenterTree definition is written straight after its
                                    // Variable inside the loop, so it appears once for each
                                    // FCostCenterID row.
                                    typeXmlConditionStr = typeXmlConditionStr + @"<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""" + HRResource.GetResource("成本中心树", "009004027056") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>";
                                }
                                else
                                {
                                    // Every other row becomes a plain entry with empty displayType
                                    // and valueRef. Its valueType comes from the CASE in
                                    // GetEmployPropInPa, for example 'datetime' for fdatatype 7.
                                    typeXmlConditionStr = typeXmlConditionStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  valueType=\"" + ds.Rows[index]["FDataType"] + "\" displayType=\"" + "" + "\" valueRef=\"" + "" + "\"></Variable>";
                                }

                            }
                            break;
                    }
                }

                // The options are added only when at least one field uses them. The result is an
                // empty Condition body only when the field query returns no rows at all.
                if (isContainKc)
                {
                    // The two options are added after all the Variable entries, at the end of the
                    // Condition text.
                    typeXmlConditionStr +=
                    @"<Select_SendDown1 value=""1"" text=""" + HRResource.GetResource("是", "009004026723") + @"""></Select_SendDown1>
				  <Select_SendDown1 value=""0"" text=""" + HRResource.GetResource("否", "009004025588") + @"""></Select_SendDown1>";

                }

            }


            // Condition is appended before Sort is built, so a failure in the Sort or Project step
            // still leaves Condition on the Report.
            conditionElement.InnerXml = typeXmlConditionStr;
            reportElement.AppendChild(conditionElement);

            #endregion

            #region 报表排序

            XmlElement element2Sort = doc.CreateElement("Sort");
            // These sort entries leave the table attribute empty, and the field names alone
            // identify the column.
            typeXmlSortStr +=
                @"<Variable table="""" field=""FItemDepID"" fieldName=""" + HRResource.GetResource("组织单元", "009004026725") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FEmpGroupID"" fieldName=""" + HRResource.GetResource("员工类别", "009004027046") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FDegree"" fieldName=""" + HRResource.GetResource("文化程度", "009004027047") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FJobClassID"" fieldName=""" + HRResource.GetResource("职级名称", "009004027048") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FJobGradeID"" fieldName=""" + HRResource.GetResource("职等名称", "009004027049") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FSpecialityID"" fieldName=""" + HRResource.GetResource("职称名称", "009004027050") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FJobID"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
				  <Variable table="""" field=""FCostCenterID"" fieldName=""" + HRResource.GetResource("成本中心", "009004027055") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>";
            // Sort is fixed text and does not depend on which fields GetEmployPropInPa returned.
            // It always has these eight entries, with FItemDepID first.
            element2Sort.InnerXml = typeXmlSortStr;
            reportElement.AppendChild(element2Sort);

            #endregion

            #region 报表字段

            // Project is built the same way as in GetPAIEmployeeUnitDoc, from getProject for the
            // same userAccount, so both reports list the same pay items for a given user.
            XmlElement element3Sort = doc.CreateElement("Project");
            ds = getProject(userAccount);
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int index = 0; index < ds.Rows.Count; index++)
                {

                    typeXmlCloumnStr = typeXmlCloumnStr + "<Variable table=\"" + ds.Rows[index]["FSqlTableName"] + "\" field=\"" + ds.Rows[index]["FSqlFieldName"]
                        + "\" fieldName=\"" + System.Security.SecurityElement.Escape(ds.Rows[index]["FieldName"].ToString()) + "\"  checked=\"true\" ></Variable> ";
                }
            }
            element3Sort.InnerXml = typeXmlCloumnStr;
            reportElement.AppendChild(element3Sort);

            #endregion
		}

		#endregion

		#region getAttendanceRecordsField 获取考勤字段
		/// <summary>
		/// 获取考勤字段
		/// </summary>
		private DataTable getAttendanceRecordsField()
		{
			DataTable ds = new DataTable();
			string sql = "";
            // FName is pasted into the SELECT as the FieldName column: a.Name_CHT for zh-CHT,
            // a.Name_EN for en, and a.Name otherwise.
            string FName = "";
			try
			{
				// Culture names are compared exactly and are case-sensitive. Any culture other
				// than "zh-CHT" or "en", such as "en-US", falls back to the plain Name column.
				if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
				{
					FName = "a.Name_CHT";
				}
				else if (HRResource.GetCultureInfo().Name.Equals("en"))
				{
					FName = "a.Name_EN";
				}
				else
				{
					FName = "a.Name";
				}
				// FSqlTableName, FieldName, FSqlFieldName and FDataType are the column names the
				// KQ builder reads from each row. Renaming one makes those DataRow lookups throw
				// ArgumentException.
				sql = @" select b.sys_table_name as FSqlTableName,"+FName+@" as FieldName,a.sys_field_name_ as FSqlFieldName,a.DataType as FDataType ";
				sql = sql + @" From HRMS_Fields a Inner join HRMS_Tables b on a.TableId=b.ID  ";
				// The joins run from field to table to category membership to category, so only
				// fields of tables in the single category chosen below are returned.
				sql = sql + @" INNER JOIN HRMS_TableCategoryMembers c ON b.ID = c.TableID  ";
				sql = sql + @" INNER JOIN HRMS_TableCategories d ON d.ID = c.CategoryID  Where ( a.sys_field_name_<>'ID' AND a.sys_field_name_<>'EM_ID') ";
				// The ID and EM_ID key columns are left out, and so are view tables. The order
				// follows table sequence, then table name, then field sequence, and that becomes
				// the order of the filter list.
				sql = sql + @" AND d.id='3EB9952A-FC4F-408D-A272-8E753B91F95E' AND b.IsView=0  ORDER BY b.FSequence,b.name,a.Sequence_ ";

				// Any error is swallowed. The caller then gets the empty DataTable created above,
				// or whatever the out parameter was left as. Callers check for null and for zero
				// rows, so the Condition then comes out with no variables.
				DbUtils.RunSelectCommand(sql,Isolation.ReadUncommitted,out ds);
			}
			catch
			{
			}
			return ds;
		}
		#endregion

        #region getAssessmentField 获取考核字段
        /// <summary>
        /// 获取考核字段
        /// </summary>
        private DataTable getAssessmentField()
        {
            // The language column is chosen the same way as in the attendance reader.
            DataTable ds = new DataTable();
            string sql = "";
            string FName = "";
            try
            {

                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    FName = "a.Name_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    FName = "a.Name_EN";
                }
                else
                {
                    FName = "a.Name";
                }

                // The four aliases match the attendance query, so the JX builder reads these rows
                // with the same column names.
                sql = @" select b.sys_table_name as FSqlTableName," + FName + @" as FieldName,a.sys_field_name_ as FSqlFieldName,a.DataType as FDataType   ";
                sql = sql + @" from HRMS_Fields a ";
                sql = sql + @" inner join HRMS_Tables b on  a.tableID = b.id  ";
                // Only the named columns of these two tables are offered. Any column typed
                // uniqueidentifier is dropped even if it is named in the list.
                sql = sql + @" where sys_table_name in('APD_SolutionPeriod','APD_Gather')   ";
                sql = sql + @" and sys_field_name_ in('solutionID','solutionName','PeriodID','PeriodFrom','PeriodTo', ";
                sql = sql + @" 'TargetScore','SurveyScore','TotalScore','TotalEditScore','ConvertResult')  and DataType <>'uniqueidentifier' ";
                // Rows sort by field sequence and then by field name. The table is not part of the
                // ORDER BY, so fields of the two tables interleave by sequence.
                sql = sql + @" order by a.Sequence_,sys_field_name_   ";
                DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out ds);
            }
            catch
            {
            }
            return ds;
        }
        #endregion

		#region GetEmployPropInPa 获取薪资项目
		/// <summary>
		/// 获取薪资项目
		/// </summary>
		private DataTable GetEmployPropInPa()
		{
			DataTable m_data;
			string FName = "";
            // costCenterStr is the FieldName label of the constant cost-center row, chosen with
            // the same culture test as the column name.
            string costCenterStr = "";
			if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
			{
				FName = "FName_CHT";
                // The cost-center label is fixed text inside the SQL literal, not a resource
                // lookup. Only "en" gets the English text.
                costCenterStr = "成本中心";
			}
			else if (HRResource.GetCultureInfo().Name.Equals("en"))
			{
				FName = "FName_EN";
                costCenterStr = "Cost Center";
			}
			else
			{
				FName = "FName";
                costCenterStr = "成本中心";
			}
            // This row is joined onto the item list with UNION ALL. Its five columns must match
            // the main SELECT in order: id, FieldName, FSqlFieldName, FSqlTableName and FDataType.
            // The id 0 sorts it first under ORDER BY fpropid.
            string costCenterSql ="SELECT 0,'"+costCenterStr+ "','FCostCenterID','t_PANewDataIDs','Guid'";
			// {0} is filled with the language column by string.Format below. Any literal brace
			// added to this text would have to be doubled, or Format throws.
			string sql = @"select fpropid, {0} as FieldName,FSqlcolumnName as FSqlFieldName,
						case when fpropid in (7,8,11,12,13,14) then 't_panewdata' else 't_pa_personal' 
						end as FSqlTableName,
						case when fdatatype in(2,3,16,17,18,19,20,21) 
						then 'int' when fdatatype in (7,133,134,135) then 'datetime' 
						when fdatatype in (4,5,6,14) then 'numeric'
						when fdatatype=11 then '11'
						else 'string' 
						end as FDataType
						FROM  T_PA_ItemPropDesc where FItemClassID = 3 
						UNION ALL( 
						"+ costCenterSql + ") order by fpropid";
			// Traced through the CASE: fpropid 7 gets table t_panewdata and fpropid 1 gets
			// t_pa_personal. fdatatype 3 maps to 'int', 7 to 'datetime', 5 to 'numeric', 11 to
			// '11', and for example 8 to 'string'. The constant row keeps 't_PANewDataIDs' and
			// 'Guid'.
			sql = string.Format(sql, FName);

			// Unlike the other readers, there is no try/catch here. A query failure escapes to
			// GetXmlDoc and its caller, and m_data is left unassigned on the path that handles the
			// error.
			DbUtils.RunSelectCommand(sql,Isolation.ReadUncommitted,out m_data);
			// The table, cost-center row included, goes straight to GetPAISalaryClassDoc, which
			// reads column 0 and the four named aliases.
			return m_data;
		}

		#endregion

        #region getEmployeeProp 获取职员属性
        /// <summary>
        /// 获取职员属性
        /// </summary>
        private DataTable getEmployeeProp()
        {
            DataTable ds = new DataTable();
            string sql = "";
            // The chosen column becomes FieldName, the label escaped into every Variable built
            // from these rows. The else branch sets the same value the declaration already set.
            string FName = "f.name";
            try
            {

                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    FName = "f.Name_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    FName = "f.Name_En";
                }
                else
                {
                    FName = "f.name";
                }

                sql = " select t.sys_table_name as FSqlTableName, " + FName + " as FieldName, f.sys_field_name_ as FSqlFieldName, ";
                // nvarchar and nchar are mapped to 'string'. Every other type, such as 'bit',
                // passes through as the raw SQL type name. GetPAIEmployeeUnitDoc relies on that
                // exact "bit" text.
                sql += " FDataType= case when f.DataType in('nvarchar','nchar') then 'string' else f.DataType end	from hrms_tables t inner join hrms_fields f on t.id = f.tableid ";
                // Only fields registered for the v_ForPay_EmployeeFile view are returned, so the
                // employee-unit report's Condition and Sort lists follow that view's HRMS_Fields
                // entries.
                sql += " where  t.sys_table_name = 'v_ForPay_EmployeeFile'  ";
                // JobGrade and WorkTerm are left out of the view's fields. The filter list gives
                // position, job, grade, speciality and unit through fixed t_paNewDataIDs entries
                // instead.
                sql += " and sys_field_name_ not in('JobGrade','WorkTerm') and f.datatype<>'uniqueidentifier' ";
                // This order becomes the order of both the Condition and the Sort entries, because
                // both loops walk the rows from index 0.
                sql += " order by f.Sequence_,f.sys_field_name_  ";
                DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out ds);
            }
            catch
            {
            }
            return ds;
        }
        #endregion

        #region 项目模块读取
        /// <summary>
        /// This returns the pay items with their localized names and employee column. The table
        /// name is always t_paNewData. It is limited to the data types and field types in the WHERE
        /// clause, and to the user's rights when those apply.
        /// </summary>
        private DataTable getProject(string userAccount)
        {
            DataTable ds = new DataTable();
            string sql = "";
            // colName is overwritten in every branch of the culture test below before it is used.
            String colName = "FItemName";
            string exclusion = "";
            // -1 means no pay user matched the account. In that case isRight stays false and the
            // right join is skipped, so the query is not narrowed by t_PaItemRight.
            int userId = PAItem.GetPayUserID(userAccount);
            bool isRight;
            // The two PAItem calls run outside the try block below. An exception from either one
            // leaves getProject and is not turned into an empty table.
            if (userId == -1)
            {
                isRight = false;
            }
            else
            {
                // When GetUserIsRight returns false, no rights join is added, and every item that
                // passes the WHERE clause is listed.
                isRight = PAItem.GetUserIsRight(userId);
            }
            try
            {
                //判断用户语言
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    colName = "t_PAItem.FItemName_Cht";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    colName = "t_PAItem.FItemName_EN";
                }
                else
                {
                    colName = "t_PAItem.FItemName";
                }
                // Every row gets the literal table name t_paNewData, and FEmpField becomes the
                // field that the Project Variable points at.
                sql = " select 't_paNewData' as FSqlTableName, " + colName + " as FieldName, t_PAItem.FEmpField as FSqlFieldName ";
                sql += " from t_PAItem  ";
                // When the user is subject to rights, only items granted to the user directly or
                // to one of the user's groups with FGroupID other than 0 are listed. Only the type
                // 0 and 3 rights count. An item granted both ways can appear more than once,
                // because the join does not remove duplicates.
                if (isRight)
                {
                    // userId is an int, so it is written into the SQL as digits. With userId 5 the
                    // text ends "FUserID=5 ) OR r.FUserID=5)", once for group membership through
                    // t_Group and once for a direct grant.
                    exclusion =
                        @" INNER JOIN t_PaItemRight r 
					On  r.FItemID = t_PAItem.FitemID AND (r.Ftype=0 or r.FType = 3)  AND (r.FUserID IN  
					(Select FGroupID From t_Group Where FGroupID <> 0  And FUserID=" + userId + " ) OR r.FUserID="  + userId + ")";

                    sql += exclusion;
                    
                }
                // This WHERE must be appended after the optional join text. Putting it earlier
                // would place the join after WHERE and break the statement.
                sql += @" where t_PAItem.FDataType in (3,5,6) and t_PAItem.FFieldType>0";
                DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out ds);
            }
            catch
            {
            }
            // If the query failed, this is still the empty table created above, because the
            // exception was swallowed.
            return ds;

        }
        #endregion
        /// <summary>
        /// 获取条件语句
        /// </summary>
        private String GetConditionString(String language)
        {
            // The language is lower-cased before matching. Unlike the query builders, "EN" and
            // "zh-CHT" in any case match here. Anything else gets the default labels.
            switch (language.ToLower())
            { 
                // Value 1 and value 0 are the option values for every bit field. Only the display
                // text differs by language.
                case "en":
                    return @"
									
							<Select_IsSelect value=""1"" text=""Yes"" ></Select_IsSelect>
							<Select_IsSelect value=""0"" text=""No"" ></Select_IsSelect>	
							";
                // The zh-cht branch returns the same Chinese text as the default branch.
                case "zh-cht":
                    return @"
							<Select_IsSelect value=""1"" text=""是"" ></Select_IsSelect>
							<Select_IsSelect value=""0"" text=""否"" ></Select_IsSelect>	
							";
                // Any other culture name, including an empty one, falls through to the Chinese
                // labels.
                default:
                    return @"
							<Select_IsSelect value=""1"" text=""是"" ></Select_IsSelect>
							<Select_IsSelect value=""0"" text=""否"" ></Select_IsSelect>	
							";
            }
        }
    }
}
