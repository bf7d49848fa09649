using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 员工的培训记录（HR_TR_EmpTrainNote）：报名、参训、考核与费用。NoteStatus 为记录的状态（活动开始时 1，结束时 2）。
	/// </summary>
	public class EmpTrainNoteDB : BaseDB
	{
		private static EmpTrainNoteDB s_instance;

		private EmpTrainNoteDB() : base("HR_TR_EmpTrainNote")
		{
		}

		public static EmpTrainNoteDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new EmpTrainNoteDB();
				return s_instance;
			}
		}

		/// <summary>活动的全部培训记录改为给定状态。</summary>
		public static void UpdateNoteStatus(Guid activityId, int status)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET NoteStatus = ? WHERE ActivityID = ?", P("NoteStatus", status), P("ActivityID", activityId));
		}

		private const string ListSql = @"SELECT N.*, E.Code AS EmployeeCode, E.Name AS EmployeeName, C.Code AS ClassCode, C.Name AS ClassName,
				A.Code AS ActivityCode, A.Name AS ActivityName, EU.Name AS UnitName FROM HR_TR_EmpTrainNote N LEFT OUTER JOIN HM_Employees E ON E.EM_ID = N.EmployeeID
				LEFT OUTER JOIN ORG_Position_Employee EPE ON EPE.EmID = N.EmployeeID AND EPE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position EPOS ON EPOS.ID = EPE.PositionID
				LEFT OUTER JOIN ORG_Unit EU ON EU.ID = EPOS.UnitID
				LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = N.ClassID LEFT OUTER JOIN HR_TR_TrainActivity A ON A.ID = N.ActivityID WHERE 1 = 1";

		/// <summary>管理范围内（员工主岗位的单位编码在范围内或其下级）的培训记录，带员工主岗位的单位 UnitName（培训记录列表的所属部门）。</summary>
		public static DataTable GetEmpTrainList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string range = RangeCondition("U.Code", codes, prams);
			string sql = ListSql + (range.Length == 0 ? "" : @" AND N.EmployeeID IN (SELECT PE.EmID FROM ORG_Position_Employee PE
					INNER JOIN ORG_Position POS ON POS.ID = PE.PositionID INNER JOIN ORG_Unit U ON U.ID = POS.UnitID WHERE PE.IsPrimary = 1" + range + ")");
			return Select(sql + ConditionAndSort(condition, sort, "N.StartDate DESC"), prams);
		}

		/// <summary>
		/// 一条记录，带记录修改页面（EmpTrainNoteEdit）所读的列：员工的主岗位、单位、职员类型（任职信息的 Type_）、入职与到岗日期、
		/// 职务与职务类别，课程的内容、目标与课程类别，活动的名称与状态、该活动中本课程的计划时间（PlanStartTime、PlanEndTime，
		/// 推断：活动课程的计划开始、结束日期），记录本身的时间（SDate、EDate、WDate）、出勤、考核、合同与证书（空为 0）、讲师与渠道。
		/// </summary>
		public static DataTable GetEmpTrainNote(Guid noteid)
		{
			return Select(@"SELECT N.*, E.Code AS EmployeeCode, E.Name AS EmployeeName, EPOS.Name AS PositionName, EU.Name AS UnitName, WT.Name AS EmpType,
					W.EnterDate, W.InPositionDate, J.Name AS JobName, JC.Name AS JobCategotyName, C.Code AS ClassCode, C.Name AS ClassName,
					C.Content AS ClassContent, C.Aim AS ClassAim, CLT.Code AS ClassTypeCode, CLT.Name AS ClassTypeName, A.Code AS ActivityCode,
					A.Name AS ActivityName, A.RunStatus AS ActivityStatus, AC.PlanStartDate AS PlanStartTime, AC.PlanEndDate AS PlanEndTime,
					N.StartDate AS SDate, N.EndDate AS EDate, N.WriteDate AS WDate, COALESCE(N.FIsClassHasContract, 0) AS HasContract,
					COALESCE(N.FIsClassHasCertificate, 0) AS HasCertificate, N.HasAttended AS TrainAttendence, N.AttendRecord AS TrainAttendenceRecord,
					N.AttendMemo AS TrainAttendenceRemark, N.Note AS TrainNote, N.NoteLogDate AS TrainNoteDate, N.ExamPoint AS ExamMark,
					N.ExamCode AS ExamMarkGrade, N.FIsPass AS IsPass, T.Code AS TeacherCode, T.Name AS TeacherName, CH.Name AS ChannelName,
					CHT.Name AS ChannelTypeName
				FROM HR_TR_EmpTrainNote N LEFT OUTER JOIN HM_Employees E ON E.EM_ID = N.EmployeeID LEFT OUTER JOIN HM_EM_WorkInfo W ON W.EM_ID = N.EmployeeID
				LEFT OUTER JOIN HM_EM_WorkType WT ON WT.ID = W.Type_
				LEFT OUTER JOIN ORG_Position_Employee EPE ON EPE.EmID = N.EmployeeID AND EPE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position EPOS ON EPOS.ID = EPE.PositionID
				LEFT OUTER JOIN ORG_Unit EU ON EU.ID = EPOS.UnitID LEFT OUTER JOIN ORG_Job J ON J.ID = EPOS.JobID LEFT OUTER JOIN ORG_JobCategory JC ON JC.ID = J.JobCategoryID
				LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = N.ClassID LEFT OUTER JOIN HR_TR_TrainClassType CLT ON CLT.ID = C.ClassTypeID
				LEFT OUTER JOIN HR_TR_TrainActivity A ON A.ID = N.ActivityID
				LEFT OUTER JOIN HR_TR_TrainActivityClass AC ON AC.ActivityID = N.ActivityID AND AC.ClassID = N.ClassID
				LEFT OUTER JOIN HR_TR_TrainChannel CH ON CH.ID = N.ChannelID LEFT OUTER JOIN HR_TR_Code_ChannelType CHT ON CHT.ID = CH.ChannelType
				LEFT OUTER JOIN HR_TR_TrainTeacher T ON T.ID = N.TeacherID
				WHERE N.ID = ?", P("ID", noteid));
		}

		/// <summary>
		/// 多条记录（ID 以逗号分隔，可带引号），列为批量修改表格（EmpTrainNoteBatchEdit）的字段：日期为 yyyy-MM-dd、时间为 HH:mm 的文本
		/// （保存时拼回开始、结束时间），未填的填写日期为 1900-01-01（保存时不改），数值列空为 0。
		/// </summary>
		public static DataTable GetEmpTrainBatchNote(string noteids)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(noteids, prams);
			return Select(@"SELECT N.ID, N.EmployeeID, E.Name AS EmployeeName, N.ClassID, C.Code AS ClassCode, C.Name AS ClassName,
					COALESCE(N.ClassHours, 0) AS ClassHours, COALESCE(N.NoteStatus, 0) AS NoteStatus, N.ChannelID, CH.Name AS ChannelName,
					CHT.Name AS ChannelTypeName, N.TeacherID, T.Code AS TeacherCode, T.Name AS TeacherName, N.BaseTrainClassID,
					TT.Description AS BaseTrainClassName, N.BaseTypeID, CT.Description AS BaseTypeName, N.ExamClassID, N.ExamPaperName,
					COALESCE(N.ExamPoint, 0) AS ExamMark, N.ExamCode AS ExamMarkGrade, COALESCE(N.FIsPass, 0) AS IsPass, N.TrainPlace,
					to_char(N.StartDate, 'YYYY-MM-DD') AS FinalStartDate, to_char(N.StartDate, 'HH24:MI') AS FinalStartTime,
					to_char(N.EndDate, 'YYYY-MM-DD') AS FinalEndDate, to_char(N.EndDate, 'HH24:MI') AS FinalEndTime,
					COALESCE(N.HasAttended, 0) AS TrainAttendence, COALESCE(N.FIsClassHasCertificate, 0) AS HasCertificate,
					COALESCE(N.FIsClassHasContract, 0) AS HasContract, N.AbilityAppraisal, N.Remark,
					COALESCE(to_char(N.WriteDate, 'YYYY-MM-DD'), '1900-01-01') AS WDate, CLT.Code AS ClassTypeCode, CLT.Name AS ClassTypeName,
					A.Name AS ActivityName, A.RunStatus AS ActivityStatus, C.Content AS ClassContent, C.Aim AS ClassAim,
					W.EnterDate, W.InPositionDate, J.Name AS JobName, JC.Name AS JobCategotyName, EPOS.Name AS PositionName, EU.Name AS UnitName
				FROM HR_TR_EmpTrainNote N LEFT OUTER JOIN HM_Employees E ON E.EM_ID = N.EmployeeID LEFT OUTER JOIN HM_EM_WorkInfo W ON W.EM_ID = N.EmployeeID
				LEFT OUTER JOIN ORG_Position_Employee EPE ON EPE.EmID = N.EmployeeID AND EPE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position EPOS ON EPOS.ID = EPE.PositionID
				LEFT OUTER JOIN ORG_Unit EU ON EU.ID = EPOS.UnitID LEFT OUTER JOIN ORG_Job J ON J.ID = EPOS.JobID LEFT OUTER JOIN ORG_JobCategory JC ON JC.ID = J.JobCategoryID
				LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = N.ClassID LEFT OUTER JOIN HR_TR_TrainClassType CLT ON CLT.ID = C.ClassTypeID
				LEFT OUTER JOIN HR_TR_TrainActivity A ON A.ID = N.ActivityID LEFT OUTER JOIN HR_TR_TrainChannel CH ON CH.ID = N.ChannelID
				LEFT OUTER JOIN HR_TR_Code_ChannelType CHT ON CHT.ID = CH.ChannelType LEFT OUTER JOIN HR_TR_TrainTeacher T ON T.ID = N.TeacherID
				LEFT OUTER JOIN HR_TR_Code_TrainType TT ON TT.ID = N.BaseTrainClassID LEFT OUTER JOIN HR_TR_Code_ClassType CT ON CT.ID = N.BaseTypeID
				WHERE " + (prams.Count == 0 ? "1 = 0" : "N.ID IN (" + marks + ")") + " ORDER BY E.Code", prams);
		}

		public static DataTable GetEmployeeAllTrainNote(Guid employeeId)
		{
			return Select(ListSql + " AND N.EmployeeID = ? ORDER BY N.StartDate DESC", P("EmployeeID", employeeId));
		}

		public static DataTable GetEmpTrainNote(Guid activityId, Guid classId, Guid employeeId)
		{
			return Select("SELECT * FROM HR_TR_EmpTrainNote WHERE ActivityID = ? AND ClassID = ? AND EmployeeID = ?",
				P("ActivityID", activityId), P("ClassID", classId), P("EmployeeID", employeeId));
		}

		/// <summary>员工在给定开课期间内（开始不早于、结束不晚于）的该课程记录。</summary>
		public static DataTable GetEmpTrainNote(Guid empid, Guid classid, DateTime classstratdate, DateTime classenddate)
		{
			return Select("SELECT * FROM HR_TR_EmpTrainNote WHERE EmployeeID = ? AND ClassID = ? AND StartDate >= ? AND EndDate <= ?",
				P("EmployeeID", empid), P("ClassID", classid), P("StartDate", classstratdate), P("EndDate", classenddate));
		}

		public static bool IsEmpHasClassNote(Guid empid, Guid classid)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_EmpTrainNote WHERE EmployeeID = ? AND ClassID = ?", P("EmployeeID", empid), P("ClassID", classid)) > 0;
		}

		/// <summary>员工是否另有（ID 不同）该课程、期间重叠的记录。</summary>
		public static bool IsEmpHasClassNote(Guid noteId, Guid empid, Guid classid, DateTime classstratdate, DateTime classenddate)
		{
			return Count(@"SELECT COUNT(*) FROM HR_TR_EmpTrainNote WHERE ID <> ? AND EmployeeID = ? AND ClassID = ? AND StartDate <= ? AND EndDate >= ?",
				P("ID", noteId), P("EmployeeID", empid), P("ClassID", classid), P("EndDate", classenddate), P("StartDate", classstratdate)) > 0;
		}

		public static void SetEmpTrainNoteExamPaperName(Guid activityid, Guid classid, Guid empid, string examPaperName)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET ExamPaperName = ? WHERE ActivityID = ? AND ClassID = ? AND EmployeeID = ?",
				P("ExamPaperName", examPaperName), P("ActivityID", activityid), P("ClassID", classid), P("EmployeeID", empid));
		}

		public static void DeleteEmpTrainNoteByActivityID(Guid activityID)
		{
			Run("DELETE FROM HR_TR_TrainNoteEx WHERE TrainningNoteID IN (SELECT ID FROM HR_TR_EmpTrainNote WHERE ActivityID = ?)", P("ActivityID", activityID));
			Run("DELETE FROM HR_TR_EmpTrainNote WHERE ActivityID = ?", P("ActivityID", activityID));
		}

		/// <summary>记录的自定义字段（HR_TR_TrainNoteEx，TrainningNoteID 为记录）。</summary>
		public static void DeleteTrainNoteEx(string id)
		{
			Run("DELETE FROM HR_TR_TrainNoteEx WHERE TrainningNoteID = ?", G("TrainningNoteID", id));
		}

		/// <summary>记录状态（Code, Description）。</summary>
		public static DataTable GetTrainNoteStatusList()
		{
			return Select("SELECT * FROM HR_TR_Code_NoteStatus ORDER BY Index_, Code");
		}

		/// <summary>记录是否已有培训协议（flag 0）或证书（其他）。</summary>
		public static bool IsTrainClassHasContract(Guid noteid, int flag)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_EmpTrainNote WHERE ID = ? AND " + (flag == 0 ? "ContractID" : "CertificateID") + " IS NOT NULL",
				P("ID", noteid)) > 0;
		}

		public static void UpdateNoteCost(string activityId, string classId, decimal cost)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET TrainCost = ? WHERE ActivityID = ? AND ClassID = ?", P("TrainCost", cost), G("ActivityID", activityId), G("ClassID", classId));
		}

		/// <summary>每个班级总结的实际费用平均分到该活动该课程的各条记录。</summary>
		public static void UpdateTrianCost(Guid activityId)
		{
			DataTable classes = Select(@"SELECT AC.ClassID, S.RealCost FROM HR_TR_ClassSummary S
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ID = S.ActivityClassID WHERE AC.ActivityID = ?", P("ActivityID", activityId));
			foreach (DataRow row in classes.Rows)
			{
				Guid classId = DbUtils.GetGuidValue(row["ClassID"]);
				int n = Count("SELECT COUNT(*) FROM HR_TR_EmpTrainNote WHERE ActivityID = ? AND ClassID = ?", P("ActivityID", activityId), P("ClassID", classId));
				if (n > 0)
					Run("UPDATE HR_TR_EmpTrainNote SET TrainCost = ? WHERE ActivityID = ? AND ClassID = ?",
						P("TrainCost", Math.Round(DbUtils.GetDecimalValue(row["RealCost"]) / n, 2)), P("ActivityID", activityId), P("ClassID", classId));
			}
		}

		public static void UpdateStartAndEndDateDB(Guid activityId, Guid classId, DateTime start, DateTime end)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET StartDate = ?, EndDate = ? WHERE ActivityID = ? AND ClassID = ?",
				P("StartDate", start), P("EndDate", end), P("ActivityID", activityId), P("ClassID", classId));
		}

		/// <summary>活动某课程的记录。</summary>
		public static DataTable GetList(string activityId, string classId)
		{
			return Select(ListSql + " AND N.ActivityID = ? AND N.ClassID = ? ORDER BY E.Code", G("ActivityID", activityId), G("ClassID", classId));
		}

		/// <summary>培训类别（ID, Code, Description）。</summary>
		public static DataTable GetTrainTypeList()
		{
			return Select("SELECT * FROM HR_TR_Code_TrainType ORDER BY Index_, Code");
		}

		/// <summary>课程性质（ID, Code, Description）。</summary>
		public static DataTable GetClassTypeList()
		{
			return Select("SELECT * FROM HR_TR_Code_ClassType ORDER BY Index_, Code");
		}

		public static void UpdateExamPoint(string examClassID, decimal point)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET ExamPoint = ? WHERE ExamClassID = ?", P("ExamPoint", point), G("ExamClassID", examClassID));
		}

		public static void UpdateExamCode(string examClassID, string code)
		{
			Run("UPDATE HR_TR_EmpTrainNote SET ExamCode = ? WHERE ExamClassID = ?", P("ExamCode", code), G("ExamClassID", examClassID));
		}
	}
}
