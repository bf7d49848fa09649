using System;
using System.Web.Services.Protocols;
using Kingdee.ERP.HRMS.BusinessFacade.ReportQueryFrame;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.TM;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// Returns the report's column definitions as a run of sibling Variable elements with no
        /// enclosing root, so the caller must wrap them before parsing them as XML. Each entry's
        /// table and field must match a column of the named view exactly, including spellings such
        /// as JobCatergory. The checked attribute gives whether the column is selected by default.
        /// </summary>
        private string GetProjectString(string language)
        {
            
            // A null language throws here. ToLower uses the current culture, so the case labels
            // are matched after a culture-dependent lowering. Any value other than "en" or
            // "zh-cht", including an empty string, falls through to the Simplified Chinese set
            // below.
            switch (language.ToLower())
            {
                // English labels. Keep the table and field attributes aligned with the other two
                // language sets, so a report defined under one language resolves the same columns
                // under another.
                case "en":
                    // The status entry reads from v_HR_ReportOrgPostionEmployee rather than the
                    // statistics view. It shows the Status column of HM_EM_EmpStatus_Code matched
                    // on ID, and it fixes its column width at 50px. The UnitSelfCode and
                    // K3UnitCode entries carry valueType, displayType and valueRef in place of a
                    // checked attribute.
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" checked=""false""></Variable> 
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""Professional Title"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""Employee Status""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years(Month)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" checked=""true"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belong To Unit Full Name"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""Mnemonic Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""Org. Structure Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>                              
                            <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""Hire Unit Full Name"" checked=""false"" ></Variable>
							";
                // Traditional Chinese labels, with the same sources and default selections as the
                // Simplified Chinese default below.
                case "zh-cht":
                    // The longevity entries come from v_HR_PositionPropertyLongevity rather than
                    // v_Report_StatInfo. Their label marks the longevity value as counted in
                    // months.
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" checked=""false"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" checked=""false""></Variable>  
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""員工狀態""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資(月)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" checked=""true"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""組織單元助記碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""組織架構碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>                            
                            <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""錄用組織單元全稱"" checked=""false"" ></Variable>
							";
            }
            // Reached for every language not matched above, so Simplified Chinese is the fallback
            // for unknown or missing language codes.
            return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" checked=""false"" ></Variable>
							<Variable table=""v_HR_ReportOrgPostionEmployee"" field=""status"" fieldName=""员工状态""  valueType=""string"" refTable=""HM_EM_EmpStatus_Code"" refField=""ID"" showField=""Status"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资(月)"" checked=""true"" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" checked=""true"" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" checked=""false"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitSelfCode"" fieldName=""组织单元助记码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""K3UnitCode"" fieldName=""组织架构码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                             <Variable table=""v_Report_StatInfo"" field=""EmploymentUnitFullName"" fieldName=""录用组织单元全称"" checked=""false"" ></Variable> 
							";
        }

        /// <summary>
        /// Returns the report's filter definitions, again as root-less sibling Variable elements.
        /// The valueType attribute tells the filter how to treat the entered value: string, int,
        /// numeric, datetime or Guid. When displayType is "dialog", the value is picked from the
        /// tree named by valueRef rather than typed in.
        /// </summary>
        private string GetVariableString(string language)
        {
            // Same language dispatch as GetProjectString. Null throws, and anything other than
            // "en" or "zh-cht" gets Simplified Chinese.
            switch (language.ToLower())
            {
                // Several concepts appear twice: once as a Guid ID picked from a tree, such as
                // JobID from JobTree, and once as a free-text name field, such as JobName. This
                // lets a filter match either the exact record or its text.
                case "en":
                    // SpecialityCatergory and SpecialityLevel are string-typed yet still use a
                    // dialog picker, so the picked value is compared as a string rather than as a
                    // Guid. JobGradeOrderNum is an int, which allows range comparisons on rank
                    // order.
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""Job Rank order number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""Belong To Unit Full Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""Employment Unit"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""Position Type Name"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""Position Type Property Years"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""Position Type Begin Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
                // Traditional Chinese filter set. Its fields, value types and pickers must stay in
                // step with the English and Simplified Chinese sets.
                case "zh-cht":
                    // FPositionPropertyLongevity is typed numeric rather than int, so fractional
                    // values are allowed in the filter. FBeginDate is typed datetime.
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>        
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所屬組織單元全稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""錄用組織單元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""職位分類屬性名稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""職位分類年資"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""當前職位分類屬性開始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
            }
            // Simplified Chinese filter set, returned for every language code not matched above.
            return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""UnitFullName"" fieldName=""所属组织单元全称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""EmploymentUnitID"" fieldName=""录用组织单元"" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""PositionType"" fieldName=""职位分类属性名称"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTypeTree""></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FPositionPropertyLongevity"" fieldName=""职位分类年资"" valueType=""numeric"" displayType="""" valueRef="""" ></Variable>
                            <Variable table=""v_HR_PositionPropertyLongevity"" field=""FBeginDate"" fieldName=""当前职位分类属性开始日期"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							";
        }
    }
}
