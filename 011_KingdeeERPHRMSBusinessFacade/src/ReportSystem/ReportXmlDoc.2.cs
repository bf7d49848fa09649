using System.Web;
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Resources;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public partial class ReportXmlDoc
    {
		/// <summary>
		/// Returns the column definitions for the employee training-record report as a run of
		/// sibling Variable elements with no enclosing root element, so the caller must wrap the
		/// text in a parent element before it can be parsed as an XML document. Each element names
		/// the source view, the view column, the caption shown to the user, and whether the column
		/// is ticked by default. The three language branches list the same fields in the same order
		/// with the same checked flags; only the captions differ. Keep that alignment when adding,
		/// removing or reordering a column, so that switching language never changes which columns
		/// a report offers or selects by default.
		/// </summary>
		private string GetTrainNoteProjectString(string language)
		{
			// The language code is lower-cased before matching, so "EN" and "ZH-CHT" pick the same
			// branch as their lower-case forms. A null language throws here, because ToLower is
			// called on it directly. ToLower uses the current culture, which does not change these
			// ASCII codes under the usual cultures. Codes that match no case, such as an empty
			// string, a region-qualified code, or any other language, fall through to the
			// Simplified Chinese default rather than failing.
			switch(language.ToLower())
			{
				// Only the exact code "en" after lower-casing selects English captions. A code
				// like "en-us" does not match and gets the default branch.
				case "en":
					// This is a verbatim string, so each doubled quote becomes one literal quote
					// character in the XML attribute values. The leading newline, the tab
					// indentation and the trailing whitespace are part of the returned text. These
					// are harmless between XML elements, but they matter to any caller that
					// compares or concatenates the string without parsing it. Caption text is
					// inserted into attribute values as written, so a new caption must not contain
					// a bare double quote, ampersand or less-than sign, or the surrounding
					// document will not parse.
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Employee Name"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""Employee Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""Class Category Code"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""Class Category"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""Employee Type"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""Organization"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""Organization Full Name"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""Position"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""Job Category"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""Job Title"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Course Hours"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""Course Property"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""Trainning Type"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""Trainning Test"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""Exam Rank""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""ClassContract"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""ClassCertificate"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""Contract"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""Certificate"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" checked=""true"" ></Variable>
							";
				// Only the exact code "zh-cht" selects the Traditional Chinese captions. Other
				// Traditional Chinese codes, such as region-qualified forms, are not matched here
				// and receive Simplified Chinese text from the default branch.
				case "zh-cht":
					// Traditional Chinese captions follow the same field order and checked flags
					// as the default branch. ClassCategoryCode, JobGrade, SpecialityCatergory and
					// SpecialityLevel start unticked here, as they do in the other branches.
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""職員代碼"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""課程類型編號"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""課程類型名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""職員類型"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""組織單元"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""組織單元全稱"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""職位"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""職務類型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""課程性質"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""培訓類別"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""培訓考試"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等級""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" checked=""true"" ></Variable>
							";
				// This is the fallback for every unmatched code, including "zh-chs". It therefore
				// defines what most callers see, and it should keep the complete column set so
				// that no report loses a column because of an unrecognised language setting.
				default:
					// Simplified Chinese captions. The field and table attributes must stay
					// spelled exactly as the view columns are named, including the existing
					// spellings JobCatergory, SpecialityCatergory, trainplace, emphascontract and
					// emphascertificate. The captions can be changed freely, but a renamed field
					// value no longer refers to a column of v_HR_EmpTrainNoteReport.
					return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeCode"" fieldName=""职员代码"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryCode"" fieldName=""课程类型编号"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCategoryName"" fieldName=""课程类型名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmpType"" fieldName=""职员类型"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""UnitName"" fieldName=""组织单元"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""FullUnitName"" fieldName=""组织单元全称"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PositionName"" fieldName=""职位"" checked=""true"" ></Variable>			
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergory"" fieldName=""职务类型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeName"" fieldName=""课程性质"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeName"" fieldName=""培训类别"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamPaperName"" fieldName=""培训考试"" checked=""true""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamDescription"" fieldName=""考分等级""  checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" checked=""true"" ></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率(%)"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" checked=""true"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" checked=""true"" ></Variable>
							";
			}
		}
    }
}
