using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 参训人（HR_TR_ClassParticipator：ID, SourceID, SourceType, Participator, ParticipatorType, IsRequired）。
	/// SourceID 为课程、培训需求或活动班级等来源的 ID，SourceType 为来源类型（课程 0，培训需求 1）；
	/// ParticipatorType 0 时 Participator 为员工，1 时为岗位（岗位上的员工都参训）。
	/// </summary>
	public class ClassParticipatorDB : BaseDB
	{
		private static ClassParticipatorDB s_instance;

		/// <summary>直接指定的员工：ID, EmployeeID（及 EM_ID，培训对象列表以它为键）, EmployeeCode, EmployeeName, PositionID, PositionName, UnitName, IsRequired。</summary>
		private const string EmployeeSql = @"SELECT P.ID, P.SourceID, P.Participator AS EmployeeID, E.EM_ID, E.Code AS EmployeeCode, E.Name AS EmployeeName,
				POS.ID AS PositionID, POS.Name AS PositionName, U.Name AS UnitName, P.IsRequired
				FROM HR_TR_ClassParticipator P INNER JOIN HM_Employees E ON E.EM_ID = P.Participator
				LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
				LEFT OUTER JOIN ORG_Position POS ON POS.ID = PE.PositionID LEFT OUTER JOIN ORG_Unit U ON U.ID = POS.UnitID
				WHERE P.ParticipatorType = 0";

		/// <summary>指定的岗位：ID, PositionID, PositionName, UnitName, IsRequired。</summary>
		private const string PositionSql = @"SELECT P.ID, P.SourceID, P.Participator AS PositionID, POS.Name AS PositionName, U.Name AS UnitName, P.IsRequired
				FROM HR_TR_ClassParticipator P INNER JOIN ORG_Position POS ON POS.ID = P.Participator
				LEFT OUTER JOIN ORG_Unit U ON U.ID = POS.UnitID WHERE P.ParticipatorType = 1";

		/// <summary>直接指定的员工与指定岗位上的员工（去重）：EmployeeID, EmployeeCode, EmployeeName，主岗位的 UnitName、PositionName，
		/// 及 IsRequired（任一指定为必修即必修）——选参训人页面逐行显示这些列。</summary>
		private const string AllEmployeeSql = @"SELECT E.EM_ID AS EmployeeID, E.Code AS EmployeeCode, E.Name AS EmployeeName, MAX(U.Name) AS UnitName,
				MAX(POS.Name) AS PositionName, MAX(X.IsRequired) AS IsRequired
				FROM (SELECT Participator AS EmID, IsRequired FROM HR_TR_ClassParticipator WHERE ParticipatorType = 0 AND {0}
					UNION ALL SELECT PE.EmID, P.IsRequired FROM ORG_Position_Employee PE INNER JOIN HR_TR_ClassParticipator P ON P.Participator = PE.PositionID
					WHERE P.ParticipatorType = 1 AND {1}) X INNER JOIN HM_Employees E ON E.EM_ID = X.EmID
				LEFT OUTER JOIN ORG_Position_Employee PP ON PP.EmID = E.EM_ID AND PP.IsPrimary = 1
				LEFT OUTER JOIN ORG_Position POS ON POS.ID = PP.PositionID LEFT OUTER JOIN ORG_Unit U ON U.ID = POS.UnitID
				GROUP BY E.EM_ID, E.Code, E.Name";

		private ClassParticipatorDB() : base("HR_TR_ClassParticipator")
		{
		}

		public static ClassParticipatorDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ClassParticipatorDB();
				return s_instance;
			}
		}

		private static DataTable AllEmployees(string condition, string positionCondition, params IDbDataParameter[] prams)
		{
			return Select(string.Format(AllEmployeeSql, condition, positionCondition) + " ORDER BY EmployeeCode", prams);
		}

		public static DataTable GetEmployeeListByClass(string classId, int sourceType)
		{
			return Select(EmployeeSql + " AND P.SourceID = ? AND P.SourceType = ? ORDER BY E.Code", G("SourceID", classId), P("SourceType", sourceType));
		}

		public static DataTable GetPositionListByClass(string classId, int sourceType)
		{
			return Select(PositionSql + " AND P.SourceID = ? AND P.SourceType = ? ORDER BY POS.Code", G("SourceID", classId), P("SourceType", sourceType));
		}

		/// <summary>计划指派班级的参训员工（含岗位上的员工）。</summary>
		public static DataTable GetEmployeeFromPlan(string planClassId, string classId)
		{
			return AllEmployees("SourceID = ?", "P.SourceID = ?", G("SourceID", planClassId), G("SourceID2", planClassId));
		}

		/// <summary>课程指定的参训员工（含岗位上的员工）。</summary>
		public static DataTable GetEmployeeFromClass(string classId)
		{
			return AllEmployees("SourceID = ? AND SourceType = 0", "P.SourceID = ? AND P.SourceType = 0", G("SourceID", classId), G("SourceID2", classId));
		}

		/// <summary>需求指派班级的参训员工（含岗位上的员工）。</summary>
		public static DataTable GetEmployeeFromRequirement(string requirementClassId)
		{
			return AllEmployees("SourceID = ?", "P.SourceID = ?", G("SourceID", requirementClassId), G("SourceID2", requirementClassId));
		}

		public static DataTable GetEmployeeListByRequirement(string requirementId)
		{
			return Select(EmployeeSql + " AND P.SourceID = ? AND P.SourceType = 1 ORDER BY E.Code", G("SourceID", requirementId));
		}

		public static DataTable GetPositionListByRequirement(string requirementId)
		{
			return Select(PositionSql + " AND P.SourceID = ? AND P.SourceType = 1 ORDER BY POS.Code", G("SourceID", requirementId));
		}

		/// <summary>培训需求的全部参训员工（含岗位上的员工）。</summary>
		public static DataTable GetAllEmployeeListByRequirment(string requirementid)
		{
			return AllEmployees("SourceID = ? AND SourceType = 1", "P.SourceID = ? AND P.SourceType = 1", G("SourceID", requirementid), G("SourceID2", requirementid));
		}

		public static void DeletePartByClass(string classId, int sourceType)
		{
			Run("DELETE FROM HR_TR_ClassParticipator WHERE SourceID = ? AND SourceType = ?", G("SourceID", classId), P("SourceType", sourceType));
		}

		public static void DeletePartByRequirement(string requirementId)
		{
			Run("DELETE FROM HR_TR_ClassParticipator WHERE SourceID = ? AND SourceType = 1", G("SourceID", requirementId));
		}

		/// <summary>
		/// 培训需求指派的班级（HR_TR_RequirementClass，ApplicantID 为需求）的人数改为需求现有的参训员工数。
		/// </summary>
		public static void UpDateAdviceClass(string requirementId)
		{
			Run(@"UPDATE HR_TR_RequirementClass SET PartNum = (SELECT COUNT(*) FROM HR_TR_ClassParticipator
					WHERE SourceID = ? AND SourceType = 1 AND ParticipatorType = 0) WHERE ApplicantID = ?",
				G("SourceID", requirementId), G("ApplicantID", requirementId));
		}

		/// <summary>活动班级的参训员工。</summary>
		public static DataTable GetEmployeeListByActivityClass(Guid activityClassId)
		{
			return Select(EmployeeSql + " AND P.SourceID = ? ORDER BY E.Code", P("SourceID", activityClassId));
		}

		/// <summary>多个活动班级（ID 以逗号分隔）的参训员工，去重：EM_ID（复制参训人员页以它为键）, EmployeeCode, EmployeeName，
		/// 主岗位的 PositionName、UnitName（复制页的列表所列）。</summary>
		public static DataTable GetDistinctEmployeeListByActivityClassID(string activityClassIds)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(activityClassIds, prams);
			if (prams.Count == 0)
				return Select(EmployeeSql + " AND 1 = 0");
			return Select(@"SELECT DISTINCT E.EM_ID, E.Code AS EmployeeCode, E.Name AS EmployeeName, POS.Name AS PositionName, U.Name AS UnitName
					FROM HR_TR_ClassParticipator P INNER JOIN HM_Employees E ON E.EM_ID = P.Participator
					LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
					LEFT OUTER JOIN ORG_Position POS ON POS.ID = PE.PositionID LEFT OUTER JOIN ORG_Unit U ON U.ID = POS.UnitID
					WHERE P.ParticipatorType = 0 AND P.SourceID IN (" + marks + ") ORDER BY E.Code", prams);
		}

		public static void DeletePartByActivityClass(Guid activityClassId, Guid employeeId)
		{
			Run("DELETE FROM HR_TR_ClassParticipator WHERE SourceID = ? AND Participator = ? AND ParticipatorType = 0",
				P("SourceID", activityClassId), P("Participator", employeeId));
		}

		public static void DeletePartBySourceId(Guid sourceId)
		{
			Run("DELETE FROM HR_TR_ClassParticipator WHERE SourceID = ?", P("SourceID", sourceId));
		}

		public static bool IsExistActivityClassEmployee(Guid activityClassId, Guid employeeId)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_ClassParticipator WHERE SourceID = ? AND Participator = ? AND ParticipatorType = 0",
				P("SourceID", activityClassId), P("Participator", employeeId)) > 0;
		}
	}
}
