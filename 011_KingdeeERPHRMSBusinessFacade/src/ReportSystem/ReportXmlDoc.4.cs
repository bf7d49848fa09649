using System;
using System.Resources;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.SystemFrameworks.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.Data;
using Kingdee.ERP.HRMS.BusinessFacade; 

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public partial class ReportXmlDoc
	{
        /// <summary>
        /// Returns the sortable columns of the training-record report as a run of &lt;Variable&gt;
        /// elements, with no root element, so the caller must wrap it inside an enclosing element
        /// before it can be parsed as XML.
        /// </summary>
        private string GetTrainNoteSortString(string language)
        {
            // A null language throws NullReferenceException here rather than falling through to
            // the default list.
            switch (language.ToLower())
            {
                // Only the exact lowercased text "en" matches here; "en-us" and similar region
                // forms do not, and get the simplified Chinese captions.
                case "en":
                    // This is a verbatim string, so each doubled quote ("") is one literal quote
                    // in the XML attribute.
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""Employee Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""Organization"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""Organization Full Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""Position"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""Job"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""Job Category"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""Job Title"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Class Hours"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""Course Property"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""Trainning Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""Exam Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""Class Contract"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""Class Certificate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";

                // Only the exact lowercased text "zh-cht" selects the traditional Chinese
                // captions; "zh-tw" or "zh-hk" falls through to simplified Chinese.
                case "zh-cht":
                    // The field order matches the English list one for one, with EmployeeName
                    // first and OtherCost last, so a given position means the same column in every
                    // language.
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""職員類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""組織單元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""組織單元全稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""職位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""課程性質"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培訓類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等級"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
            }

            // Default for every language not matched above, simplified Chinese included, so this
            // list must always contain the full field set.
            return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""职员类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""组织单元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""组织单元全称"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""职位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""课程性质"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培训类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等级"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							";
        }

    }
}
