/*
 * Builds XML descriptions of filter screens for insurance reports and lists, and runs a two-column
 * lookup query. GetXmlDoc is the public entry: it creates a fresh document with a ReportList root
 * and one Report element, and writes the requested type into Name. A private builder chosen by
 * that type then appends Comment, Condition, Sort and Project sections. Finally GetXmlDoc adds a
 * HighLevel/Url element naming the page that handles the filter. The builders share only the
 * document and Report element passed in, so calls need no ordering. GetSelect separately queries a
 * table through DbInfo and returns NAME and ID columns.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Xml;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.INSSystem
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of GetXmlDoc and GetSelect calls.
    /// Every call starts from objects it creates itself and leaves nothing behind on the instance,
    /// so concurrent or repeated calls do not see each other's results.
    /// </summary>
    public class INSFilterXml
    {
        /// <summary>
        /// Does nothing: there is no state to prepare, and every method works only on its arguments
        /// and on objects it creates during the call.
        /// </summary>
        public INSFilterXml()
        {
        }

        /// <summary>
        /// Returns a new document shaped ReportList/Report. Report holds Name first, then Comment,
        /// Condition, Sort and Project when type matches a switch case, and HighLevel/Url last. The
        /// match is an exact, case-sensitive comparison, so "insentryfilter" falls through every
        /// case. That result has only Name and HighLevel, with the Url defaulting to the report
        /// filter page. Nothing is cached: each call rebuilds and reparses every fragment,
        /// including fetching every label again.
        /// </summary>
        public XmlDocument GetXmlDoc(string type)
        {
            // A fresh document per call lets a caller edit or extend the returned tree without
            // affecting any later call.
            XmlDocument doc = new XmlDocument();
            // The root is parsed from a literal so that DocumentElement exists when the finished
            // Report is attached at the end of the method.
            doc.LoadXml("<ReportList></ReportList>");

            #region 基本信息
            // Report is created by doc, so it can later go under doc's root, but it stays detached
            // while it is filled. Every node appended beneath it must come from the same doc;
            // XmlNode.AppendChild throws for a node created by another document.
            XmlElement reportElement = doc.CreateElement("Report");
            // currentInfo takes the Name of whatever HRResource.GetCultureInfo() returns at call
            // time. Two calls made under different cultures therefore produce different attribute
            // values and, through HRResource.GetResource, different labels.
            reportElement.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            // Name echoes the requested type unchanged, for example INSWBRPT. A reader of the
            // document can then tell which filter it describes, even when no builder ran for an
            // unknown type.
            XmlElement nameElement = doc.CreateElement("Name");
            // The type goes in as a text node, which is escaped when the document is written, so
            // any string is accepted here without breaking the markup.
            nameElement.AppendChild(doc.CreateTextNode(type));
            reportElement.AppendChild(nameElement);
            #endregion

            #region 过滤字段
            // Each case hands the same Report element and document to one private builder. The
            // builder appends its sections in place and returns nothing. There is no default
            // branch, so an unrecognised type adds no sections instead of raising an error.
            switch (type)
            {
                // INSEntryFilter and INSEntityEmpFilter both end in GetEntryXmlDoc, so a change
                // there affects both screens.
                case "INSEntryFilter":
                    GetEntryXmlDoc(reportElement, doc);
                    break;
                // INSAccountFilter and INSAccountMouthRecRPT build different account documents:
                // the month version adds period and balance columns and takes BaseCalc from
                // another table.
                case "INSAccountFilter":
                    GetAccountXmlDoc(reportElement, doc);
                    break;
                // INSWasteFilter and INSWBRPT both read HR_INS_WasteBook fields but use different
                // builders, condition lists and Url pages.
                case "INSWasteFilter":
                    GetWasteXmlDoc(reportElement, doc);
                    break;
                // INSEntityEmpFilter reuses GetEntryXmlDoc, so its Comment, Condition, Sort and
                // Project match those of INSEntryFilter exactly. Only the Name text and the
                // INSType value in the Url differ between the two documents.
                case "INSEntityEmpFilter":
                    GetEntryXmlDoc(reportElement, doc);
                    break;
                // INSWBRPT is also the one type whose Url below has no INSType query value, so the
                // target page cannot read the type from its query string.
                case "INSWBRPT":
                    GetWBRPTXmlDoc(reportElement, doc);
                    break;
                // The case string uses Mouth where the other month types use Month, so callers
                // must pass exactly INSAccountMouthRecRPT to reach this builder.
                case "INSAccountMouthRecRPT":
                    GetAccountMouthRecXmlDoc(reportElement, doc);
                    break;
                // INSAccountDetailRPT is matched again in the Url selection below, which sends it
                // to the detail page. Renaming this key means changing both places.
                case "INSAccountDetailRPT":
                    GetAccountDetailXmlDoc(reportElement, doc);
                    break;
                // This account item month type has its own builder, separate from
                // INSItemMonthRecRPT, because it also filters on entity and account fields.
                case "INSAccountItemMonthRecRPT":
                    GetAccountItemMonthRecXmlDoc(reportElement, doc);
                    break;
                // INSTypeMonthRecRPT is one of the builders that filters on HR_INS_Type rather
                // than on entity fields.
                case "INSTypeMonthRecRPT":
                    GetTypeMonthRecXmlDoc(reportElement, doc);
                    break;
                // INSItemMonthRecRPT filters on HR_INS_Type and HR_INS_Item fields together.
                case "INSItemMonthRecRPT":
                    GetItemMonthRecXmlDoc(reportElement, doc);
                    break;
                // INSItemList and INSReasonList are grouped again in the Url selection, where both
                // go to INSFilter.aspx with their type in the query.
                case "INSItemList":
                    GetItemListXmlDoc(reportElement, doc);
                    break;
                // The last case; any other value skips the section builders entirely.
                case "INSReasonList":
                    GetReasonListXmlDoc(reportElement, doc);
                    break;
            }
            #endregion

            #region 高级选项
            // HighLevel is built after the switch, so it is always the last child of Report, after
            // whatever sections the builder appended.
            XmlElement HighLevelElement = doc.CreateElement("HighLevel");
            // Url is the only child that HighLevel ever gets, and it always receives exactly one
            // text node from the branches below.
            XmlElement urlElement = doc.CreateElement("Url");
            // Chooses the page by exact type, in this order. INSWBRPT gives
            // ../INSSystem/INSWBReport.aspx. INSItemList or INSReasonList gives
            // ../INSSystem/INSFilter.aspx?INSType= plus the type. INSAccountDetailRPT gives
            // ../INSSystem/INSDetailFilter.aspx?INSType=INSAccountDetailRPT. Anything else,
            // including an unknown type, gives ../INSSystem/INSReportFilter.aspx?INSType= followed
            // by the type.
            if (type == "INSWBRPT")
            {
                // This URL is a text node, which is escaped on output, so it needs no &amp;. The
                // URLs written inside the builders' InnerXml strings do need &amp;.
                urlElement.AppendChild(doc.CreateTextNode("../INSSystem/INSWBReport.aspx"));
            }
            else if (type == "INSItemList" || type == "INSReasonList")
            {
                // Example: INSReasonList yields ../INSSystem/INSFilter.aspx?INSType=INSReasonList.
                urlElement.AppendChild(doc.CreateTextNode("../INSSystem/INSFilter.aspx?INSType=" + type));
            }
            else if (type == "INSAccountDetailRPT")
            {
                urlElement.AppendChild(doc.CreateTextNode("../INSSystem/INSDetailFilter.aspx?INSType=" + type));
            }
            else
            {
                // The type is concatenated without URL encoding. Every type named in the switch is
                // plain letters, so those queries are well formed. Any other type string is
                // inserted character for character, and a null type adds nothing after INSType=.
                urlElement.AppendChild(doc.CreateTextNode("../INSSystem/INSReportFilter.aspx?INSType=" + type));
            }
            HighLevelElement.AppendChild(urlElement);
            // HighLevel is appended after the builder's sections, giving the fixed child order
            // Name, Comment, Condition, Sort, Project, HighLevel for every known type.
            reportElement.AppendChild(HighLevelElement);
            #endregion

            // Attaching Report last means the root never holds a partly built element. Because the
            // root was parsed from a literal, it always has exactly this one Report child.
            doc.DocumentElement.AppendChild(reportElement);
            return doc;
        }
        /// <summary>
        /// Appends the entity filter sections over HR_INS_ENTITY. Comment holds the localized
        /// heading; Condition lists filterable columns with value types and pickers. Sort lists
        /// sortable columns, all ascending; Project lists display columns, all checked.
        /// GetAccountXmlDoc, GetWasteXmlDoc, GetAccountMouthRecXmlDoc, GetAccountDetailXmlDoc and
        /// GetAccountItemMonthRecXmlDoc repeat this entity block with further fields. A change to a
        /// shared entity column must be made in each of them.
        /// </summary>
        private void GetEntryXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // Comment holds one text node with the string HRResource.GetResource returns for the
            // given Chinese text and key. Because it is added through CreateTextNode, any
            // characters in the returned label are acceptable here, unlike in the InnerXml strings
            // below.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("保险实体过滤", "009004026961")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            // Condition is filled by assigning InnerXml, which parses the concatenated string as
            // an XML fragment owned by doc. Each label from HRResource.GetResource is spliced
            // unescaped into a double-quoted attribute. A label containing a double quote, < or a
            // lone & therefore makes the assignment throw XmlException, and the whole GetXmlDoc
            // call fails.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Each Variable describes one filterable column. table and field name the column, and
            // fieldName is its label. valueType is string, int, Guid, datetime or numeric.
            // displayType is empty for typed input, select for a fixed list, or dialog for a
            // picker page. valueRef names the sibling elements that supply choices. Select_Type
            // and Select_Status give value/text pairs; UnitTree and SortTree give url, title and
            // feature for the dialogs. The first Variable has every attribute empty.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
    		";
            // Condition goes in after Comment. Every builder appends in the same order, Comment,
            // Condition, Sort, Project, so the children keep one layout across types.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            // Every Sort entry carries sort="ASC", displayStatistic="false" and statistic="false",
            // and none has valueType or valueRef. Where Condition filters on the Guid fields
            // ParentGUID and SortGUID, Sort names the Name column on the aliases HR_INS_ENTITY2
            // and HR_INS_ENTITYSort. The sortable value is thus a name, not a Guid. CreateDate can
            // be filtered but has no sort entry in this builder.
            XmlElement sortElement = doc.CreateElement("Sort");
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			";
            // Sort must be appended after Condition to keep the section order described above.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            // Project starts with all eight columns checked. It uses the Guid fields ParentGUID
            // and SortGUID, as Condition does, rather than the name aliases used by Sort, and it
            // omits CreateDate.
            XmlElement projectElement = doc.CreateElement("Project");
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
			";
            // Project is the last section a builder appends; GetXmlDoc adds HighLevel after it.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the account filter: the HR_INS_ENTITY block from GetEntryXmlDoc, extended with
        /// four HR_INS_Account columns, BaseCalc, Code, Name and TypeGUID. Unlike the entity
        /// filter, Sort and Project here also include the entity CreateDate. The same label
        /// resource keys are reused for matching columns, so the two screens show the same
        /// captions.
        /// </summary>
        private void GetAccountXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("保险账户过滤", "009004026962")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            // Inside these InnerXml strings an ampersand in a url must be written &amp;, as in the
            // UnitTree and tree urls. The parser turns it back into a plain & in the attribute
            // value, so whatever reads url sees ordinary query separators.
            XmlElement conditionElement = doc.CreateElement("Condition");
            // TypeGUID is a dialog variable bound to AccountTypeTree, whose url names table
            // HR_INS_Type with name=Name and value=GUID. BaseCalc is typed numeric, the only
            // numeric field in this list. The feature attributes are semicolon-separated
            // name:value pairs giving the size and chrome of each dialog.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
            <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""AccountTypeTree""></Variable>

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<AccountTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_Type&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择险种", "009004027018") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></AccountTypeTree>
    		";
            // Condition is parsed completely before it is appended, so if any label breaks the
            // fragment, nothing from this section reaches Report.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort places the four account columns after the entity columns. TypeGUID is sorted on
            // the Guid field itself, not on a type name.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
            <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";
            // The account Sort list has fourteen entries, one more than Project, because it
            // includes both name aliases instead of the two Guid fields.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // All thirteen Project columns start checked, and the list mirrors Condition without
            // the blank first entry.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" checked=""true"" ></Variable>
			";
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the filter for HR_INS_WasteBook rows joined to entity data. CreateDate is read
        /// from HR_INS_WasteBook here, not from HR_INS_ENTITY. The condition adds the ledger fields
        /// CalcBase, OperTypeGUID and EntityParentGUID. The ledger column is spelled CalcBase while
        /// the account column elsewhere is BaseCalc; each is used exactly as written.
        /// </summary>
        private void GetWasteXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("流水账过滤", "009004026963")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // EntityParentGUID reuses the UnitTree dialog that ParentGUID uses, so both pick from
            // the same tree with single selection, since its url carries AllowMultiSelect=false.
            // OperTypeGUID opens OperTypeTree on table HR_INS_OperType. Each valueRef must match
            // the element name of a sibling defined in this same fragment.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperTypeGUID"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""OperTypeTree""></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""EntityParentGUID"" fieldName=""" + HRResource.GetResource("业务发生时托管单位", "009004026988") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<OperTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_OperType&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择保险业务", "009004027021") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></OperTypeTree>
    		";
            // No Account or Item picker is defined in this Condition; those columns appear only in
            // Sort and Project.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort names display columns from HR_INS_Item, HR_INS_OperType, HR_INS_Account and
            // HR_INS_WasteBook.TypeName. Project names the matching Guid fields on
            // HR_INS_WasteBook instead. ParentGUID and SortGUID have no sort entry here, while
            // EntityParentGUID does.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("保险费用项目", "009004026989") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_OperType"" field=""Name"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户", "009004026990") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""TypeName"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""EntityParentGUID"" fieldName=""" + HRResource.GetResource("业务发生时托管单位", "009004026988") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
			";
            // Thirteen sort entries are appended, ending with the ledger's EntityParentGUID.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Project has thirteen columns, all checked. The insurance type column comes from
            // HR_INS_Account.TypeGUID, while the Sort list uses HR_INS_WasteBook.TypeName for the
            // same label.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""ItemGUID"" fieldName=""" + HRResource.GetResource("保险费用项目", "009004026989") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperTypeGUID"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""AccountGUID"" fieldName=""" + HRResource.GetResource("账户", "009004026990") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" checked=""true"" ></Variable>
			";
            // Unlike the entity and account filters, this Project list has no SortGUID column.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the fee filter over HR_INS_WasteBook with period data. Its condition drops the
        /// entity Status, ParentGUID, CreateDate and Creator, and adds BillCode, Status, OperDate
        /// and OperSum from the ledger. The owning unit is filtered through EntityParentGUID
        /// instead of the entity ParentGUID. GetXmlDoc sends this type to INSWBReport.aspx.
        /// </summary>
        private void GetWBRPTXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("费用过滤", "009004026964")));
            reportElement.AppendChild(commentElement);

            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Select_Status has two options here, values 0 and 1, with labels different from the
            // four-option entity status list, and it serves HR_INS_WasteBook.Status. OperDate is
            // typed datetime and OperSum numeric. The OperTypeTree, UnitTree and SortTree dialogs
            // are defined as in GetWasteXmlDoc.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_WasteBook"" field=""EntityParentGUID"" fieldName=""" + HRResource.GetResource("业务发生时托管单位", "009004026988") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperTypeGUID"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""OperTypeTree""></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""BillCode"" fieldName=""" + HRResource.GetResource("费用单号", "009004026991") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""Status"" fieldName=""" + HRResource.GetResource("费用状态", "009004026992") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperDate"" fieldName=""" + HRResource.GetResource("业务发生时间", "009004026993") + @""" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperSum"" fieldName=""" + HRResource.GetResource("发生金额", "009004026994") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("临时保存", "009004026995") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("已经审核", "009004026996") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<OperTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_OperType&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择保险业务", "009004027021") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></OperTypeTree>
    		";
            // The condition holds thirteen variables after the blank entry; entity Status is
            // absent, so Select_Status here belongs to the ledger status only.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort adds HR_INS_Period FYear and FPeriod, so rows can be ordered by year and period
            // although neither is a filter. The unit name entry uses the alias written
            // HR_INS_Entity2, and any code reading table gets that exact text. The account column
            // is HR_INS_WasteBook.AccountName.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期间", "009004027020") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("保险费用项目", "009004026989") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_OperType"" field=""Name"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""AccountName"" fieldName=""" + HRResource.GetResource("账户", "009004026990") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""TypeName"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""BillCode"" fieldName=""" + HRResource.GetResource("费用单号", "009004026991") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""Status"" fieldName=""" + HRResource.GetResource("费用状态", "009004026992") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperDate"" fieldName=""" + HRResource.GetResource("业务发生时间", "009004026993") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperSum"" fieldName=""" + HRResource.GetResource("发生金额", "009004026994") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""HR_INS_Entity2"" field=""Name"" fieldName=""" + HRResource.GetResource("业务发生时托管单位", "009004026988") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 

			";
            // Seventeen sort entries are appended, the last being the unit name at the time of the
            // operation.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Project starts with all seventeen columns checked, including FYear and FPeriod. The
            // unit column is the Guid EntityParentGUID, while Sort uses a name alias for it.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""EntityParentGUID"" fieldName=""" + HRResource.GetResource("业务发生时托管单位", "009004026988") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @"""  checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期间", "009004027020") + @"""  checked=""true"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""CalcBase"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""ItemGUID"" fieldName=""" + HRResource.GetResource("保险费用项目", "009004026989") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperTypeGUID"" fieldName=""" + HRResource.GetResource("保险业务类型", "009004026987") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""AccountName"" fieldName=""" + HRResource.GetResource("账户", "009004026990") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""TypeName"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""BillCode"" fieldName=""" + HRResource.GetResource("费用单号", "009004026991") + @"""  checked=""true"" ></Variable>
            <Variable table=""HR_INS_WasteBook"" field=""Status"" fieldName=""" + HRResource.GetResource("费用状态", "009004026992") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperDate"" fieldName=""" + HRResource.GetResource("业务发生时间", "009004026993") + @"""  checked=""true"" ></Variable>
			<Variable table=""HR_INS_WasteBook"" field=""OperSum"" fieldName=""" + HRResource.GetResource("发生金额", "009004026994") + @"""  checked=""true"" ></Variable>

			";
            // This Project list has no entity Status, CreateDate or Creator column, matching the
            // narrower condition list of this builder.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the filter for monthly insurance type records. It works on HR_INS_Type instead of
        /// entity fields: the condition offers Code, Name, AreaCode and a two-option Status, with
        /// no dialogs. The period and amount columns appear only in Sort and Project.
        /// </summary>
        private void GetTypeMonthRecXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // Each builder takes its Comment text from its own resource key, so the heading
            // changes with the type.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("险种月账过滤", "009004026965")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Select_Status lists only 0 and 1. No Select_Type or tree elements are defined,
            // because no variable in this fragment has those valueRef values.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>     
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>

			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
    		";
            // With only string and select variables, this Condition needs no picker pages.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Only type and period fields can be sorted. The eight amount and count columns shown
            // in Project have no sort entry.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";
            // Six sort entries are appended: four type fields, then FYear and FPeriod.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // The eight amount and count fields of HR_INS_TypeMonthRec keep their square brackets
            // in field, as in field="[Begin]". Begin is an SQL keyword, and any text built from
            // field carries the brackets verbatim. All fourteen columns start checked.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[Begin]"" fieldName=""" + HRResource.GetResource("期初金额", "009004027001") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[Income]"" fieldName=""" + HRResource.GetResource("收入金额", "009004027002") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[Outcome]"" fieldName=""" + HRResource.GetResource("支出金额", "009004027003") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[Balance]"" fieldName=""" + HRResource.GetResource("结余金额", "009004027004") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[NumBegin]"" fieldName=""" + HRResource.GetResource("期初数量", "009004027005") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[NumIncome]"" fieldName=""" + HRResource.GetResource("收入数量", "009004027006") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[NumOutcome]"" fieldName=""" + HRResource.GetResource("支出数量", "009004027007") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_TypeMonthRec"" field=""[NumBalance]"" fieldName=""" + HRResource.GetResource("结余数量", "009004027008") + @""" checked=""true"" ></Variable>
			";
            // Project is the only section that names HR_INS_TypeMonthRec; Condition and Sort refer
            // to that table through no field.
            reportElement.AppendChild(projectElement);
            #endregion
        }

        /// <summary>
        /// Builds the filter for monthly fee item records, combining HR_INS_Type and HR_INS_Item
        /// fields. The two tables both have Code and Name, so each pair uses separate label keys,
        /// keeping the four captions distinct on one screen.
        /// </summary>
        private void GetItemMonthRecXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment key here gives this screen its heading; the amount columns below come
            // from HR_INS_ItemMonthRec.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("费用项目月账过滤", "009004026966")));
            reportElement.AppendChild(commentElement);

            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Both Status variables, on HR_INS_Type and on HR_INS_Item, set valueRef to
            // Select_Status. The single 0/1 option list below therefore serves both fields, and
            // editing it changes the choices for both.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>     
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>

			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
    		";
            // Eight filter variables follow the blank entry: four type fields and three item
            // fields, with one shared select list.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort offers the seven type and item fields, followed by FYear and FPeriod.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";
            // The amount and count columns are again absent from Sort and appear only in Project.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Project reads its eight bracketed amount and count fields from HR_INS_ItemMonthRec;
            // all seventeen columns start checked.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Type"" field=""Status"" fieldName=""" + HRResource.GetResource("险种状态", "009004026998") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Begin]"" fieldName=""" + HRResource.GetResource("期初金额", "009004027001") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Income]"" fieldName=""" + HRResource.GetResource("收入金额", "009004027002") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Outcome]"" fieldName=""" + HRResource.GetResource("支出金额", "009004027003") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Balance]"" fieldName=""" + HRResource.GetResource("结余金额", "009004027004") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumBegin]"" fieldName=""" + HRResource.GetResource("期初数量", "009004027005") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumIncome]"" fieldName=""" + HRResource.GetResource("收入数量", "009004027006") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumOutcome]"" fieldName=""" + HRResource.GetResource("支出数量", "009004027007") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumBalance]"" fieldName=""" + HRResource.GetResource("结余数量", "009004027008") + @""" checked=""true"" ></Variable>
			";
            // The Project list mirrors Sort and then adds the eight bracketed balance fields at
            // the end.
            reportElement.AppendChild(projectElement);
            #endregion
        }

        /// <summary>
        /// Builds the monthly account record filter. It combines the HR_INS_ENTITY block with
        /// account Code, Name and TypeGUID, and takes BaseCalc from HR_INS_AccountMonthRec rather
        /// than HR_INS_Account. The builder name keeps the spelling Mouth, matching its case text
        /// in GetXmlDoc.
        /// </summary>
        private void GetAccountMouthRecXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment key distinguishes this heading from the plain account filter's.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("账户月账报表过滤", "009004026967")));
            reportElement.AppendChild(commentElement);
            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The condition defines UnitTree, SortTree and AccountTypeTree for ParentGUID,
            // SortGUID and TypeGUID. It also carries the four-option entity status list and the
            // two-option entity type list shared with the entity filter.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""AccountTypeTree""></Variable>
            <Variable table=""HR_INS_AccountMonthRec"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<AccountTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_Type&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择险种", "009004027018") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></AccountTypeTree>
    		";
            // Fourteen filter variables are appended, the last being the numeric BaseCalc from
            // HR_INS_AccountMonthRec.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort shows the insurance type as HR_INS_Type Code and Name rather than TypeGUID. The
            // list ends with FYear and FPeriod, so results can be ordered by period.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
            <Variable table=""HR_INS_AccountMonthRec"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";
            // Sixteen sort entries are appended, ending with the two period fields.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Project shows the unit and category as HR_INS_ENTITY2.Name and
            // HR_INS_ENTITYSort.Name rather than as Guid fields. The eight bracketed balance
            // fields come from HR_INS_AccountMonthRec. All twenty-four columns start checked.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_AccountMonthRec"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[Begin]"" fieldName=""" + HRResource.GetResource("期初金额", "009004027001") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[Income]"" fieldName=""" + HRResource.GetResource("收入金额", "009004027002") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[Outcome]"" fieldName=""" + HRResource.GetResource("支出金额", "009004027003") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[Balance]"" fieldName=""" + HRResource.GetResource("结余金额", "009004027004") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[NumBegin]"" fieldName=""" + HRResource.GetResource("期初数量", "009004027005") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[NumIncome]"" fieldName=""" + HRResource.GetResource("收入数量", "009004027006") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[NumOutcome]"" fieldName=""" + HRResource.GetResource("支出数量", "009004027007") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_AccountMonthRec"" field=""[NumBalance]"" fieldName=""" + HRResource.GetResource("结余数量", "009004027008") + @""" checked=""true"" ></Variable>
			";
            // This Project list is a superset of the Sort list, adding only the eight balance
            // fields.
            reportElement.AppendChild(projectElement);
            #endregion
        }

        /// <summary>
        /// Builds the account amount summary filter: the HR_INS_ENTITY block plus Gender and IDCard
        /// from HR_INS_EntityEmployee. GetXmlDoc sends this type to INSDetailFilter.aspx instead of
        /// the report filter page.
        /// </summary>
        private void GetAccountDetailXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment key for this builder is separate from those of the account and account
            // month builders.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("参保账户金额汇总表过滤", "009004027022")));
            reportElement.AppendChild(commentElement);
            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Gender is an int select bound to Select_Sex, whose two options have values 1 and 2.
            // IDCard is a plain string field. Entity Status still uses the four-option list,
            // values 0 to 3.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_EntityEmployee"" field=""Gender"" fieldName=""" + HRResource.GetResource("性别", "009004027023") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Sex"" ></Variable> 
			<Variable table=""HR_INS_EntityEmployee"" field=""IDCard"" fieldName=""" + HRResource.GetResource("身份证", "009004027024") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>


			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>		
			<Select_Sex value=""1"" text=""" + HRResource.GetResource("男", "009004027025") + @"""></Select_Sex>
			<Select_Sex value=""2"" text=""" + HRResource.GetResource("女", "009004027026") + @"""></Select_Sex>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<AccountTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_Type&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择险种", "009004027018") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></AccountTypeTree>
    		";
            // Eleven filter variables follow the blank entry; no account or period field is
            // offered here.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort has the eleven entity and employee fields. It uses the ENTITY2 and ENTITYSort
            // name aliases for unit and category, like the account month builder.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""HR_INS_EntityEmployee"" field=""Gender"" fieldName=""" + HRResource.GetResource("性别", "009004027023") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""HR_INS_EntityEmployee"" field=""IDCard"" fieldName=""" + HRResource.GetResource("身份证", "009004027024") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			";
            // Sort and Project here list the same eleven fields in the same order.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // This is the only builder whose Project starts with columns unchecked. Only Name,
            // UnitFullName, Gender and IDCard have checked="true"; the other seven are "false".
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""false"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""false"" ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""false"" ></Variable>
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" checked=""false"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_EntityEmployee"" field=""Gender"" fieldName=""" + HRResource.GetResource("性别", "009004027023") + @""" checked=""true""></Variable>
			<Variable table=""HR_INS_EntityEmployee"" field=""IDCard"" fieldName=""" + HRResource.GetResource("身份证", "009004027024") + @""" checked=""true""></Variable>
			";
            // Project is appended last, so the reader finds the initial column selection after
            // Sort.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the monthly account item record filter, combining entity, fee item and account
        /// fields. The item Code and Name come from HR_INS_Item, and BaseCalc comes from
        /// HR_INS_Account, unlike the account month builder, which reads it from
        /// HR_INS_AccountMonthRec.
        /// </summary>
        private void GetAccountItemMonthRecXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment key is specific to this account item month screen.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("账户费用项目月账报表过滤", "009004026968")));
            reportElement.AppendChild(commentElement);

            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // Fifteen filterable variables follow the blank entry. TypeGUID opens AccountTypeTree
            // on HR_INS_Type. The item fields are plain strings with no picker dialog.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Type"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""ParentGUID"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable> 
            <Variable table=""HR_INS_ENTITY"" field=""SortGUID"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SortTree"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
            <Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Account"" field=""TypeGUID"" fieldName=""" + HRResource.GetResource("险种", "009004026986") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""AccountTypeTree""></Variable>
            <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" valueType=""numeric"" displayType="""" valueRef=""""></Variable>

			<Select_Type value=""1"" text=""" + HRResource.GetResource("职员", "009004026978") + @"""></Select_Type> 
			<Select_Type value=""2"" text=""" + HRResource.GetResource("公司", "009004026948") + @"""></Select_Type>
			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
			<Select_Status value=""2"" text=""" + HRResource.GetResource("已经中止", "009004026981") + @"""></Select_Status>
			<Select_Status value=""3"" text=""" + HRResource.GetResource("已经取消", "009004026982") + @"""></Select_Status>

			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004027019") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></UnitTree>
		    <SortTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_EntitySort&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择实体类别", "009004027017") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SortTree>
			<AccountTypeTree url=""Public/F7AdvanceSelect.aspx?table=HR_INS_Type&amp;name=Name&amp;value=GUID&amp;param= Where Status=1"" title=""" + HRResource.GetResource("选择险种", "009004027018") + @""" feature=""dialogWidth:450px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></AccountTypeTree>
    		";
            // The condition is appended whole; a label that breaks the fragment leaves Report
            // without this section and the call fails.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort offers eighteen fields in order: entity, account, type and item columns, then
            // BaseCalc, then FYear and FPeriod.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable> 
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
 			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
           <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
			";
            // The period fields come last in Sort, matching their place in Project.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Project holds twenty-six columns, all checked. The eight bracketed balance fields
            // name table HR_INS_ItemMonthRec, the same table GetItemMonthRecXmlDoc uses for its
            // balances.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_ENTITY"" field=""Code"" fieldName=""" + HRResource.GetResource("代码", "009004026969") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Name"" fieldName=""" + HRResource.GetResource("名称", "009004026970") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""Type"" fieldName=""" + HRResource.GetResource("参保实体", "009004026971") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Status"" fieldName=""" + HRResource.GetResource("实体状态", "009004026972") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY2"" field=""Name"" fieldName=""" + HRResource.GetResource("托管单位", "009004026973") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITYSort"" field=""Name"" fieldName=""" + HRResource.GetResource("实体类别", "009004026974") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""CreateDate"" fieldName=""" + HRResource.GetResource("创建时间", "009004026975") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_ENTITY"" field=""Creator"" fieldName=""" + HRResource.GetResource("创建人", "009004026976") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ENTITY"" field=""UnitFullName"" fieldName=""" + HRResource.GetResource("所属组织单元全称", "009004026977") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Code"" fieldName=""" + HRResource.GetResource("账户代码", "009004026984") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Account"" field=""Name"" fieldName=""" + HRResource.GetResource("账户名称", "009004026985") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Account"" field=""BaseCalc"" fieldName=""" + HRResource.GetResource("计算基数", "009004026983") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FYear"" fieldName=""" + HRResource.GetResource("年度", "009004026999") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Period"" field=""FPeriod"" fieldName=""" + HRResource.GetResource("期", "009004027000") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Begin]"" fieldName=""" + HRResource.GetResource("期初金额", "009004027001") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Income]"" fieldName=""" + HRResource.GetResource("收入金额", "009004027002") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Outcome]"" fieldName=""" + HRResource.GetResource("支出金额", "009004027003") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[Balance]"" fieldName=""" + HRResource.GetResource("结余金额", "009004027004") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumBegin]"" fieldName=""" + HRResource.GetResource("期初数量", "009004027005") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumIncome]"" fieldName=""" + HRResource.GetResource("收入数量", "009004027006") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumOutcome]"" fieldName=""" + HRResource.GetResource("支出数量", "009004027007") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_ItemMonthRec"" field=""[NumBalance]"" fieldName=""" + HRResource.GetResource("结余数量", "009004027008") + @""" checked=""true"" ></Variable>
		";
            // After this append, Report holds every section for this type, and GetXmlDoc goes on
            // to add HighLevel.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Builds the list filter for fee items grouped by insurance type. It offers HR_INS_Type
        /// Code, Name and AreaCode plus HR_INS_Item Code, Name and Status, with no period or amount
        /// fields. GetXmlDoc routes this type to INSFilter.aspx.
        /// </summary>
        private void GetItemListXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment here takes its text from the same resource call as
            // GetItemMonthRecXmlDoc.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("费用项目月账过滤", "009004026966")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The type Status is not offered here. Only the item Status uses the 0/1 Select_Status
            // list, and no dialog elements are defined.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>     
            <Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>

			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
    		";
            // Six filter variables follow the blank entry.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort lists the same six fields as Condition, in the same order, each ascending.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			";
            // Six sort entries are appended.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // Every one of the six Project columns starts checked.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Code"" fieldName=""" + HRResource.GetResource("费用项目代码", "009004027011") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Item"" field=""Name"" fieldName=""" + HRResource.GetResource("费用项目名称", "009004027012") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Item"" field=""Status"" fieldName=""" + HRResource.GetResource("费用项目状态", "009004027013") + @""" checked=""true"" ></Variable>
			";
            // No period or balance fields appear in any section of this list filter.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Same layout as GetItemListXmlDoc, with HR_INS_Reason in place of HR_INS_Item: type Code,
        /// Name and AreaCode, then reason Code, Name and Status. The reason columns have their own
        /// label keys.
        /// </summary>
        private void GetReasonListXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The Comment text comes from the same resource call as the two item builders.
            XmlElement commentElement = doc.CreateElement("Comment");
            commentElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("费用项目月账过滤", "009004026966")));
            reportElement.AppendChild(commentElement);


            #region 过滤条件
            XmlElement conditionElement = doc.CreateElement("Condition");
            // The reason Status is the only select variable and uses the 0/1 option list; all
            // other fields are plain strings.
            conditionElement.InnerXml = @"
			
            <Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>     
            <Variable table=""HR_INS_Reason"" field=""Code"" fieldName=""" + HRResource.GetResource("原因代码", "009004027014") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>			
			<Variable table=""HR_INS_Reason"" field=""Name"" fieldName=""" + HRResource.GetResource("原因名称", "009004027015") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
            <Variable table=""HR_INS_Reason"" field=""Status"" fieldName=""" + HRResource.GetResource("原因状态", "009004027016") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_Status"" ></Variable>

			<Select_Status value=""0"" text=""" + HRResource.GetResource("无效状态", "009004026979") + @"""></Select_Status> 
			<Select_Status value=""1"" text=""" + HRResource.GetResource("正式启用", "009004026980") + @"""></Select_Status>
    		";
            // Six filter variables follow the blank entry, as in the item list.
            reportElement.AppendChild(conditionElement);
            #endregion

            #region 排序
            XmlElement sortElement = doc.CreateElement("Sort");
            // Sort mirrors the Condition fields one for one.
            sortElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>     
			<Variable table=""HR_INS_Reason"" field=""Code"" fieldName=""" + HRResource.GetResource("原因代码", "009004027014") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_INS_Reason"" field=""Name"" fieldName=""" + HRResource.GetResource("原因名称", "009004027015") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
            <Variable table=""HR_INS_Reason"" field=""Status"" fieldName=""" + HRResource.GetResource("原因状态", "009004027016") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false""  ></Variable>
			";
            // Six ascending sort entries are appended.
            reportElement.AppendChild(sortElement);
            #endregion

            #region 显示
            XmlElement projectElement = doc.CreateElement("Project");
            // All six Project columns start checked.
            projectElement.InnerXml = @"
			<Variable table=""HR_INS_Type"" field=""Code"" fieldName=""" + HRResource.GetResource("险种代码", "009004027009") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""Name"" fieldName=""" + HRResource.GetResource("险种名称", "009004027010") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Type"" field=""AreaCode"" fieldName=""" + HRResource.GetResource("区域码", "009004026997") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Reason"" field=""Code"" fieldName=""" + HRResource.GetResource("原因代码", "009004027014") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_INS_Reason"" field=""Name"" fieldName=""" + HRResource.GetResource("原因名称", "009004027015") + @""" checked=""true"" ></Variable>
            <Variable table=""HR_INS_Reason"" field=""Status"" fieldName=""" + HRResource.GetResource("原因状态", "009004027016") + @""" checked=""true"" ></Variable>
			";
            // GetXmlDoc then adds the INSFilter.aspx Url for this type.
            reportElement.AppendChild(projectElement);
            #endregion
        }
        /// <summary>
        /// Runs a query returning two columns, NAME and ID, from tablename, optionally filtered by
        /// where. The SQL is built by concatenating the four arguments, so each must already be SQL
        /// text. fieldname and fieldvalue are column expressions, tablename a table name, and where
        /// a condition without the WHERE keyword, which the method adds itself.
        /// </summary>
        public DataTable GetSelect(string tablename, string fieldname, string fieldvalue, string where)
        {
            string strSql;
            DataTable dt;
            // A new DbInfo is created on every call; nothing is kept on this instance between
            // calls.
            DbInfo dbInfo = new DbInfo();

            // Example: tablename HR_INS_Type, fieldname Name and fieldvalue GUID give SELECT Name
            // as NAME, GUID as ID FROM HR_INS_Type. The aliases fix the result column names, so
            // callers read NAME and ID whatever the source columns are called.
            strSql = "SELECT " + fieldname + " as NAME, " + fieldvalue + " as ID FROM " + tablename;
            // Both null and the empty string skip the clause. With where "Status=1", the example
            // above becomes SELECT Name as NAME, GUID as ID FROM HR_INS_Type where Status=1. A
            // string of only spaces is neither, so it would still be appended after " where ".
            if (where != "" && where != null)
            {
                strSql = strSql + " where " + where;
            }
            // RunSelectCommand fills dt through its out parameter; what dt holds for an empty
            // result or a failed query is decided by that call, not here.
            dbInfo.RunSelectCommand(strSql, out dt);

            // dt is returned as RunSelectCommand left it, without further checks or copying in
            // this method.
            return dt;
        }
    }
}
