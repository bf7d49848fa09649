using System;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessRules.Common;
using System.Data;
using Kingdee.ERP.HRMS.BusinessRules.Common.UtilsClass;
using Kingdee.ERP.HRMS.Web.Utils.util;

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        #region 定级方案 过滤
        private void GetSLGradeXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            string SQL = "";
            string SQL2 = "";
            DataTable dtType = null;


            XmlElement Comment = doc.CreateElement("Comment");
            Comment.AppendChild(doc.CreateTextNode(HRResource.GetResource("定级方案过滤", "009004027090")));
            reportElement.AppendChild(Comment);


            XmlElement Condition = doc.CreateElement("Condition");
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

            Condition.InnerXml = SQL;
            reportElement.AppendChild(Condition);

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
            Sort.InnerXml = SQL2;
            reportElement.AppendChild(Sort);


            XmlElement Project = doc.CreateElement("Project");
            SQL2 = "";

            dtType = getSalaryProperty(0);
            if (dtType != null && dtType.Rows.Count > 0)
            {
                for (int k = 0; k < dtType.Rows.Count; k++)
                {
                    SQL2 = SQL2 + @"<Variable table=""" + dtType.Rows[k]["FSqlTableName"] + @""" field=""" + dtType.Rows[k]["FSqlFieldName"] + @""" fieldName=""" + HRResource.GetResource("属性", "009004027098") + "." + dtType.Rows[k]["FieldName"] + @"""  checked=""true"" ></Variable> ";
                }
            }

            Project.InnerXml = SQL2;
            reportElement.AppendChild(Project);
        }
        #endregion
    }
}
