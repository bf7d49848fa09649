/*
 * Builds the XML description of a report filter page. The result is a ReportList root holding one
 * Report element. That element has a Name, a Comment, filter Condition variables with the option
 * lists and dialogs they point to, Sort entries and Project columns, a HighLevel Url and, for two
 * report types, StatisticMode and From entries. GetXmlDoc picks one of five private builders by
 * the type string, and each builder appends its children to the shared Report element. The
 * builders join fixed fragments with rows from three database queries that drop their own
 * failures. Most fragments reach the document through InnerXml, so all concatenated text must form
 * well-formed XML.
 */
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using System;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessRules.Common;
using System.Data;
using Kingdee.ERP.HRMS.BusinessRules.Common.UtilsClass;
using Kingdee.ERP.HRMS.Web.Utils.util;

#region Using directives

using System;
using System.Data;
using System.Xml;
using System.Web.Services;
using System.Web;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using DataAccess.SqlHelper;
using Kingdee.ERP.HRMS.Web.Utils;

#endregion
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.K3.HR.Common;

#region using

using System;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessRules.XmlRules;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
#endregion

using System;
using Kingdee.ERP.HRMS.SystemFrameworks;

#region Using NameSpace
using System;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Resources;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.K3.HR.Common.Utils;
using Kingdee.K3.HR.Common.Const;
using Kingdee.K3.HR.Common.BusinessEntity;
using Kingdee.ERP.HRMS.Common.BusinessEntity.PRMFieldMapping;
using Kingdee.ERP.HRMS.Common.BusinessEntity.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.K3.ClientRunTime;
#endregion


