using System;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using Kingdee.ERP.HRMS.BusinessRules.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 描述：报表Xml文件生成组件
    /// </summary>
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// 获取排序字段
        /// </summary>
        private string GetSortString(string language)
        {
            // ToLower uses the current culture and throws if language is null; a null code never
            // reaches the Simplified Chinese default. Only exact lower-case matches of "en" and
            // "zh-cht" pick a case, so "en-US" or "zh-TW" fall through to the default.
            switch (language.ToLower())
            {
                // Each case returns a bare run of Variable elements with no root element, so the
                // string only parses as XML once the caller wraps it in an enclosing element. The
                // list holds sixteen fields in the same order in all three languages; only the
                // fieldName display text differs.
                case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belonging Organization Unit Full Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""Position"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""Company"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""Department"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";

                // Traditional Chinese text, matched only on the code "zh-cht". Any new field must
                // be added to all three strings with the same table, field and flags, or sort
                // options will differ between languages.
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""職位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""公司"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""部門"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
                // Every code not matched above, including the empty string and "zh-chs", gets
                // Simplified Chinese labels. In every list the three v_HR_ReportOrgPostionEmployee
                // fields (position, company, department) are the only ones with displayStatistic
                // and statistic set to true; all others are false, and every entry sorts ASC.
                default:
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""PositionCode"" fieldName=""职位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""CompanyOrderCode"" fieldName=""公司"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""DepartmentOrderCode"" fieldName=""部门"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
            }
        }
    }
}
