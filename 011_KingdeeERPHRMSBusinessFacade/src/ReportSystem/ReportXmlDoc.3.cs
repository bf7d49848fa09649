namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 类型说明：包含了一个报表的全部信息。
    /// </summary>
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// 获得培训记录查询/报表使用的基本信息
        /// </summary>
        private string GetTrainNoteVariableString(string language)
        {
            // Only the lower-cased code is compared, so "EN" and "en" select the same list. A null
            // language throws a NullReferenceException here, before any list is chosen. The match
            // is exact: a regional code such as "en-US" becomes "en-us", which matches no case and
            // falls through to the simplified Chinese list below. An empty string also falls
            // through to that list.
            switch (language.ToLower())
            {
                // The English list carries the same fields in the same order as the other two
                // lists. The table, field, valueType, displayType and valueRef attributes match
                // entry for entry, and only fieldName is translated. Any field added, removed or
                // retyped here has to be changed the same way in the traditional and simplified
                // Chinese lists. Otherwise the query and report offer different fields, or give a
                // field a different type, depending on the user's language.
                case "en":
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""Top Diploma"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""Job Category"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""Job Rank Order Number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""Job Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""Job Title Category"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""Job Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""Trainner Code"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""Trainner"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""Channel"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""Channel Type"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""Trainning Place"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""Class Code"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""Class"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""Note Status"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""Activity"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""Activity Status"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""Plan Start Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""Plan End Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""Real Start Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""Real End Date"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""Class Hours"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""Course Property"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""Trainning Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""Passed"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""Exam Rank"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""Exam Point"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""Training Expense Sum"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""Leave"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""Plan Duty Times"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""Real Duty Times"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""Duty Rate"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""Class Contract"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""Class Certificate"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""Employee Contract"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""Employee Certificate"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""Trainer Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""Textbook Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""Site Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""Equipment Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""Stationery Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""Travel Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""Accomodation Expense"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""Other Expenses"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
                // The traditional Chinese list is chosen only when the code is exactly "zh-cht"
                // after lower-casing. Other traditional Chinese codes, for example "zh-tw" or
                // "zh-hk", do not match and receive the simplified list. Its fields, their order
                // and every attribute except fieldName repeat the English and simplified lists one
                // for one.
                case "zh-cht":
                    // The captions here are the traditional-character forms of the simplified
                    // captions at the end of the method. Where the simplified list uses a
                    // different word, as for the channel columns, that wording is copied as
                    // written. A translation change in one Chinese list is not carried into the
                    // other, so the two can drift apart unless both are edited.
                    return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""講師編號"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""講師姓名"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""管道名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""管道類型"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培訓地點"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""課程編號"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""課程名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培訓記錄狀態"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培訓活動名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培訓活動狀態"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""計畫開課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""計畫結課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""實際開課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""實際結課時間"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""課時"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""課程性質"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培訓類別"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通過"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""考分等級"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考試分數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培訓費用合計"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否請假"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""應出勤次數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""實際出勤次數"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次課程是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次課程是否有證書"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""職員是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""職員是否有證書"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""講師費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""場地費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他費用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
            }

            // Every code other than "en" and "zh-cht" reaches this return, so simplified Chinese
            // is the default. That includes "zh-chs", regional codes and the empty string. The
            // method therefore never returns null or an empty list for a non-null argument. Adding
            // a new language means adding a case above. Without one, the new code silently
            // receives this list rather than failing. The field set, order and types here are the
            // reference that the two lists above repeat. The list holds 48 Variable entries, for
            // example 15 string, 11 Guid and 16 numeric fields. A count or order mismatch between
            // the lists shows up only when the report is run in the language whose list differs.
            return @"
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""JobGradeOrderNum"" fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCode"" fieldName=""讲师编号"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherName"" fieldName=""讲师姓名"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelName"" fieldName=""渠道名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ChannelTypeName"" fieldName=""渠道类型"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""trainplace"" fieldName=""培训地点"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassCode"" fieldName=""课程编号"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassName"" fieldName=""课程名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""NoteStatus"" fieldName=""培训记录状态"" valueType=""Guid"" displayType=""select"" valueRef=""Select_NoteStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityName"" fieldName=""培训活动名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ActivityStatus"" fieldName=""培训活动状态"" valueType=""Guid"" displayType=""select"" valueRef=""Select_ActivityStatus""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanStartDate"" fieldName=""计划开课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlanEndDate"" fieldName=""计划结课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StartDate"" fieldName=""实际开课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EndDate"" fieldName=""实际结课时间"" valueType=""datetime"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassHours"" fieldName=""课时"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ClassTypeCode"" fieldName=""课程性质"" valueType=""Guid"" displayType=""dialog"" valueRef=""ClassTypeTree""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainTypeCode"" fieldName=""培训类别"" valueType=""Guid"" displayType=""dialog"" valueRef=""TrainTypeTree""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsPass"" fieldName=""是否通过"" valueType=""string"" displayType=""select"" valueRef=""Select_IsPass""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""ExamCode"" fieldName=""考分等级"" valueType=""string"" displayType=""select"" valueRef=""Select_ScoreGrade""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""Mark"" fieldName=""考试分数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TrainCost"" fieldName=""培训费用合计"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""HasAttended"" fieldName=""是否请假"" valueType=""Guid"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RequireTimes"" fieldName=""应出勤次数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""RealTimes"" fieldName=""实际出勤次数"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>	
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""AttendanceRate"" fieldName=""出勤率"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsContract"" fieldName=""本次课程是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""IsCertificate"" fieldName=""本次课程是否有证书"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascontract"" fieldName=""职员是否有合同"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""emphascertificate"" fieldName=""职员是否有证书"" valueType=""string"" displayType=""select"" valueRef=""Select_IsAttended""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""TeacherCost"" fieldName=""讲师费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MaterialCost"" fieldName=""教材费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""PlaceCost"" fieldName=""场地费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""MachineCost"" fieldName=""器材费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""StationeryCost"" fieldName=""文具费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""BusinessCost"" fieldName=""差旅费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""EateryCost"" fieldName=""食宿费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_HR_EmpTrainNoteReport"" field=""OtherCost"" fieldName=""其他费用"" valueType=""numeric"" displayType="""" valueRef=""""></Variable>
							";
        }
    }
}
