using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.K3.HR.Common;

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
            string conditionXML = "";
            string sortXml = "";
            string projectXml = "";
            // dt is reused for each database read in turn and holds only the most recent result.
            DataTable dt = null;
            // The Comment node carries the localized title of this filter. It is appended to
            // reportElement before Condition, Sort and Project, and that append order fixes the
            // order of the child elements.
            XmlElement comment = doc.CreateElement("Comment");
            comment.AppendChild(doc.CreateTextNode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级方案过滤", "009004027090")));
            reportElement.AppendChild(comment);
            // 建立Condition节点 过滤条件
            XmlElement ConditionNode = doc.CreateElement("Condition");
            // The first Variable has every attribute empty and gives the field list a blank first
            // entry. Each "select" entry names its option elements in valueRef, for example
            // Select_SendDown for SexType. Each "dialog" entry names a picker element such as
            // PositionTree, which supplies the url, title and window size. A valueRef with no
            // matching element leaves that field without choices.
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

            // The argument 0 selects the attribute set used for filtering. The Project loop below
            // also uses 0, while the Sort loop uses 1, so the sortable attributes can differ from
            // the filterable and displayable ones.
            dt = getSalaryProperty(0);
            // A null table or a table with no rows adds no attribute variables. The static fields
            // and the grade and value status entries are still written, so the screen works
            // without configured attributes.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // FDataType is upper-cased before the comparison, so "null", "Null" and "NULL"
                    // all take this branch. Only in this branch is FDataType written as the
                    // valueType, so the resulting valueType is that same text. A DBNull column
                    // converts to an empty string and falls to the else branch.
                    if (dt.Rows[i]["FDataType"].ToString().ToUpper() == "NULL")
                    {
                        // The field is written as "[table!field]" from FSqlTableName and
                        // FSqlFieldName. The same bracketed form is used in the Sort and Project
                        // loops, so the three nodes name a given attribute identically. Keep all
                        // three in step if the format changes.
                        conditionXML = conditionXML +
                        @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                        @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  valueType=""" +
                        dt.Rows[i]["FDataType"] + @""" ></Variable> ";
                    }
                    else
                    {
                        // Every salary attribute whose FDataType is not the literal NULL is
                        // offered as a plain string filter, whatever its stored type. Changing
                        // this affects how the screen compares values for all such attributes.
                        conditionXML = conditionXML +
                        @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                        @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  valueType=""string"" ></Variable> ";
                    }
                }
            }

            #endregion
            // The grade state and value state filters are always appended after the dynamic
            // attributes. Both share the Select_GradeStatus list, and their valueType is int
            // because the options carry the numeric values 0 and 1, not localized text.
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
            // The concatenated text is parsed here as one XML fragment. Every piece added above
            // must be well formed. A database value such as FieldName, FItemName or FEmpField that
            // contains a raw ampersand, a less-than sign or a double quote makes this assignment
            // throw XmlException, and the whole filter document is then not built. The same rule
            // holds for the Sort and Project nodes below.
            ConditionNode.InnerXml = conditionXML;
            // Condition is appended before Sort and Project are built, so a failure later in the
            // method leaves reportElement partly filled.
            reportElement.AppendChild(ConditionNode);

            // 建立Sort节点 排序条件
            XmlElement sortNode = doc.CreateElement("Sort");
            // Every fixed sort entry defaults to ascending, with statistics off. The order of the
            // entries is the order in which the screen lists them.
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
            // The sort list reads getSalaryProperty(1), not the set used for Condition and
            // Project. An attribute present in one set and not the other appears in only some of
            // the nodes.
            dt = getSalaryProperty(1);
            // With a null or empty table the Sort node holds only the fixed employee fields.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Every attribute sort entry defaults to ascending, like the fixed entries.
                    sortXml = sortXml +
                       @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                       @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";

                }
            }
            #endregion
            sortNode.InnerXml = sortXml;
            // Sort is placed between Condition and Project.
            reportElement.AppendChild(sortNode);


            // 建立Project节点 可选条件
            XmlElement projectNode = doc.CreateElement("Project");
            // Name is the only fixed column checked by default. Some columns use a name field
            // where the Condition node uses an ID, for example UnitLevelName for UnitLevelID and
            // PositionName for PositionID, so the readable value is shown.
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

            dt = getSalaryProperty(0);
            // With a null or empty table no attribute columns are added, and the salary items and
            // status columns are still appended below.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Configured attribute columns are selected by default, unlike most of the
                    // fixed employee columns, which start unchecked.
                    projectXml = projectXml +
                       @"<Variable table=""hr_pl_salarylayout_defprop"" field=""[" + dt.Rows[i]["FSqlTableName"] + "!" + dt.Rows[i]["FSqlFieldName"] +
                       @"]"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("属性", "009004027098") + @"." + dt.Rows[i]["FieldName"] + @"""  checked=""true"" ></Variable> ";
                }
            }

            // dt is reassigned here, which discards the attribute table read just above. From this
            // point the loop reads the salary item columns FEmpField and FItemName.
            dt = getSalaryItem();
            //出力薪资项目
            if (dt != null && dt.Rows.Count > 0)
            {
                // Each configured pay item becomes a display column that is selected by default
                // (checked="true").
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // FEmpField is used as the column name as it stands, without the bracketed
                    // "table!field" form used for attributes. The display name is the localized
                    // prefix, a dot and FItemName, for example "<prefix>.<item name>".
                    projectXml = projectXml + @"<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""" + dt.Rows[i]["FEmpField"] +
                      @""" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目", "009004027096") + @"." + dt.Rows[i]["FItemName"] + @"""  checked=""true"" ></Variable> ";

                }
            }
            #endregion
            // The two status columns are appended last and checked by default, so they follow all
            // attribute and pay item columns.
            projectXml = projectXml +
                     @"
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefGradeState"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级状态", "009004027091") + @"""   checked=""true"" ></Variable>	
			<Variable table=""hr_pl_salarylayout_defprop"" field=""FDefValueState"" fieldName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("定薪状态", "009004027092") + @"""   checked=""true"" ></Variable>	
			";

            // A parse failure here happens after Comment, Condition and Sort are already attached.
            projectNode.InnerXml = projectXml;
            // Project is the last child appended to reportElement.
            reportElement.AppendChild(projectNode);
        }
        #endregion

    }
}