using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Cache;
using Kingdee.ERP.HRMS.Common.CommonEntity;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Performance;
using Kingdee.ERP.HRMS.ReportSystems.Report.ParameterControl;
using Kingdee.ERP.HRMS.Web.Utils;
namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
   public partial class SLFilterXml
    {
        /// <summary>
        /// The constructor does nothing. The methods here keep their working data in locals and in
        /// the document and element passed to them, so one instance can build any number of
        /// documents in turn.
        /// </summary>
        public SLFilterXml()
        {

        }

        /// <summary>
        /// Returns a new document for the given report type on each call. The steps run in a fixed
        /// order: Name is added first, then the builder's children, then HighLevel, then the
        /// optional StatisticMode and From, and only then is Report attached to the root. If a
        /// builder throws, for example on text that InnerXml cannot parse, the exception leaves
        /// this method and no document is returned.
        /// </summary>
        public XmlDocument GetXmlDoc(string type)
        {
            // Each call makes its own document, so nodes built for one report type never end up in
            // the result of another call.
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml gives the document its ReportList root. Every node below is created by this
            // same document, which is required, because XmlNode.AppendChild rejects nodes created
            // by a different document.
            xmlDoc.LoadXml("<ReportList></ReportList>");
            XmlElement element = xmlDoc.CreateElement("Report");
            // Records the name of the culture in force for this build. The builders call
            // HRResource.GetCultureInfo() again themselves to choose label columns and language
            // fragments, so this attribute and the labels agree as long as the culture does not
            // change during the call.
            element.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            
            // The Name child holds the type string exactly as passed, including a type that
            // matches no case below, so the caller can see which request produced the document.
            XmlElement ele = xmlDoc.CreateElement("Name");
            ele.AppendChild(xmlDoc.CreateTextNode(type));
            element.AppendChild(ele);


            // Stays empty when type matches no case. In that case no builder runs, the Report
            // element holds only Name and a HighLevel whose Url is empty, and no exception is
            // raised.
            string url = "";
            // Several types share a builder and differ only in Url. SLDefGradeEdit and
            // SLRptDefGradeDetail both use GetSLGradeEditXmlDoc, while SLDefSalaryEdit,
            // SLRptDefValueDetail, SLRptDefValueStatistic and SLSalaryDataToPA all use
            // GetSLSalaryEditXmlDoc. String matching is exact and case-sensitive, so
            // "sldefgradeedit" falls through to the empty-Url result.
            switch (type)
            {
                // SalaryPointGradeFilter is the one type built by GetSLGradeXmlDoc. Its Project
                // lists property columns but no salary item columns and no fixed employee columns.
                case "SalaryPointGradeFilter":
                    GetSLGradeXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeSchemeAdvance.aspx";
                    break;
                // SLDefGradeEdit and SLDefSalaryEdit point at the same advanced page. Only the
                // builder, and so mainly the table used for salary item columns, tells their
                // documents apart.
                case "SLDefGradeEdit":
                     GetSLGradeEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeEditAdvance.aspx";
                     break;
                case "SLDefSalaryEdit":
                     GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeEditAdvance.aspx";
                     break;

                // The report types reuse the edit builders. A change to the Condition, Sort or
                // Project of GetSLGradeEditXmlDoc or GetSLSalaryEditXmlDoc therefore also changes
                // these reports, which differ from the edit types only in the Url written below.
                case "SLRptDefGradeDetail":
                    GetSLGradeEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeReportAdvance.aspx";
                    break;
                case "SLRptDefValueDetail":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeReportAdvance.aspx";
                    break;
                case "SLRptDefValueStatistic":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeStatisticReportAdvance.aspx";
                    break;
                // SLPointSTDetail uses a builder that reads pay-point items rather than employee
                // information, so its Condition, Sort and Project share no fields with the other
                // types.
                case "SLPointSTDetail":
                    GetSLPointSTDetailXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLSalaryReportAdvance.aspx";
                    break;
                case "SLSalaryDataToPA":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLSalaryDataToPAAdvance.aspx";
                    break;
                // SLHistoryRpt gets the history builder here and, in the second switch, extra
                // StatisticMode and From children.
                case "SLHistoryRpt":
                    GetSLHistoryXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLHisRptCondition.aspx";
                    break;

            }


            // HighLevel/Url is added for every type, matched or not. It comes after the builder
            // has filled in its own children, so it always follows them inside the Report element.
            ele = xmlDoc.CreateElement("HighLevel");
            XmlElement elem = xmlDoc.CreateElement("Url");
            elem.AppendChild(xmlDoc.CreateTextNode(url));
            ele.AppendChild(elem);
            element.AppendChild(ele);


            // A second pass adds parts that only two types need. Every other type, including
            // unknown ones, matches no case here and gets nothing more.
            switch (type)
            {
                case "SLRptDefValueStatistic":

                    // The statistic report gets a StatisticMode/Url that names its own settings
                    // page. It is placed after HighLevel.
                    ele = xmlDoc.CreateElement("StatisticMode");
                    elem = xmlDoc.CreateElement("Url");
                    elem.AppendChild(xmlDoc.CreateTextNode("../SLSystem/SLGradeStatisticReportStatSet.aspx"));
                    ele.AppendChild(elem);
                    element.AppendChild(ele);
                    break;
                case "SLHistoryRpt":
                    // The history report also gets a StatisticMode/Url. This names its advanced
                    // page, while its HighLevel Url names the condition page set in the first
                    // switch.
                    ele = xmlDoc.CreateElement("StatisticMode");
                    elem = xmlDoc.CreateElement("Url");
                    elem.AppendChild(xmlDoc.CreateTextNode("../SLSystem/SLHisRptAdvance.aspx"));
                    ele.AppendChild(elem);
                    element.AppendChild(ele);

                    // Only the history report carries a From element. Its FromTable text is the
                    // fixed table name HR_PL_SalaryLayout_DefProp, and it is the last child of
                    // Report.
                    ele = xmlDoc.CreateElement("From");
                    XmlElement elemFromTable = xmlDoc.CreateElement("FromTable");
                    elemFromTable.AppendChild(xmlDoc.CreateTextNode("HR_PL_SalaryLayout_DefProp"));
                    ele.AppendChild(elemFromTable);
                    element.AppendChild(ele);
                   
                    break;
            }



            // Report is attached only after all its children exist, so an exception thrown earlier
            // leaves no half-built element in a returned document. After this line the root holds
            // exactly one Report child.
            xmlDoc.DocumentElement.AppendChild(element);
            // The returned document is not stored anywhere here, so each caller owns its own copy
            // and may change it freely.
            return xmlDoc;
        }


    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        #region 定级方案 过滤
        /// <summary>
        /// Fills the Report element for SalaryPointGradeFilter. It appends Comment, Condition, Sort
        /// and Project in that order. Condition and Sort are fixed lists over
        /// HR_V_SLDefGradeCalc_EmployeeInfo. Project comes from getSalaryProperty(0) alone, with
        /// one checked column per visible property, and stays empty when that query returns no rows
        /// or fails.
        /// </summary>
        private void GetSLGradeXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // Despite their names, SQL and SQL2 hold XML fragments, not SQL text. SQL2 is used
            // first for Sort and then, after being cleared, for Project.
            string SQL = "";
            string SQL2 = "";
            // Receives the property rows for the Project section and stays null until then.
            DataTable dtType = null;


            // The Comment text comes from resource key 009004027090. The two edit builders use the
            // same key, so all three show the same hint.
            XmlElement Comment = doc.CreateElement("Comment");
            Comment.AppendChild(doc.CreateTextNode(HRResource.GetResource("定级方案过滤", "009004027090")));
            reportElement.AppendChild(Comment);


            // Condition is created here but filled and attached only after its fragment is
            // complete, so a parse failure never leaves a partial element in the report.
            XmlElement Condition = doc.CreateElement("Condition");
            // The fragment mixes three kinds of element. Variable entries come first. Option lists
            // follow, each named by a Variable whose displayType is select. Last are dialog
            // definitions, each named by a Variable whose displayType is dialog. For example,
            // SexType has displayType select and valueRef Select_SendDown, so its options are the
            // three Select_SendDown siblings. The first Variable is blank in every attribute.
            // Labels and option values are resource texts, so they change with culture. Unlike the
            // edit builders, the GradeTree url here carries no permissionName query parameter.
            SQL = @"			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + HRResource.GetResource("组织级别", "009004027060") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""UnitLevelTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027061") + @""" valueType=""string"" displayType="""" valueRef="""">	</Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004027062") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004027063") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + HRResource.GetResource("年龄", "009004027064") + @""" valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + HRResource.GetResource("性别", "009004027065") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_SendDown"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + HRResource.GetResource("身份证地址", "009004027066") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + HRResource.GetResource("出生日期", "009004027067") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + HRResource.GetResource("民族", "009004027068") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""NationTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + HRResource.GetResource("户口地址", "009004027069") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + HRResource.GetResource("健康状况", "009004027070") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_Health"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + HRResource.GetResource("婚姻状况", "009004027071") + @"""  valueType=""string"" displayType=""select"" valueRef=""Select_MarridStatus"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + HRResource.GetResource("入司日期", "009004027075") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + HRResource.GetResource("入职日期", "009004027076") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + HRResource.GetResource("企业服务年限", "009004025609") + @"""  valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + HRResource.GetResource("转正日期", "009004027077") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + HRResource.GetResource("离退日期", "009004025634") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + HRResource.GetResource("职务", "009004026905") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + HRResource.GetResource("职务类型", "009004026906") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004027042") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + HRResource.GetResource("职称", "009004027078") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + HRResource.GetResource("职称类别", "009004027079") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + HRResource.GetResource("职称级别", "009004027080") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + HRResource.GetResource("职称授予时间", "009004027081") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>    
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + HRResource.GetResource("最高学历", "009004025607") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + HRResource.GetResource("身高", "009004027082") + @"""  valueType=""decimal"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + HRResource.GetResource("血型", "009004027083") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""BloodTypeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + HRResource.GetResource("社会保险账号", "009004027084") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + HRResource.GetResource("银行名称", "009004027085") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + HRResource.GetResource("银行账号", "009004027086") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>    
	
	
			<Select_SendDown value=""" + HRResource.GetResource("男性", "009004026911") + @""" text=""" + HRResource.GetResource("男性", "009004026911") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + HRResource.GetResource("女性", "009004026912") + @""" text=""" + HRResource.GetResource("女性", "009004026912") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + HRResource.GetResource("未说明", "009004026913") + @""" text=""" + HRResource.GetResource("未说明", "009004026913") + @""">      </Select_SendDown>
			<Select_MarridStatus value=""" + HRResource.GetResource("未婚", "009004026914") + @""" text=""" + HRResource.GetResource("未婚", "009004026914") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("已婚", "009004026915") + @""" text=""" + HRResource.GetResource("已婚", "009004026915") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("离婚", "009004026916") + @""" text=""" + HRResource.GetResource("离婚", "009004026916") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("其它", "009004026917") + @""" text=""" + HRResource.GetResource("其它", "009004026917") + @""">      </Select_MarridStatus>
			<Select_Health value=""" + HRResource.GetResource("健康或良好", "009004026918") + @""" text=""" + HRResource.GetResource("健康或良好", "009004026918") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("一般或较弱", "009004026919") + @""" text=""" + HRResource.GetResource("一般或较弱", "009004026919") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("有病", "009004026920") + @""" text=""" + HRResource.GetResource("有病", "009004026920") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("有生理缺陷", "009004026921") + @""" text=""" + HRResource.GetResource("有生理缺陷", "009004026921") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("残废", "009004026922") + @""" text=""" + HRResource.GetResource("残废", "009004026922") + @""">      </Select_Health>
			<NationTree url=""Trees/NationTree.aspx"" title=""" + HRResource.GetResource("民族树", "009004026923") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </NationTree>
			<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=3&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""" + HRResource.GetResource("公司树", "009004027087") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </CompanyTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DepartmentTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </PositionTree>
			<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""" + HRResource.GetResource("员工类别树", "009004026937") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </WorkTypeTree>
			<GradeTree url=""Trees/GradeSystemTree.aspx"" title=""" + HRResource.GetResource("职等树", "009004027044") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </GradeTree>
			<JobTree url=""Trees/JobTree.aspx"" title=""" + HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobTree>
			<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""" + HRResource.GetResource("职务类型树", "009004026927") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobCategoryTree>
			<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""" + HRResource.GetResource("学历树", "009004026935") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DiplomaDegreeTree>
			<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""" + HRResource.GetResource("血型树", "009004026936") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </BloodTypeTree>
			<SpecialityTree url=""Trees/SpecialityTree.aspx"" title=""" + HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityTree>
			<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""" + HRResource.GetResource("职称级别树", "009004026929") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityLevelTree>
			<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""" + HRResource.GetResource("职称类型树", "009004027089") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityCategoryTree>
			<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""" + HRResource.GetResource("组织级别树", "009004026931") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </UnitLevelTree>
    		";

            // Parsing happens in this assignment, before Condition is attached. Any resource text
            // that breaks well-formedness throws here, and the whole GetXmlDoc call fails without
            // returning a document.
            Condition.InnerXml = SQL;
            reportElement.AppendChild(Condition);

            // Sort lists the same employee fields as Condition. Each one is ascending with both
            // statistic flags false, so no field is grouped or totalled by default. Unlike the
            // edit builders, this list has no Status entry and no property entries.
            XmlElement Sort = doc.CreateElement("Sort");
            SQL2 = @"
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + HRResource.GetResource("组织级别", "009004027060") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027061") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004027062") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004027063") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + HRResource.GetResource("年龄", "009004027064") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + HRResource.GetResource("性别", "009004027065") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + HRResource.GetResource("身份证地址", "009004027066") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + HRResource.GetResource("出生日期", "009004027067") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + HRResource.GetResource("民族", "009004027068") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + HRResource.GetResource("户口地址", "009004027069") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + HRResource.GetResource("健康状况", "009004027070") + @"""   sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + HRResource.GetResource("婚姻状况", "009004027071") + @"""   sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + HRResource.GetResource("入司日期", "009004027075") + @"""   sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + HRResource.GetResource("入职日期", "009004027076") + @"""   sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + HRResource.GetResource("企业服务年限", "009004025609") + @"""   sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + HRResource.GetResource("转正日期", "009004027077") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + HRResource.GetResource("离退日期", "009004025634") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + HRResource.GetResource("职务", "009004026905") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + HRResource.GetResource("职务类型", "009004026906") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004027042") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + HRResource.GetResource("职称", "009004027078") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + HRResource.GetResource("职称类别", "009004027079") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + HRResource.GetResource("职称级别", "009004027080") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + HRResource.GetResource("职称授予时间", "009004027081") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + HRResource.GetResource("最高学历", "009004025607") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + HRResource.GetResource("身高", "009004027082") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + HRResource.GetResource("血型", "009004027083") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + HRResource.GetResource("社会保险账号", "009004027084") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + HRResource.GetResource("银行名称", "009004027085") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + HRResource.GetResource("银行账号", "009004027086") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			
			";
            // SQL2 is complete before this assignment, so Sort is parsed and attached in one step,
            // after Condition.
            Sort.InnerXml = SQL2;
            reportElement.AppendChild(Sort);


            // Project is built from SQL2 after it is cleared. With no property rows, Project
            // becomes an element with no children rather than being left out.
            XmlElement Project = doc.CreateElement("Project");
            SQL2 = "";

            // Flag 0 keeps every visible property, including text, ntext and image types. The rows
            // come ordered by FIndex, which becomes the column order.
            dtType = getSalaryProperty(0);
            // A null table and a table with no rows both lead to the same result, an empty
            // Project. Nothing else in this builder depends on the query.
            if (dtType != null && dtType.Rows.Count > 0)
            {
                for (int k = 0; k < dtType.Rows.Count; k++)
                {
                    // Here the Variable's table and field come straight from the row.
                    // FSqlTableName "T" and FSqlFieldName "F" give table="T" field="F", whereas
                    // the edit builders write table="hr_pl_salarylayout_defprop" field="[T!F]".
                    // The label is the text for resource key 009004027098, a dot, then FieldName.
                    // Every column starts checked, and the row values go in unescaped.
                    SQL2 = SQL2 + @"<Variable table=""" + dtType.Rows[k]["FSqlTableName"] + @""" field=""" + dtType.Rows[k]["FSqlFieldName"] + @""" fieldName=""" + HRResource.GetResource("属性", "009004027098") + "." + dtType.Rows[k]["FieldName"] + @"""  checked=""true"" ></Variable> ";
                }
            }

            // An empty SQL2 gives an element with no children, which InnerXml accepts without
            // error.
            Project.InnerXml = SQL2;
            reportElement.AppendChild(Project);
        }
        #endregion
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
	public partial class SLFilterXml
	{
		/// <summary>
		/// 定级方案
		/// </summary>
		/// <param name="reportElement"></param>
		/// <param name="doc"></param>
		private void GetSLGradeEditXmlDoc(XmlElement reportElement, XmlDocument doc)
		{
            // condition, sort and project build the three fragments by appending. Each fragment is
            // parsed once, after its last append, into its own element.
            string condition = "";
            string sort = "";
            string project = "";
			// dt is reused for four queries in turn: properties with flag 0, properties with flag
			// 1, properties with flag 0 again, and salary items. Each use reads only the most
			// recent result.
			DataTable dt = null;



            //提示
            XmlElement comments = doc.CreateElement("Comment");
            // This uses the same resource key as the grade-scheme builder, so this report's hint
            // text matches that one.
            comments.AppendChild(doc.CreateTextNode(HRResource.GetResource("定级方案过滤", "009004027090")));
            reportElement.AppendChild(comments);




            //员工属性 查询方案中使用
            XmlElement cond = doc.CreateElement("Condition");
            // This is the fixed part of Condition. It lists the same employee fields, option lists
            // and dialogs as the grade-scheme builder, but GradeTree's url adds a permissionName
            // query parameter, so the grade dialog opened here receives a value the grade-scheme
            // filter does not send. Property variables and the two status variables are appended
            // after it.
            condition += @"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + HRResource.GetResource("组织级别", "009004027060") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""UnitLevelTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027061") + @""" valueType=""string"" displayType="""" valueRef="""">	</Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004027062") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004027063") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + HRResource.GetResource("年龄", "009004027064") + @""" valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + HRResource.GetResource("性别", "009004027065") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_SendDown"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + HRResource.GetResource("身份证地址", "009004027066") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + HRResource.GetResource("出生日期", "009004027067") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + HRResource.GetResource("民族", "009004027068") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""NationTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + HRResource.GetResource("户口地址", "009004027069") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + HRResource.GetResource("健康状况", "009004027070") + @"""  valueType=""string"" displayType=""select"" valueRef=""Select_Health"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + HRResource.GetResource("婚姻状况", "009004027071") + @"""  valueType=""string"" displayType=""select"" valueRef=""Select_MarridStatus"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + HRResource.GetResource("入司日期", "009004027075") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + HRResource.GetResource("入职日期", "009004027076") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + HRResource.GetResource("企业服务年限", "009004025609") + @"""  valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + HRResource.GetResource("转正日期", "009004027077") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + HRResource.GetResource("离退日期", "009004025634") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + HRResource.GetResource("职务", "009004026905") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + HRResource.GetResource("职务类型", "009004026906") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004027042") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + HRResource.GetResource("职称", "009004027078") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + HRResource.GetResource("职称类别", "009004027079") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + HRResource.GetResource("职称级别", "009004027080") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + HRResource.GetResource("职称授予时间", "009004027081") + @"""  valueType=""datetime"" displayType="""" valueRef="""">      </Variable>    
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + HRResource.GetResource("最高学历", "009004025607") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + HRResource.GetResource("身高", "009004027082") + @"""  valueType=""decimal"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + HRResource.GetResource("血型", "009004027083") + @"""  valueType=""string"" displayType=""dialog"" valueRef=""BloodTypeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + HRResource.GetResource("社会保险账号", "009004027084") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + HRResource.GetResource("银行名称", "009004027085") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + HRResource.GetResource("银行账号", "009004027086") + @"""  valueType=""string"" displayType="""" valueRef="""">      </Variable>    
	
	
			<Select_SendDown value=""" + HRResource.GetResource("男性", "009004026911") + @""" text=""" + HRResource.GetResource("男性", "009004026911") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + HRResource.GetResource("女性", "009004026912") + @""" text=""" + HRResource.GetResource("女性", "009004026912") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + HRResource.GetResource("未说明", "009004026913") + @""" text=""" + HRResource.GetResource("未说明", "009004026913") + @""">      </Select_SendDown>
			<Select_MarridStatus value=""" + HRResource.GetResource("未婚", "009004026914") + @""" text=""" + HRResource.GetResource("未婚", "009004026914") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("已婚", "009004026915") + @""" text=""" + HRResource.GetResource("已婚", "009004026915") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("离婚", "009004026916") + @""" text=""" + HRResource.GetResource("离婚", "009004026916") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + HRResource.GetResource("其它", "009004026917") + @""" text=""" + HRResource.GetResource("其它", "009004026917") + @""">      </Select_MarridStatus>
			<Select_Health value=""" + HRResource.GetResource("健康或良好", "009004026918") + @""" text=""" + HRResource.GetResource("健康或良好", "009004026918") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("一般或较弱", "009004026919") + @""" text=""" + HRResource.GetResource("一般或较弱", "009004026919") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("有病", "009004026920") + @""" text=""" + HRResource.GetResource("有病", "009004026920") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("有生理缺陷", "009004026921") + @""" text=""" + HRResource.GetResource("有生理缺陷", "009004026921") + @""">      </Select_Health>
			<Select_Health value=""" + HRResource.GetResource("残废", "009004026922") + @""" text=""" + HRResource.GetResource("残废", "009004026922") + @""">      </Select_Health>
			<NationTree url=""Trees/NationTree.aspx"" title=""" + HRResource.GetResource("民族树", "009004026923") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </NationTree>
			<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=3&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""" + HRResource.GetResource("公司树", "009004027087") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </CompanyTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DepartmentTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </PositionTree>
			<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""" + HRResource.GetResource("员工类别树", "009004026937") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </WorkTypeTree>
			<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=7CBE815C-18F7-46A7-A816-8BED363AC3B2"" title=""" + HRResource.GetResource("职等树", "009004027044") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </GradeTree>
			<JobTree url=""Trees/JobTree.aspx"" title=""" + HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobTree>
			<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""" + HRResource.GetResource("职务类型树", "009004026927") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobCategoryTree>
			<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""" + HRResource.GetResource("学历树", "009004026935") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DiplomaDegreeTree>
			<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""" + HRResource.GetResource("血型树", "009004026936") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </BloodTypeTree>
			<SpecialityTree url=""Trees/SpecialityTree.aspx"" title=""" + HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityTree>
			<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""" + HRResource.GetResource("职称级别树", "009004026929") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityLevelTree>
			<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""" + HRResource.GetResource("职称类型树", "009004027089") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityCategoryTree>
			<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""" + HRResource.GetResource("组织级别树", "009004026931") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </UnitLevelTree>
    		";

            //薪酬项目显示
            dt = getSalaryProperty(0);
            // Condition takes the flag 0 properties, so text-type properties can be filtered here
            // even though Sort, built with flag 1, leaves them out.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The test compares text. A row whose FDataType reads "null" in any letter
                    // case takes this branch and writes that text as its valueType. A database
                    // null turns into an empty string through ToString, so it does not match and
                    // goes to the else branch, which writes valueType="string". A row with
                    // FDataType "int" also gets "string".
                    if (dt.Rows[i]["FDataType"].ToString().ToUpper() == "NULL")
                    {
                        //字段类型为空的时候，原因可能是删除实员工字段之后，会有这样的问题，所以此处这样控制。
                        condition += @" <Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] + "]\"" +
                            " fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dt.Rows[i]["FieldName"] + "\""+
                            "  valueType=\""+dt.Rows[i]["FDataType"]+"\" ></Variable> ";
                    }
                    else
                    {
                    // Each property becomes a variable on hr_pl_salarylayout_defprop whose field
                    // packs table and column into one bracketed name: FSqlTableName "T" with
                    // FSqlFieldName "F" gives field="[T!F]". No displayType or valueRef is
                    // written, so every property here is a plain typed-in condition.
                    condition += @" <Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] + "]\"" +
                        " fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dt.Rows[i]["FieldName"] + "\""+
                        "  valueType=\"string\" ></Variable> ";
                    }
                }
            }

            // Two status filters follow the properties. Both use one option list,
            // Select_GradeStatus, whose values are the strings "0" and "1" with resource labels.
            // Their valueType is int.
            condition += @"
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefGradeState"" fieldName=""" + HRResource.GetResource("定级状态", "009004027091") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_GradeStatus"">      </Variable>
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefValueState"" fieldName=""" + HRResource.GetResource("定薪状态", "009004027092") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_GradeStatus"">      </Variable>
			<Select_GradeStatus value=""0"" text=""" + HRResource.GetResource("未审核", "009004027094") + @""">      </Select_GradeStatus>
			<Select_GradeStatus value=""1"" text=""" + HRResource.GetResource("审核", "009004027093") + @""">      </Select_GradeStatus>			
			";
            // InnerXml parses the whole concatenated string, and all text goes in unescaped:
            // resource strings and database names alike. A quote, "<" or "&" in any of them makes
            // the parse throw XmlException, and no Condition element is appended. That is also why
            // the "&" characters in the tree URLs above are written as "&amp;".
            cond.InnerXml = condition;
            // After this append the element order is Comment, then Condition. Sort and Project
            // follow, which matches every builder except the history one.
            reportElement.AppendChild(cond);




            //排序
            XmlElement sortEl = doc.CreateElement("Sort");
            // This is the fixed Sort list, all ascending with statistics off. Unlike the
            // grade-scheme builder, it includes Status, a field that appears here and in Project
            // but not in Condition.
            sort += @"
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + HRResource.GetResource("组织级别", "009004027060") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027061") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004027062") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004027063") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + HRResource.GetResource("年龄", "009004027064") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + HRResource.GetResource("性别", "009004027065") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + HRResource.GetResource("身份证地址", "009004027066") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + HRResource.GetResource("出生日期", "009004027067") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + HRResource.GetResource("民族", "009004027068") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + HRResource.GetResource("户口地址", "009004027069") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + HRResource.GetResource("健康状况", "009004027070") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + HRResource.GetResource("婚姻状况", "009004027071") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Status"" fieldName=""" + HRResource.GetResource("员工状态", "009004027072") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + HRResource.GetResource("入司日期", "009004027075") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + HRResource.GetResource("入职日期", "009004027076") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + HRResource.GetResource("企业服务年限", "009004025609") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + HRResource.GetResource("转正日期", "009004027077") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + HRResource.GetResource("离退日期", "009004025634") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + HRResource.GetResource("职务", "009004026905") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + HRResource.GetResource("职务类型", "009004026906") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004027042") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + HRResource.GetResource("职称", "009004027078") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + HRResource.GetResource("职称类别", "009004027079") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + HRResource.GetResource("职称级别", "009004027080") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + HRResource.GetResource("职称授予时间", "009004027081") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + HRResource.GetResource("最高学历", "009004025607") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + HRResource.GetResource("身高", "009004027082") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + HRResource.GetResource("血型", "009004027083") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + HRResource.GetResource("社会保险账号", "009004027084") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + HRResource.GetResource("银行名称", "009004027085") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + HRResource.GetResource("银行账号", "009004027086") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			";
            // Flag 1 drops rows whose FDataType is ntext, text or image. Because the SQL uses NOT
            // IN, rows whose FDataType is NULL are dropped as well, since a comparison with NULL
            // is never true. A property can therefore be offered in Condition and still be missing
            // from Sort.
            dt = getSalaryProperty(1);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // This uses the same bracketed [T!F] field form as Condition, so the sort
                    // entry and the filter entry for one property name the same field.
                    sort += @" <Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] + "]\"" +
                        " fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dt.Rows[i]["FieldName"] + "\""+
                        "  sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable> ";
                }
            }
            // sort is complete at this point: the fixed entries come first, then the properties in
            // FIndex order.
            sortEl.InnerXml = sort;
            reportElement.AppendChild(sortEl);





            //报表项目
            XmlElement pro = doc.CreateElement("Project");
            // These are the fixed Project columns, and only Name starts checked. Where Condition
            // filters on ID fields, Project shows the matching name fields instead, for example
            // UnitLevelName rather than UnitLevelID and PositionName rather than PositionID.
            project += @"
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + HRResource.GetResource("姓名", "009004027063") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelName"" fieldName=""" + HRResource.GetResource("组织级别", "009004027060") + @"""  checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + HRResource.GetResource("组织架构码", "009004027061") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionName"" fieldName=""" + HRResource.GetResource("职位", "009004027062") + @""" checked=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + HRResource.GetResource("年龄", "009004027064") + @"""  checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + HRResource.GetResource("性别", "009004027065") + @"""  checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + HRResource.GetResource("身份证地址", "009004027066") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + HRResource.GetResource("出生日期", "009004027067") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + HRResource.GetResource("民族", "009004027068") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + HRResource.GetResource("户口地址", "009004027069") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + HRResource.GetResource("健康状况", "009004027070") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + HRResource.GetResource("婚姻状况", "009004027071") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Status"" fieldName=""" + HRResource.GetResource("员工状态", "009004027072") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + HRResource.GetResource("入司日期", "009004027075") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + HRResource.GetResource("入职日期", "009004027076") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + HRResource.GetResource("企业服务年限", "009004025609") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + HRResource.GetResource("转正日期", "009004027077") + @"""   checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + HRResource.GetResource("离退日期", "009004025634") + @"""    checked=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004027051") + @"""    checked=""false"" ></Variable>				
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @"""    checked=""false"" ></Variable>				
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + HRResource.GetResource("职称", "009004027078") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + HRResource.GetResource("职称类别", "009004027079") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + HRResource.GetResource("职称级别", "009004027080") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + HRResource.GetResource("职称授予时间", "009004027081") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + HRResource.GetResource("最高学历", "009004025607") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + HRResource.GetResource("身高", "009004027082") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + HRResource.GetResource("血型", "009004027083") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + HRResource.GetResource("社会保险账号", "009004027084") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + HRResource.GetResource("银行名称", "009004027085") + @"""    checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + HRResource.GetResource("银行账号", "009004027086") + @"""   checked=""false"" ></Variable>				
			";

            //薪酬项目
            dt = getSalaryProperty(0);
            // The flag 0 properties are read a third time. This time each becomes a checked
            // column, placed after the fixed employee columns.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // This uses the same [T!F] field form as Condition and Sort, with checked
                    // true, so every property column is shown by default.
                    project += @" <Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] + "]\"" +
                        " fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dt.Rows[i]["FieldName"] + "\""+
                        "  checked=\"true\" ></Variable> ";
                }
            }
            //薪酬标准
            dt = getSalaryItem();
            // getSalaryItem returns the validated salary items ordered by FEmpField. Each becomes
            // a checked column after the properties. A failed or empty query adds no item columns.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Salary item columns use table HR_PL_DefGrade and the raw FEmpField as field,
                    // with no brackets. The label is the text for resource key 009004027096, a
                    // dot, then FItemName. The salary builder writes the same items against
                    // HR_PL_SalaryLayout_DefAmount, and that table is the main difference between
                    // the Projects of the two builders.
                    project += @" <Variable table=""HR_PL_DefGrade"" field=""" + dt.Rows[i]["FEmpField"] + @""" fieldName=""" + HRResource.GetResource("项目", "009004027096") + "." + dt.Rows[i]["FItemName"] + @"""  checked=""true"" ></Variable> ";
                }
            }

            // The two status columns are added last and both start checked, so they always end the
            // column list however many dynamic columns come before them.
            project +=
            @"
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefGradeState"" fieldName=""" + HRResource.GetResource("定级状态", "009004027091") + @"""   checked=""true"" ></Variable>	
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefValueState"" fieldName=""" + HRResource.GetResource("定薪状态", "009004027092") + @"""   checked=""true"" ></Variable>	
			";

            // The whole column list is parsed in one step, so a single item name or property label
            // that breaks the XML stops Project and the whole call.
            pro.InnerXml = project;
            reportElement.AppendChild(pro);
		}
		
	}
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    /// <summary>
    /// 薪酬定薪过滤xml
    /// </summary>
    public partial class SLFilterXml
    {
        #region "定薪查询XML"
        /// <summary>
        /// 定薪信息查询
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetSLSalaryEditXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // These three fragment strings are each built by concatenation and then parsed once
            // into their element.
            string conditionXML = "";
            string sortXml = "";
            string projectXml = "";
            // dt is reused for four query results in turn, in the same sequence as in the grade
            // edit builder.
            DataTable dt = null;
            XmlElement comment = doc.CreateElement("Comment");
            // The hint uses the same resource key as the two grade builders, written here with the
            // namespace-qualified HRResource.
            comment.AppendChild(doc.CreateTextNode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级方案过滤", "009004027090")));
            reportElement.AppendChild(comment);
            // 建立Condition节点 过滤条件
            XmlElement ConditionNode = doc.CreateElement("Condition");
            // This is the fixed Condition part. It lists the same employee fields, option lists
            // and dialogs as the grade edit builder. The visible difference is the permissionName
            // value on GradeTree, so the two pages open the grade dialog with different values.
            conditionXML = @" 
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织级别", "009004027060") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""UnitLevelTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码", "009004027061") + @""" valueType=""string"" displayType="""" valueRef="""">	</Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009004027062") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree""></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009004027063") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年龄", "009004027064") + @""" valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("性别", "009004027065") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_SendDown"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身份证地址", "009004027066") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("出生日期", "009004027067") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("民族", "009004027068") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""NationTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("户口地址", "009004027069") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("健康状况", "009004027070") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_Health"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("婚姻状况", "009004027071") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_MarridStatus"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入司日期", "009004027075") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职日期", "009004027076") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("企业服务年限", "009004025609") + @""" valueType=""int"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("转正日期", "009004027077") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退日期", "009004025634") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务", "009004026905") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务名称", "009004027051") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型", "009004026906") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型名称", "009004026943") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等", "009004027042") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等名称", "009004026944") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称", "009004027078") + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类别", "009004027079") + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称级别", "009004027080") + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称授予时间", "009004027081") + @""" valueType=""datetime"" displayType="""" valueRef="""">      </Variable>    
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("最高学历", "009004025607") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身高", "009004027082") + @""" valueType=""decimal"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("血型", "009004027083") + @""" valueType=""string"" displayType=""dialog"" valueRef=""BloodTypeTree"">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("社会保险账号", "009004027084") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行名称", "009004027085") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行账号", "009004027086") + @""" valueType=""string"" displayType="""" valueRef="""">      </Variable>    
	
			<Select_SendDown value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("男性", "009004026911") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("男性", "009004026911") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("女性", "009004026912") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("女性", "009004026912") + @""">      </Select_SendDown>
			<Select_SendDown value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未说明", "009004026913") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未说明", "009004026913") + @""">      </Select_SendDown>
			<Select_MarridStatus value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未婚", "009004026914") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未婚", "009004026914") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已婚", "009004026915") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已婚", "009004026915") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("离婚", "009004026916") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("离婚", "009004026916") + @""">      </Select_MarridStatus>
			<Select_MarridStatus value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("其它", "009004026917") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("其它", "009004026917") + @""">      </Select_MarridStatus>
			<Select_Health value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("健康或良好", "009004026918") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("健康或良好", "009004026918") + @""">      </Select_Health>
			<Select_Health value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("一般或较弱", "009004026919") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("一般或较弱", "009004026919") + @""">      </Select_Health>
			<Select_Health value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("有病", "009004026920") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("有病", "009004026920") + @""">      </Select_Health>
			<Select_Health value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("有生理缺陷", "009004026921") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("有生理缺陷", "009004026921") + @""">      </Select_Health>
			<Select_Health value=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("残废", "009004026922") + @""" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("残废", "009004026922") + @""">      </Select_Health>
			<NationTree url=""Trees/NationTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("民族树", "009004026923") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </NationTree>
			<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=3&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("公司树", "009004027087") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </CompanyTree>
			<DepartmentTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("部门树", "009004027088") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DepartmentTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </PositionTree>
			<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工类别树", "009004026937") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </WorkTypeTree>
			<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=20876032-8759-4CEB-BABB-32125309B776"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等树", "009004027044") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </GradeTree>
			<JobTree url=""Trees/JobTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobTree>
			<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型树", "009004026927") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </JobCategoryTree>
			<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("学历树", "009004026935") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </DiplomaDegreeTree>
			<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("血型树", "009004026936") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </BloodTypeTree>
			<SpecialityTree url=""Trees/SpecialityTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityTree>
			<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称级别树", "009004026929") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityLevelTree>
			<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类型树", "009004027089") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SpecialityCategoryTree>
			<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织级别树", "009004026931") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </UnitLevelTree>
    		";
            #region 添加薪酬属性信息

            // The property filters come from flag 0, so text-type properties can also be filtered,
            // in FIndex order.
            dt = getSalaryProperty(0);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // This is the same text test as in the grade edit builder. Only FDataType text
                    // equal to "NULL", ignoring case, takes this branch and copies that text into
                    // valueType. A database null reads as an empty string and lands in the string
                    // branch.
                    if (dt.Rows[i]["FDataType"].ToString().ToUpper() == "NULL")
                    {
                        // The verbatim pieces close the bracket and the field attribute together,
                        // so for table T and field F the output is field="[T!F]".
                        conditionXML = conditionXML +
                        @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                        @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  valueType=""" +
                        dt.Rows[i]["FDataType"] + @""" ></Variable> ";
                    }
                    else
                    {
                        // Every other property is offered as a string condition, whatever its SQL
                        // type.
                        conditionXML = conditionXML +
                        @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                        @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  valueType=""string"" ></Variable> ";
                    }
                }
            }

            #endregion
            // The status filters and their 0/1 option list are the same as in the grade edit
            // builder, so a condition saved on these two fields reads the same in both.
            conditionXML = conditionXML + @"
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefGradeState"" fieldName=""" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级状态", "009004027091") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_GradeStatus"">      </Variable>
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefValueState"" fieldName=""" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("定薪状态", "009004027092") + @""" valueType=""int"" displayType=""select"" valueRef=""Select_GradeStatus"">      </Variable>
			<Select_GradeStatus value=""0"" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未审核", "009004027094") +
                        @""">      </Select_GradeStatus>
			<Select_GradeStatus value=""1"" text=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("审核", "009004027093") +
                        @""">      </Select_GradeStatus>			
			";
            // Parsing happens here. The property labels and table names inside the fragment are
            // not escaped, so each must already be valid attribute text.
            ConditionNode.InnerXml = conditionXML;
            reportElement.AppendChild(ConditionNode);

            // 建立Sort节点 排序条件
            XmlElement sortNode = doc.CreateElement("Sort");
            // The fixed Sort entries are the same list as in the grade edit builder, including
            // Status, all ascending without statistics.
            sortXml = @"
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织级别", "009004027060") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码", "009004027061") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009004027062") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009004027063") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年龄", "009004027064") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("性别", "009004027065") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身份证地址", "009004027066") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("出生日期", "009004027067") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("民族", "009004027068") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("户口地址", "009004027069") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("健康状况", "009004027070") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("婚姻状况", "009004027071") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Status"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工状态", "009004027072") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入司日期", "009004027075") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职日期", "009004027076") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("企业服务年限", "009004025609") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("转正日期", "009004027077") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退日期", "009004025634") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务", "009004026905") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务名称", "009004027051") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型", "009004026906") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型名称", "009004026943") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeID"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等", "009004027042") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等名称", "009004026944") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称", "009004027078") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类别", "009004027079") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称级别", "009004027080") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称授予时间", "009004027081") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("最高学历", "009004025607") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身高", "009004027082") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("血型", "009004027083") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("社会保险账号", "009004027084") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行名称", "009004027085") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行账号", "009004027086") + @""" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	
			";
            #region 添加薪酬属性信息
            // Flag 1 leaves out text, ntext and image properties and, through the NOT IN rule,
            // also those whose FDataType is NULL.
            dt = getSalaryProperty(1);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Entries are appended with no whitespace between them. XML parsing does not
                    // need whitespace between elements.
                    sortXml = sortXml +
                       @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                       @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";

                }
            }
            #endregion
            // Sort is parsed and attached before Project is built, keeping the order Comment,
            // Condition, Sort, Project.
            sortNode.InnerXml = sortXml;
            reportElement.AppendChild(sortNode);


            // 建立Project节点 可选条件
            XmlElement projectNode = doc.CreateElement("Project");
            // These fixed Project columns have the same content as in the grade edit builder: Name
            // is checked and the rest are unchecked.
            projectXml = @"
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Name"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009004027063") + @""" checked=""true"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""UnitLevelName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织级别", "009004027060") + @"""  checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""K3UnitCode"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码", "009004027061") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""PositionName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009004027062") + @""" checked=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Ages"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年龄", "009004027064") + @""" checked=""false"" ></Variable>
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SexType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("性别", "009004027065") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""IDAddress"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身份证地址", "009004027066") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Birthday"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("出生日期", "009004027067") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""NationName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("民族", "009004027068") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ResidencePlace"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("户口地址", "009004027069") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Health"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("健康状况", "009004027070") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""MarridStatus"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("婚姻状况", "009004027071") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Status"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工状态", "009004027072") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""EnterDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入司日期", "009004027075") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InPositionDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职日期", "009004027076") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""ServicePeriod"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("企业服务年限", "009004025609") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""InDueDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("转正日期", "009004027077") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DimissionTime"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退日期", "009004025634") + @""" checked=""false"" ></Variable>			
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务名称", "009004027051") + @""" checked=""false"" ></Variable>				
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobCategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型名称", "009004026943") + @""" checked=""false"" ></Variable>				
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""JobGradeName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等名称", "009004026944") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Title"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称", "009004027078") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""CategoryName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称类别", "009004027079") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""LevelName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称级别", "009004027080") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""AwardDate"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称授予时间", "009004027081") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""DiplomaType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("最高学历", "009004025607") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""Height"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("身高", "009004027082") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BloodType"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("血型", "009004027083") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""SocialSecurityNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("社会保险账号", "009004027084") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankName"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行名称", "009004027085") + @""" checked=""false"" ></Variable>	
			<Variable table=""HR_V_SLDefGradeCalc_EmployeeInfo"" field=""BankAccountNum"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("银行账号", "009004027086") + @""" checked=""false"" ></Variable>				
			";
            #region 添加薪酬属性信息

            // Flag 0 is used again, so every visible property becomes a checked column after the
            // fixed ones.
            dt = getSalaryProperty(0);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    projectXml = projectXml +
                       @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                       @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  checked=""true"" ></Variable> ";
                }
            }

            // These are the salary items for this builder. A failed or empty query simply adds no
            // item columns.
            dt = getSalaryItem();
            //出力薪资项目
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Items are read from HR_PL_SalaryLayout_DefAmount through their raw
                    // FEmpField, without brackets. For example, an item with FEmpField "F1" and
                    // FItemName "Base" gives field="F1" and a label made of the text for resource
                    // key 009004027096 followed by ".Base".
                    projectXml = projectXml + @"<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""" + dt.Rows[i]["FEmpField"] +
                      @""" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目", "009004027096") + @"." + dt.Rows[i]["FItemName"] + @"""  checked=""true"" ></Variable> ";

                }
            }
            #endregion
            // The status columns come last, and both start checked.
            projectXml = projectXml +
                     @"
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefGradeState"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级状态", "009004027091") + @"""   checked=""true"" ></Variable>	
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefValueState"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("定薪状态", "009004027092") + @"""   checked=""true"" ></Variable>	
			";

            // The whole column list is parsed in one step and then attached as the last child this
            // builder adds.
            projectNode.InnerXml = projectXml;
            reportElement.AppendChild(projectNode);
        }
        #endregion

    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    /// <summary>
    /// 创建过滤XML文档。
    /// </summary>
    public partial class SLFilterXml
    {
        /// <summary>
        /// 薪点标准明细报表
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetSLPointSTDetailXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // There are three fragments: sVar for Condition, sPoint for Sort and sProject for
            // Project. Only sProject can end up empty.
            string sVar = "";
            string sPoint = "";
            string sProject = "";
            //常用变量
            System.Data.DataTable dt = null;
            //注释
            XmlElement NewElement = doc.CreateElement("Comment");
            // The hint uses its own resource key, 009004027095, not the key shared by the grade
            // and salary builders.
            NewElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("薪点标准明细报表", "009004027095")));
            reportElement.AppendChild(NewElement);

            //条件
            XmlElement ConditionElement = doc.CreateElement("Condition");
            // The ampersands in the SalaryItemF7 url are written as &amp; because the text is
            // parsed by InnerXml. The FSItemID variable's valueRef names the SalaryItemF7 element
            // declared in the same fragment.
            sVar = @"			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""hpss"" field=""FSItemID"" fieldName=""" + HRResource.GetResource("项目", "009004027096") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""SalaryItemF7""></Variable>	
		
			<SalaryItem url=""SLSystem/SLSalaryItemTree.aspx"" title=""" + HRResource.GetResource("薪酬项目树", "009004027097") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SalaryItem>
			<SalaryItemF7 url=""Public/F7Select.aspx?SelectType=salary_item&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7Salary_ItemXML.xml"" title=""" + HRResource.GetResource("薪酬项目树", "009004027097") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></SalaryItemF7>
    		";
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            // Each pay-point item adds one string filter after the fixed FSItemID filter and the
            // two dialog definitions.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // The culture picks the name column the variable filters on: zh-CHT gives
                    // FName_Cht, en gives FName_En, and any other culture gives FName. The table
                    // attribute takes the item's FSPointFieldName. The label is the item's FName,
                    // which getSalaryPointItem fills from the same culture's column. For example,
                    // under culture en a row with FSPointFieldName "P" gives table="P"
                    // field="FName_En".
                    if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName_Cht"" fieldName=""" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                    else if (HRResource.GetCultureInfo().Name.Equals("en"))
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName_En"" fieldName=""" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                    else
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName"" fieldName=""" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                }
            }
            // The fragment is parsed as XML. Pay-point names are escaped, so a quote, "<" or "&" in
            // a name stays text; the field names go in as they are.
            ConditionElement.InnerXml = sVar;
            // Condition is attached before Sort and Project are built, so it comes right after
            // Comment.
            reportElement.AppendChild(ConditionElement);
            // Sort starts with FSItemID, the one entry in this list with both statistic flags on.
            XmlElement OrderElement = doc.CreateElement("Sort");
            sPoint = @"
			<Variable table=""hpss"" field=""FSItemID"" fieldName=""" + HRResource.GetResource("项目", "009004027096") + @"""  sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>	
			";
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            // The item table is queried again here for Sort, and a third time for Project, so each
            // section reflects its own read.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Every item adds an ascending sort on HR_PL_SalaryPointItem, keyed by the item's
                // FSPointFieldName, with statistics off.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //非定制映射薪酬项目表
                    sPoint += @"<Variable table=""HR_PL_SalaryPointItem"" field=""" + dt.Rows[i]["FSPointFieldName"] + @""" fieldName=""" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";
                }
            }
            // FAmount is added last. In this builder it appears only in Sort, not in Condition or
            // Project.
            sPoint += @"<Variable table=""hpss"" field=""FAmount"" fieldName=""" + HRResource.GetResource("金额", "009004027099") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	";
            // With no item rows, Sort still holds the FSItemID and FAmount entries.
            OrderElement.InnerXml = sPoint;
            reportElement.AppendChild(OrderElement);

            // Project has no fixed columns and lists only the items.
            XmlElement NewProjectElement = doc.CreateElement("Project");
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Each item becomes a checked column on HR_PL_SalaryPointItem, named by
                // FSPointFieldName and labelled with the escaped item name.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //非定制映射薪酬项目表
                    sProject += @"<Variable table=""HR_PL_SalaryPointItem"" field=""" + dt.Rows[i]["FSPointFieldName"] + @""" fieldName=""" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + @"""  checked=""true"" ></Variable> ";
                }
            }
            // With no item rows, sProject stays empty and Project is attached with no children.
            NewProjectElement.InnerXml = sProject;
            reportElement.AppendChild(NewProjectElement);
        }
        /// <summary>
        /// 薪酬变更历史记录报表
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetSLHistoryXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            // The culture name is read once and passed to every fragment helper, so all fixed
            // fragments in this report share one language.
            string culture = HRResource.GetCultureInfo().Name;
            string sItem = string.Empty;
            // sItem is a fixed prefix for salary item labels, chosen by the lower-cased culture:
            // "en" gives "Item", "zh-cht" the traditional-Chinese word and anything else the
            // simplified-Chinese word. It does not go through the resource lookup that the other
            // builders use for the same prefix.
            switch (culture.ToLower())
            {
                case "en":
                    {
                        sItem = "Item";
                        break;
                    }
                case "zh-cht":
                    {
                        sItem = "項目";
                        break;
                    }
                default:
                    {
                        sItem = "项目";
                        break;
                    }
            }
            //常用变量
            System.Data.DataTable dt = null;
            // dtProperty holds the flag 0 rows for Project and Condition and is later replaced by
            // the flag 1 rows for Sort.
            System.Data.DataTable dtProperty = null;
            //注释
            XmlElement NewElement = doc.CreateElement("Comment");
            // The hint uses its own resource key, 009004027100.
            NewElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("薪酬变更历史记录报表", "009004027100")));
            reportElement.AppendChild(NewElement);

            //项目--在X1列作为项目名称的左节点显示
            XmlElement NewProjectElement = doc.CreateElement("Project");
            // Project starts with the leading fixed columns: employee code and name, unit full
            // name, valid date, change type and change reason.
            System.Text.StringBuilder sProject = new StringBuilder(GetProjectString(culture, true));
            //动态薪资项目表		
            dt = this.getSalaryItem();
            // dt keeps the salary items for the whole method. Condition and Sort reuse these same
            // rows rather than querying again.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    // The item label column is picked by the lower-cased, trimmed culture name:
                    // "zh-cht" reads FItemName_CHT, "en" reads FItemName_EN and anything else
                    // reads FItemName. getSalaryItem selects these columns in upper case, and
                    // DataRow still finds them because a column name with no exact-case match is
                    // looked up ignoring case.
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    // Item columns start unchecked here, unlike in the edit builders, and the
                    // field is bracketed: FEmpField "F1" gives field="[F1]" on
                    // HR_PL_SalaryLayout_DefAmount. The label is sItem, a dot, then the localized
                    // item name, inserted without escaping.
                    sProject.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  checked=\"false\" ></Variable> ");
                    sProject.Append("\n");
                }
            }
            // This parses the leading columns plus the items and replaces any existing children of
            // Project, of which there are none yet.
            NewProjectElement.InnerXml = sProject.ToString();

            //非定制映射属性
            dtProperty = this.getSalaryProperty(0);
            // Property columns are built as DOM nodes by MakeProjectVariable, so the document
            // escapes their attribute values instead of hand-written string joins.
            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                for (int i = 0; i < dtProperty.Rows.Count; i++)
                {
                    // Each property node is appended after the parsed item columns, keeping FIndex
                    // order.
                    NewProjectElement.AppendChild(MakeProjectVariable(doc, dtProperty.Rows[i], culture));
                }
            }
            // Reading InnerXml serialises the current children, including the nodes built through
            // the DOM, and the assignment parses them again together with the trailing fixed
            // columns. The final order is the leading columns, the items, the properties, then
            // approver, status, remark and schema name.
            NewProjectElement.InnerXml = NewProjectElement.InnerXml + GetProjectString(culture, false);

            // Project is attached before Condition and Sort, so this report's element order is
            // Comment, Project, Condition, Sort, unlike the other builders.
            reportElement.AppendChild(NewProjectElement);
            XmlElement ConditionElement = doc.CreateElement("Condition");
            //条件
            System.Text.StringBuilder sVar = new StringBuilder("");

            // Condition opens with the option lists and dialog definitions that the variables'
            // valueRef attributes name, such as ChangeTypeTree, ChangeReasonTree and
            // Select_SLStatus.
            sVar.Append(GetConditionString(culture));

            // Next come the leading variables: a blank placeholder, employee code, name, unit
            // name, valid date, change type and change reason.
            sVar.Append(GetVariableString(culture, true));
            //动态薪资项目表
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    // The cases compare exact strings: "2" or "200" give string, "7" or "135" give
                    // datetime, "11" gives bit, "3" gives int, "5" or "6" give numeric, and any
                    // other text gives string. An item with FDataType "135" therefore becomes a
                    // datetime filter, while "07" or an empty value becomes a string filter.
                    string type = string.Empty;
                    switch (dt.Rows[i]["FDataType"].ToString())//t_PAItem的数据类型字段,文本(2)\long文本(200)\日期(7)\shor日期格式(135)\布尔值(11)
                    {
                        case "2":
                        case "200":
                            type = "string";
                            break;
                        case "7":
                        case "135":
                            type = "datetime";
                            break;
                        case "11":
                            type = "bit";
                            break;
                        case "3":
                            type = "int";	//整数
                            break;
                        case "5":	//小数
                        case "6":	//货币
                            type = "numeric";
                            break;
                        default:
                            type = "string";
                            break;
                    }
                    // Bit items become a select over Select_IsDefaultSingletonValue, whose two
                    // options, 0 and 1, appear in every language version of GetConditionString.
                    // All other types get plain inputs with empty displayType and valueRef.
                    if (type == "bit")
                    {
                        sVar.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  valueType=\"" + type + "\"  displayType=\"Select\" valueRef=\"Select_IsDefaultSingletonValue\" ></Variable> ");
                        sVar.Append("\n");
                    }
                    else
                    {
                        sVar.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  valueType=\"" + type + "\"  displayType=\"\" valueRef=\"\" ></Variable> ");
                        sVar.Append("\n");
                    }
                }
            }
            //非定制映射属性

            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                // The DataTable filter expression splits the properties by whether FDataType is a
                // database null. These null-type rows are written as text, and since a null turns
                // into an empty string, their valueType attribute is empty.
                DataRow[] drs = dtProperty.Select("FDataType is NULL");
                foreach (DataRow dr in drs)
                {
                    sVar.Append("<Variable table=\"hr_pl_salarylayout_defprop\" field=\"[" + dr["FSqlTableName"].ToString() + "!" + dr["FSqlFieldName"].ToString() + "]\" fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dr["FieldName"].ToString() + "\"  valueType=\"" + dr["FDataType"].ToString() + "\"  displayType=\"\" valueRef=\"\" ></Variable> ");
                    sVar.Append("\n");
                }

                // The text built so far is parsed here, before the other properties are appended
                // as nodes. Setting InnerXml after those appends would replace them and lose them.
                ConditionElement.InnerXml = sVar.ToString();
                // Properties with a known FDataType go through MakeConditionVariable, which maps
                // SQL type names to value types and may add option elements for select filters.
                drs = dtProperty.Select("FDataType is not NULL");
                foreach (DataRow dr in drs)
                {
                    // Each call first appends any option elements the variable needs and then the
                    // Variable itself, both straight into Condition.
                    MakeConditionVariable(doc, dr, ConditionElement, culture);
                }
            }
            else
                ConditionElement.InnerXml = sVar.ToString();

            // The round trip through InnerXml keeps the nodes added above and appends the record
            // status variable at the end, on both branches.
            ConditionElement.InnerXml = ConditionElement.InnerXml + GetVariableString(culture, false);
            // Condition comes second in this report's order, after Project.
            reportElement.AppendChild(ConditionElement);

            // The Sort element is built from text, like the first part of Condition.
            XmlElement OrderElement = doc.CreateElement("Sort");
            //排序
            System.Text.StringBuilder sOrderBy = new StringBuilder(GetSortString(culture, true));
            //动态薪资项目表		
            if (dt != null && dt.Rows.Count > 0)
            {
                // Sort reuses the item rows loaded for Project, so the item sorts are in FEmpField
                // order.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    // Item sorts use the same bracketed field and label as the item columns,
                    // ascending and without statistics.
                    sOrderBy.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable> ");
                    sOrderBy.Append("\n");
                }
            }
            //非定制映射属性
            dtProperty = this.getSalaryProperty(1);
            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                for (int i = 0; i < dtProperty.Rows.Count; i++)
                {
                    // Property sorts use hr_pl_salarylayout_defprop with a [T!F] field and the
                    // resource-key prefix, whereas the item sorts use the fixed sItem prefix.
                    sOrderBy.Append("<Variable table=\"hr_pl_salarylayout_defprop\" field=\"[" + dtProperty.Rows[i]["FSqlTableName"].ToString() + "!" + dtProperty.Rows[i]["FSqlFieldName"].ToString() + "]\" fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dtProperty.Rows[i]["FieldName"].ToString() + "\"  sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable> ");
                    sOrderBy.Append("\n");
                }
            }
            // The trailing sorts on record status and schema name close the list, after all
            // dynamic entries.
            sOrderBy.Append(GetSortString(culture, false));
            // The whole sort list is parsed in one step.
            OrderElement.InnerXml = sOrderBy.ToString();

            // Sort is the last child this builder adds. GetXmlDoc then adds HighLevel,
            // StatisticMode and From.
            reportElement.AppendChild(OrderElement);
        }

        /// <summary>
        /// 从表HR_PL_EntityProp取非定制映射实体属性
        /// </summary>
        private System.Data.DataTable getSalaryProperty(int iFlg)
        {
            // Starts as an empty table. If the query throws, the catch below returns this table,
            // or whatever the call had already put into the variable, so callers check for null
            // and for no rows.
            System.Data.DataTable dtProperty = new System.Data.DataTable();
            string strSql = "";
            string sField = "";

            // Any exception in this block is caught and dropped. Callers see only the table that
            // is returned.
            try
            {
                //非定制映射
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    // Picks the label column by exact culture name: "zh-CHT" gives FFieldName_CHT,
                    // "en" gives FFieldName_EN and any other name gives FFieldName. The column is
                    // aliased as FieldName, so callers read one name in every culture.
                    sField = "hvpepp.FFieldName_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    sField = "hvpepp.FFieldName_EN";
                }
                else
                {
                    sField = "hvpepp.FFieldName";
                }
                // ID, FSqlTableName, FieldName, FSqlFieldName and FDataType feed the variables
                // built from text. The reference columns, FBusinessTypeID and FInputType are read
                // by MakeConditionVariable, MakeProjectVariable and MakeSelectNode.
                strSql = " select hvpepp.FID AS ID,hvpepp.FSqlTableName," + sField + " as FieldName,hvpepp.FSqlFieldName,hvpepp.FDataType,hvpepp.FRefSqlTableName,hvpepp.FRefSqlFieldName, ";
                strSql += " hvpepp.FRefShowSqlFieldName,hvpepp.FrefTableType,hvpepp.FLinkSqlFieldName,hvpepp.FBusinessTypeID,hvpepp.FInputType from HR_PL_EntityProp hpep ";
                // The inner join returns only properties present in both HR_PL_EntityProp and the
                // view, matched on FID.
                strSql += " inner join  HR_V_PL_EntityPropPool hvpepp on hpep.FID = hvpepp.FID ";
                // Properties whose FisVisibled is not 1 never reach any filter, sort or column.
                strSql += " where hpep.FisVisibled = 1 ";
                if (iFlg == 1)
                {
                    // Flag 1 is used for Sort. Besides the three listed types, it also excludes
                    // rows whose FDataType is NULL, because NOT IN against NULL is never true. Any
                    // flag other than 1 returns all visible rows.
                    strSql += " and FDataType not in ('ntext','text','image') ";
                }
                // FIndex order is the order in which properties appear in every section that uses
                // this query.
                strSql += " order by hvpepp.FIndex ";
                // The SQL has no placeholders. The only spliced-in text is the culture's label
                // column name, which is one of three fixed strings.
                DbUtils.RunSelectCommand(strSql, out dtProperty, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dtProperty;
        }
        /// <summary>
        /// 取从动态映射表HR_PL_SalaryLayout_DefAmount中映射的薪资项目表中映射项目
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable getSalaryItem()
        {
            // Starts as an empty table, which is returned as it stands if the query fails, so
            // callers then add no item entries.
            System.Data.DataTable dt = new System.Data.DataTable();
            string strSql = "";
            try
            {
                // Only items whose HR_PL_SLItem row has FisValidation = 1 are returned, ordered by
                // FEmpField, and that is the order of item entries in every section. FDataType
                // comes from t_PAItem and is the numeric code the history builder maps to value
                // types.
                strSql = @" 
					SELECT I.FID,P.FITEMNAME,P.FITEMNAME_CHT,P.FITEMNAME_EN,P.FEmpField,P.FDataType,P.FFieldType,P.FFieldSize,P.Fweisu
								FROM HR_PL_SLItem I 
								Inner JOIN t_PAItem P ON (P.FITEMID = I.FITEMID AND I.FisValidation = 1)
								Order by P.FEmpField
					";

                // The SQL is fixed and passes no parameters. A failure is caught below, and the
                // table is returned as it stands.
                DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 非定制映射薪酬项目表,获取与薪酬标准没有关联,且薪酬类型=0
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable getSalaryPointItem()
        {
            // Uses the same catch-and-return-the-table pattern as the other two queries.
            System.Data.DataTable dt = new System.Data.DataTable();
            string strSql = "";
            string sItem = "";
            try
            {
                // The culture picks the name column by exact match: "zh-CHT" gives FName_Cht, "en"
                // gives FName_En and any other name gives FName.
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    sItem = "FName_Cht";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    sItem = "FName_En";
                }
                else
                {
                    sItem = "FName";
                }
                // Whatever column is chosen, it is aliased as FName, so callers always read the
                // FName column of each row. Rows come in FCode order.
                strSql = " select FSPointFieldName," + sItem + " as FName from HR_PL_SalaryPointItem order by FCode	";
                DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dt;
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        /// <summary>
        /// Returns the fixed Condition fragment of option lists and dialog definitions for the
        /// history report. The culture is compared in lower case: "en" and "zh-cht" have their own
        /// text, and any other value gets the simplified-Chinese fragment after the switch. It
        /// contains no Variable entries; those come from GetVariableString and the history builder.
        /// </summary>
        private string GetConditionString(string language)
        {
            // The three fragments define the same set of element names, so a valueRef such as
            // ChangeTypeTree or Select_IsDefaultSingletonValue resolves whichever language is
            // chosen.
            switch (language.ToLower())
            {
                // The English fragment uses the same dialog pages and query strings as the other
                // two; only titles and option texts change.
                case "en":
                    #region
                    // This is a verbatim string, so each doubled quote becomes one quote in the
                    // XML. Inside the url attributes, "&amp;" is needed because a bare ampersand
                    // is not well-formed XML in an attribute; after parsing, it reads as a plain
                    // "&" in the query string. Each dialog's size and options are carried in its
                    // feature attribute, for example "dialogWidth:700px;dialogHeight:500px". The
                    // three pub-code pickers all open the same selector page and differ only in
                    // their InParam value, so that value must stay identical across the three
                    // languages. Select_ScoreGrade codes run from "000" to "003" as zero-padded
                    // strings, and Select_SLStatus uses 4, 5 and 6. Gender and marital status both
                    // use 9 as the catch-all code.
                    return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Not Passed"" text=""Not Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Completed"" text=""Completed"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Not Passed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
				
							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""Course Nature"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""Training Type"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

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
							<Select_SLStatus value=""4"" text=""Disable""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""Enable""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""Prohibit""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Salary Change Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Salary Change Reason"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>

							";
                #endregion
                // Select_NoteStatus, Select_ActivityStatus, Select_IsPass and Select_IsAttended
                // use the translated words themselves as values, so a value chosen under one
                // language does not equal the option value of another. Lists with codes, such as
                // Select_Health or Select_SLStatus, keep the same values in every language.
                case "zh-cht":
                    #region
                    // The literal follows the same escaping rules as the English fragment: doubled
                    // quotes for attribute delimiters and "&amp;" between query parameters.
                    // Leading whitespace and line breaks become part of the returned text. They
                    // are harmless between elements, but anything inserted here must stay outside
                    // attribute values, or it would change the value itself.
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""課程性質"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培訓類別"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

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
                            <Select_SLStatus value=""4"" text=""未啟用""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""啟用""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""禁用""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""變更類型"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""變更原因"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>

							";
                #endregion
            }
            // This is the default fragment for any culture other than "en" and "zh-cht" in lower
            // case, including simplified Chinese. Its coded lists use the same values as the other
            // two fragments.
            return
               @"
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""课程性质"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培训类别"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>
							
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
							<Select_SLStatus value=""4"" text=""未启用""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""启用""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""禁用""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""变更类型"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""变更原因"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>
							";
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    #region 薪酬方案过滤XML
    public partial class SLFilterXml
    {

        #region 变量过滤
        /// <summary>
        /// Returns a fragment of filter &lt;Variable&gt; entries. When isLeadingPart is true, only the
        /// identity and change fields are returned; when false, only the record-status entry. The
        /// two sets are never joined here, because each branch returns at once.
        /// </summary>
        private string GetVariableString(string language, bool isLeadingPart)
        {
            string lowerLanguage;
            // The history builder calls this twice: with true near the start of Condition and with
            // false at its end, after the items and properties.
            if (isLeadingPart)
            {
                switch ((lowerLanguage = language.ToLower()))
                {
                    // These are the leading English variables. The first Variable is blank in
                    // every attribute, as in the other Condition lists. FRecordType and FReason
                    // are Guid dialogs whose valueRef names ChangeTypeTree and ChangeReasonTree
                    // from GetConditionString.
                    case "en":
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""Unit Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							";
                        break;
                    // Traditional-Chinese labels. The tables, fields and references match the
                    // English set.
                    case "zh-cht":
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""組織單元名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變更類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							
							";
                        break;
                    // Any other language, compared in lower case, gets the simplified-Chinese
                    // labels with the same fields.
                    default:
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""组织单元名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							";
                        break;
                }
            }
            // Reached only when isLeadingPart is false. It gives the status filter, a Select whose options
            // come from "Select_SLStatus".
            switch ((lowerLanguage = language.ToLower()))
            {
                // The record status filter is a select whose valueRef, Select_SLStatus, lists
                // values 4, 5 and 6 in every language of GetConditionString.
                case "zh-cht":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>
								";
                    break;
                case "en":
                    return @"<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>";
                    break;
                default:
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>
								";
                    break;
            }
        }
        #endregion

        #region 项目
        /// <summary>
        /// Returns a fragment of display-column &lt;Variable&gt; entries, all checked by default.
        /// isLeadingPart picks between the employee and change columns and the status, remark and
        /// schema-name columns. Each branch returns alone.
        /// </summary>
        private string GetProjectString(string language, bool isLeadingPart)
        {
            string lowerLanguage;
            // The history builder puts the leading part first in Project and the trailing part
            // after the item and property columns.
            if (isLeadingPart)
            {
                switch ((lowerLanguage = language.ToLower()))
                {
                    // Change type and reason are shown through hr_base_publiccode: the stored
                    // value matches FID, the shown text comes from FName_EN, and each column is
                    // 50px wide.
                    case "en":
                        return @"			
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""Unit Full Name"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_EN"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_EN"" columnWidth=""50px"" checked=""true""></Variable>
							";
                        break;
                    // Same columns, with FName_CHT as the shown text.
                    case "zh-cht":
                        return @"		
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""組織單元全名稱"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變更類型"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_CHT"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_CHT"" columnWidth=""50px"" checked=""true""></Variable>							
							";
                        break;
                    // The default language shows FName from the public code table.
                    default:
                        return @"			
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""组织单元全名称"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName"" columnWidth=""50px"" checked=""true""></Variable>							
							";
                        break;
                }
            }
            // Reached only when isLeadingPart is false.
            switch ((lowerLanguage = language.ToLower()))
            {
                // The status column looks up hr_base_publiccode by FEnum within a fixed business
                // type ID, shows FName and is locked. The approver, remark and schema-name columns
                // read their values directly.
                case "en":
                    return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""Check User"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""Remark"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""Salary Schema Name"" checked=""true""></Variable>
							";
                    break;
                case "zh-cht":
                    return @"	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""批准人"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""備註"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名稱"" checked=""true""></Variable>
							";
                    break;
                default:
                    return @"	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""批准人"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>		
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""备注"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名称"" checked=""true""></Variable>
							";
                    break;
            }
        }
        #endregion

        #region 排序
        /// <summary>
        /// Returns fixed Sort entries for the history report. The lower-cased language selects
        /// English, traditional-Chinese or, for anything else, simplified-Chinese labels. With
        /// isLeadingPart true it gives the entries placed before the item and property sorts; with
        /// false, those placed after. Each branch returns at once.
        /// </summary>
        private string GetSortString(string language, bool isLeadingPart)
        {
            string lowerLanguage;
            // Leading entries are chosen first, and the method returns from inside this block.
            if (isLeadingPart)
            {
                switch ((lowerLanguage = language.ToLower()))
                {
                    // Valid date, employee code and OrderCode have both statistic flags on; the
                    // others have them off. The OrderCode entry is labelled as the unit name, so
                    // sorting on unit follows OrderCode rather than the unit's name text.
                    case "en":
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""Unit Name"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                    // Same fields and flags as the English set, with traditional-Chinese labels.
                    case "zh-cht":
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""組織單元名稱"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                    // Default labels for any other language. The fields and flags are unchanged.
                    default:
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""组织单元名称"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                }
            }
            // Reached only when isLeadingPart is false. It gives the status and schema-name sorts, with no
            // statistics.
            switch ((lowerLanguage = language.ToLower()))
            {
                // Status and schema name close the sort list, both without statistics.
                case "zh-cht":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
                case "en":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""Salary Schema Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
                default:
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
            }
        }
        #endregion
        #region 生成自定义字段的下拉数据集
        /// <summary>
        /// 生成自定义字段的下拉数据集
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Options come from TableFactory.GetOptions, keyed by the property's ID. Its
            // FieldValue and Text_ columns become each option's value and text.
            TableFactory tableFactory = new TableFactory();
            // The element name is FSqlTableName and FSqlFieldName joined with no separator, so "T"
            // and "F" give "TF". MakeConditionVariable writes the same joined string as valueRef,
            // which is how the variable is matched to these options. The name must be a valid XML
            // name, or CreateElement throws.
            string tableFieldName = dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString();
            // The row's ID is read as "id". DataRow falls back to a case-insensitive column match,
            // so the ID alias from getSalaryProperty is found. A value that is not a GUID string
            // makes the Guid constructor throw FormatException.
            DataTable dt = tableFactory.GetOptions(new Guid(dr["id"].ToString()));
            // One option element is created per returned row, in the order returned.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement selectElem = doc.CreateElement(tableFieldName);
                selectElem.SetAttribute("value", dt.Rows[i]["FieldValue"].ToString());
                selectElem.SetAttribute("text", dt.Rows[i]["Text_"].ToString());
                // Options are appended straight into the parent, ahead of the Variable that
                // MakeConditionVariable appends afterwards.
                parentElem.AppendChild(selectElem);
            }
        }
        #endregion
        #region 是否参与编号
        /// <summary>
        /// 是否参与编号
        /// </summary>
        /// <param name="tableSysName">资料维度系统名称</param>
        /// <returns></returns>
        private bool IsExistFieldInCode(string tableSysName)
        {
            DataTable dt;
            // Counts tables that belong to any of three fixed categories and whose sys_table_name
            // equals the argument. The "?" is a positional placeholder filled by the single
            // parameter.
            string sqlScript = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
            // The table name is passed as an NVarChar parameter of size 50 rather than spliced
            // into the SQL text.
            DbUtils.RunSelectCommand(sqlScript, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50) });
            // Returns true when at least one matching table is found. MakeConditionVariable then
            // treats the referenced field as a select list.
            return dt.Rows.Count > 0;
        }
        #endregion
        #region 是否固定F7类型
        /// <summary>
        /// 是否固定F7类型
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsFixedF7Type(string tableName, out string type)
        {
            // Starts as false with an empty type, so the out value is set on every path.
            bool isFixedF7Type = false;
            type = string.Empty;
            // Matches the lower-cased table name. org_job, org_unit, org_position, org_jobgrade
            // and org_jobcategory map to JobTree, UnitTree, PositionTree, GradeTree and
            // JobCategoryTree, each of which is defined in GetConditionString. For example,
            // "ORG_Unit" returns true with type UnitTree; any other name returns false with an
            // empty type.
            switch (tableName.ToLower())
            {
                case "org_job":
                    type = "JobTree";
                    isFixedF7Type = true;
                    break;
                case "org_unit":
                    type = "UnitTree";
                    isFixedF7Type = true;
                    break;
                case "org_position":
                    type = "PositionTree";
                    isFixedF7Type = true;
                    break;
                case "org_jobgrade":
                    type = "GradeTree";
                    isFixedF7Type = true;
                    break;
                case "org_jobcategory": //职务序列
                    type = "JobCategoryTree";
                    isFixedF7Type = true;
                    break;
                default:
                    break;
            }
            // The caller needs both outputs: the bool decides whether a dialog is used, and type
            // names it.
            return isFixedF7Type;
        }
        #endregion
        #region 生成字段下拉数据集
        /// <summary>
        /// 生成字段下拉数据集
        /// </summary>
        /// <param name="doc">数据集</param>
        /// <param name="dataRow">下拉数据集定义行</param>
        /// <param name="parentElem">parent node element</param>
        private void MakeSelectNode(XmlDocument doc, DataRow dataRow, XmlElement parentElem)
        {
            // This is the same joined name as in MakeInputOptionSelectNode. It is used as the
            // option element name, and MakeConditionVariable uses it as the valueRef.
            string tableFieldName = dataRow["FSqlTableName"].ToString() + dataRow["FSqlFieldName"].ToString();
            string refTable = dataRow["FRefSqlTableName"].ToString();
            // A non-empty business type ID is appended to the reference table after "!", so
            // "hr_base_publiccode" with ID "X" is passed as "hr_base_publiccode!X". A DBNull value
            // turns into an empty string and adds nothing.
            if (dataRow["FBusinessTypeID"] != null && dataRow["FBusinessTypeID"].ToString() != string.Empty)
            {
                refTable += "!" + dataRow["FBusinessTypeID"].ToString();
            }
            // The lookup receives the reference table, its display column and its key column. The
            // result is read through its ID and Name columns.
            DataTable dt = TableDB.GetRefFieldDataTable(refTable, dataRow["FRefShowSqlFieldName"].ToString(), dataRow["FRefSqlFieldName"].ToString());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row becomes an option whose value comes from ID and whose text comes from
                // Name.
                XmlElement selectElem = doc.CreateElement(tableFieldName);
                selectElem.SetAttribute("value", dt.Rows[i]["ID"].ToString());
                selectElem.SetAttribute("text", dt.Rows[i]["Name"].ToString());
                parentElem.AppendChild(selectElem);
            }
        }
        #endregion
    }
    #endregion
}

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        #region "private Methods"

        /// <summary>
        /// Builds one Condition Variable as a DOM node for a property row whose FDataType is not
        /// null. It sets table and a [T!F] field, then a label, then a valueType from the SQL type
        /// name, then displayType and valueRef from a fixed ID table or, for other IDs, from the
        /// row's reference and input columns. Any option elements it needs are appended to
        /// parentElem before the Variable.
        /// </summary>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            XmlElement elmVariable = doc.CreateElement("Variable");
            elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
            // The table is fixed to hr_pl_salarylayout_defprop. FSqlTableName "T" and
            // FSqlFieldName "F" give field "[T!F]", the same form as the variables built from
            // text.
            elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");

            string fieldName = dr["FieldName"].ToString();
            // One property ID takes its label from resource key 009004027101 instead of its
            // FieldName. The switch below also gives that ID the UnitTree dialog.
            if (dr["ID"].ToString().ToUpper() == "9AB0E5C7-3DD6-4BBB-BE47-619049BD14DC")
            {
                fieldName = HRResource.GetResource("组织单元名称", "009004027101");
            }
            // SetAttribute values are escaped when the document is written, so labels with quotes
            // or ampersands survive the later InnerXml round trip in the history builder.
            elmVariable.SetAttribute("fieldName", HRResource.GetResource("属性", "009004027098") + "." + fieldName);

            if (dr == null)
            {
                elmVariable.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // FDataType is the name of an SqlDbType member, matched case-insensitively.
                // Any other text is read as Variant and takes the default type.
                SqlDbType dt;
                if (!Enum.TryParse(dr["FDataType"].ToString(), true, out dt)) dt = SqlDbType.Variant;
                // For example, FDataType "nvarchar" parses to NVarChar and gives string,
                // "smalldatetime" gives datetime, "money" gives numeric and "uniqueidentifier"
                // gives Guid. "bit" parses to Bit, which has no case here, so it becomes string;
                // it gets a select only through the dropdown branch further down.
                switch (dt)
                {
                    case SqlDbType.SmallDateTime:
                    case SqlDbType.DateTime:
                        elmVariable.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        elmVariable.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.NVarChar:
                    case SqlDbType.NChar:
                    case SqlDbType.VarChar:
                    case SqlDbType.Char:
                        if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
                        {
                            // Two fixed property IDs are character columns but get valueType Guid
                            // instead of string.
                            elmVariable.SetAttribute("valueType", "Guid");

                        }
                        else
                        {
                            elmVariable.SetAttribute("valueType", "string");
                        }
                        break;
                    case SqlDbType.SmallInt:
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.TinyInt:
                        elmVariable.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        elmVariable.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Image:
                    case SqlDbType.Text:
                    case SqlDbType.NText:
                        // Large types are marked as text. The flag-1 query also keeps these types
                        // out of Sort.
                        elmVariable.SetAttribute("valueType", "text");
                        break;
                    default:
                        // Any other type, including Variant from an unparsable name and Bit,
                        // becomes string.
                        elmVariable.SetAttribute("valueType", "string");
                        break;
                }

            }

            //组织单元，职务。
            switch (dr["ID"].ToString().ToUpper())
            {
                // Fixed property IDs get a preset dialog or select, with valueRef names such as
                // UnitLevelTree, UnitTree and Select_Health that appear in GetConditionString.
                // This switch decides first, so a listed ID ignores its row's reference columns
                // entirely.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B":
                    //组织单元。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitTree");
                    break;
                case "6B6F276F-27AC-45B5-9EF3-2F2382CA449C":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AB0E5C7-3DD6-4BBB-BE47-619049BD14DC":
                    //组织单元名称
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitTree");
                    break;
                case "7C48C65C-6AE5-4A58-8F7C-A1971FE8B7AB":
                    //职等类别。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "GradeTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    //民族。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "ContractCategoryTree");
                    break;
                case "03490E78-5FF8-4C80-8A46-727AEE6979CD":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                //职位级别属性比较特殊。先加载职务类型，在加载职位级别。
                case "4AC748D1-D2DB-4F02-A5C1-02536A964F23":
                    // This ID shares the PositionTypeTree dialog with the ID just above.
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                default:
                    { //字段描述与基础数据关联不上。
                        // sTreeName receives the tree name from IsFixedF7Type when the reference
                        // branch below asks for it.
                        string sTreeName = String.Empty;
                        // Properties without a reference field are decided by their own column
                        // name and input type.
                        if (dr["FRefSqlFieldName"] == System.DBNull.Value)
                        {
                            // A column named IsDefaultSingletonValue, compared trimmed and in
                            // lower case, becomes a yes/no select over
                            // Select_IsDefaultSingletonValue.
                            if (dr["FSqlFieldName"] != null && dr["FSqlFieldName"] != System.DBNull.Value && dr["FSqlFieldName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                            {
                                elmVariable.SetAttribute("displayType", "select");
                                elmVariable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            }
                            else
                            {
                                // Dropdown inputs become selects. Any other input type gets a
                                // plain text box with empty displayType and valueRef.
                                if (dr["FInputType"].ToString().ToLower().Trim() == "dropdownlist")
                                {
                                    // A bit dropdown reuses the shared 0/1 option list instead of
                                    // loading options of its own.
                                    if (dr["FDataType"].ToString().ToLower().Trim() == "bit")
                                    {
                                        elmVariable.SetAttribute("displayType", "select");
                                        elmVariable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                    }
                                    else
                                    {
                                        // Other dropdowns get their own option list. The valueRef
                                        // is the joined table and field name, and
                                        // MakeInputOptionSelectNode appends option elements with
                                        // that name to parentElem before the Variable.
                                        elmVariable.SetAttribute("displayType", "select");
                                        elmVariable.SetAttribute("valueRef", dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString());
                                        //枚举（单下拉）属性过滤。
                                        MakeInputOptionSelectNode(doc, dr, parentElem);
                                    }
                                }
                                else
                                {
                                    elmVariable.SetAttribute("displayType", String.Empty);
                                    elmVariable.SetAttribute("valueRef", String.Empty);
                                }
                            }
                        }
                        else
                        {
                            //Check all the field in the string.
                            if (IsExistFieldInCode(dr["FRefSqlTableName"].ToString()))
                            {
                                // When the referenced table belongs to one of the categories
                                // checked by IsExistFieldInCode, its reference data becomes an
                                // option list named by the joined table and field and loaded by
                                // MakeSelectNode.
                                elmVariable.SetAttribute("displayType", "select");
                                elmVariable.SetAttribute("valueRef", dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString());
                                MakeSelectNode(doc, dr, parentElem);
                            }
                            else
                            {
                                //还不是代码， 检查是否定义了固定树类型, 得使用资源文件定义。

                                if (IsFixedF7Type(dr["FRefSqlTableName"].ToString(), out sTreeName) && dr["FRefSqlFieldName"].ToString().ToLower() == "id")
                                {
                                    // Fixed org tables referenced through their id column open the
                                    // matching tree dialog; for example, org_unit with field "ID"
                                    // opens UnitTree. A fixed table referenced through another
                                    // field falls through to the plain input below.
                                    elmVariable.SetAttribute("displayType", "dialog");
                                    elmVariable.SetAttribute("valueRef", sTreeName);
                                }
                                else
                                {
                                    // Any other reference gets a plain text box with no option
                                    // list.
                                    elmVariable.SetAttribute("displayType", String.Empty);
                                    elmVariable.SetAttribute("valueRef", String.Empty);
                                }
                            }
                        }
                        break;
                    }
            }
            // The Variable is appended last, after any option elements added above, so the options
            // for a select always come before it in the parent.
            parentElem.AppendChild(elmVariable);
        }

        /// <summary>
        /// Builds one Project column node for a property row and returns it for the caller to
        /// append. It sets table, a [T!F] field and reference attributes that say how the stored
        /// value is shown, then a label and a checked flag.
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement elmVariable = doc.CreateElement("Variable");

            //处理如果字段没有F7类型，而是基础数据的情况
            if (dr["FSqlFieldName"] != null && dr["FSqlFieldName"] != System.DBNull.Value && dr["FSqlFieldName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                // An IsDefaultSingletonValue column is shown through HR_Base_PublicCode, matched
                // on FEnum within a fixed business type ID, with refTableType 0, whatever the
                // row's own reference columns hold.
                elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
                elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");
                elmVariable.SetAttribute("refTable", "HR_Base_PublicCode");
                elmVariable.SetAttribute("refField", "FEnum");
                elmVariable.SetAttribute("refTableType", "0");
                // Exact culture names choose the shown column; zh-CHS and every unlisted name both
                // use FName.
                switch (HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        elmVariable.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        elmVariable.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        elmVariable.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        elmVariable.SetAttribute("showField", "FName");
                        break;
                }

                elmVariable.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
            }
            else
            {
                // Other properties take their reference table, key and business type from the row.
                // A DBNull column becomes an empty attribute.
                elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
                elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");
                elmVariable.SetAttribute("refTable", dr["FRefSqlTableName"].ToString());
                elmVariable.SetAttribute("refField", dr["FRefSqlFieldName"].ToString());
                // refTableType is "2" only when FrefTableType reads exactly "multipale". Any other
                // value, including an empty one, gives "1".
                elmVariable.SetAttribute("refTableType", dr["FrefTableType"].ToString() == "multipale" ? "2" : "1");
                // When the reference is hr_base_publiccode shown through fname, both compared
                // trimmed and in lower case, the shown column follows the culture, so under
                // culture en it becomes FName_EN. Otherwise the row's display column is used as it
                // stands.
                if (dr["FRefSqlTableName"].ToString().ToLower().Trim() == "hr_base_publiccode" && dr["FRefShowSqlFieldName"].ToString().ToLower().Trim() == "fname")
                {
                    switch (HRResource.GetCultureInfo().Name)
                    {
                        case "zh-CHS":
                            elmVariable.SetAttribute("showField", "FName");
                            break;
                        case "zh-CHT":
                            elmVariable.SetAttribute("showField", "FName_CHT");
                            break;
                        case "en":
                            elmVariable.SetAttribute("showField", "FName_EN");
                            break;
                        default:
                            elmVariable.SetAttribute("showField", "FName");
                            break;
                    }
                }
                else
                {
                    // The display column is copied as stored, with no culture change.
                    elmVariable.SetAttribute("showField", dr["FRefShowSqlFieldName"].ToString());
                }
                elmVariable.SetAttribute("fBusinessTypeID", dr["FBusinessTypeID"].ToString());
            }
            string fieldName = dr["FieldName"].ToString();
            // The label uses the prefix from resource key 009004027098 and the row's FieldName,
            // like the property entries built from text.
            elmVariable.SetAttribute("fieldName", HRResource.GetResource("属性", "009004027098") + "." + fieldName);
            // Four fixed property IDs start checked. Every other property column starts unchecked.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "5C5420A1-CBC6-4263-AD63-0E801A3511A9":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    //是否下派
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "8762B980-A695-4C87-8BF3-B21060D8C920":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "0314703F-843C-46F1-8887-DF363372523A":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                default:
                    elmVariable.SetAttribute("checked", "false");
                    break;
            }
            // The node belongs to doc but is not yet attached; the caller appends it to Project.
            return elmVariable;
        }
        #endregion
    }
}
