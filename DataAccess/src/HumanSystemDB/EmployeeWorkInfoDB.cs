using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职员的工作信息（HM_Em_WorkInfo：Type_ 职员类型、试用期、入职与各项日期、职等、聘用单位、是否储备 FIsReserved）、
	/// 任职（ORG_Position_Employee）与停薪留职（HM_EM_Furlough）。
	/// </summary>
	public class EmployeeWorkInfoDB : RowDB
	{
		public EmployeeWorkInfoDB()
		{
		}

		/// <summary>工作信息（一行；Type_ 与 ProbationTerm 为 byte），含司龄、集团龄、部门龄（年）</summary>
		public static DataTable GetWorkInfo(Guid emid)
		{
			return ByteColumns(Select(@"SELECT W.*,
					CAST(DATE_PART('year', AGE(CURRENT_DATE, W.EnterDate)) AS int) AS ServiceYear,
					CAST(DATE_PART('year', AGE(CURRENT_DATE, W.EnterGroupDate)) AS int) AS GroupServiceYear,
					CAST(DATE_PART('year', AGE(CURRENT_DATE, W.EnterDeptDate)) AS int) AS DeptServiceYear
					FROM HM_Em_WorkInfo W WHERE W.EM_ID = ?", P("EM_ID", emid)), "Type_", "ProbationTerm");
		}

		public static void UpdateDB(Guid emid, byte type, DateTime enterDate, DateTime inDueDate, DateTime inPositionDate, byte probationTerm,
			Guid gradeid, Guid primarypositionid, string employmentUnitName, Guid employmentUnitID, DateTime enterGroupDate, DateTime enterDeptDate,
			DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate, string isReview, DateTime reviewStartDate, DateTime reviewEndDate,
			Guid salaryStandardType)
		{
			DbUtils.RunCommand(@"UPDATE HM_Em_WorkInfo SET Type_ = ?, EnterDate = ?, InDueDate = ?, InPositionDate = ?, ProbationTerm = ?, GradeID = ?,
					EmploymentUnitName = ?, EmploymentUnitID = ?, EnterGroupDate = ?, EnterDeptDate = ?, ReJoinGroupDate = ?, InJobDate = ?,
					FInJobLevelDate = ?, FIsReview = ?, FReviewStartDate = ?, FReviewEndDate = ?, FSLStandardType = ? WHERE EM_ID = ?",
				P("Type_", (int)type), P("EnterDate", enterDate), P("InDueDate", inDueDate), P("InPositionDate", inPositionDate),
				P("ProbationTerm", (int)probationTerm), P("GradeID", gradeid), P("EmploymentUnitName", employmentUnitName),
				P("EmploymentUnitID", employmentUnitID), P("EnterGroupDate", enterGroupDate), P("EnterDeptDate", enterDeptDate),
				P("ReJoinGroupDate", reJoinGroupDate), P("InJobDate", inJobDate), P("FInJobLevelDate", inJobLevelDate), P("FIsReview", string.IsNullOrEmpty(isReview) ? 0 : int.Parse(isReview)),
				P("ReviewStartDate", reviewStartDate), P("ReviewEndDate", reviewEndDate), P("SalaryStandardType", salaryStandardType), P("EM_ID", emid));
			// 主岗为 Guid.Empty 表示不变
			if (primarypositionid != Guid.Empty)
				UpdateEmployeesPrimaryPosition(new ArrayList(new Guid[] { emid }), primarypositionid);
		}

		public static void UpdateTypeDB(Guid emid, byte type)
		{
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET Type_ = ? WHERE EM_ID = ?", P("Type_", (int)type), P("EM_ID", emid));
		}

		public static void UpdateWorkTypeDB(Guid emid, short type)
		{
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET Type_ = ? WHERE EM_ID = ?", P("Type_", (int)type), P("EM_ID", emid));
		}

		public static void UpdateJobLevel(Guid emid, Guid gradeid)
		{
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET GradeID = ? WHERE EM_ID = ?", P("GradeID", gradeid), P("EM_ID", emid));
		}

		/// <summary>职员在某岗位上的职等</summary>
		public static void UpdateJobGradeDB(Guid jobGradeID, Guid positionID, Guid employeeID)
		{
			DbUtils.RunCommand("UPDATE ORG_Position_Employee SET JobGradeID = ? WHERE PositionID = ? AND EmID = ?",
				P("JobGradeID", jobGradeID), P("PositionID", positionID), P("EmID", employeeID));
		}

		/// <summary>职员类型是否计入在岗定编</summary>
		public static bool IsInPositionNumberType(short typeID)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_WorkType WHERE ID = ? AND InPositionNumber = 1", P("ID", (int)typeID)) > 0;
		}

		public static bool IsReservedByEmpId(Guid emid)
		{
			return Count("SELECT COUNT(*) FROM HM_Em_WorkInfo WHERE EM_ID = ? AND FIsReserved = 1", P("EM_ID", emid)) > 0;
		}

		/// <summary>人事的系统参数（t_SystemProfile 的 HR 类）</summary>
		public static void SaveSysParamSetting(string fkey, string fvalue)
		{
			DbUtils.RunCommand("DELETE FROM t_SystemProfile WHERE FCategory = 'HR' AND FKey = ?", P("FKey", fkey));
			DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('HR', ?, ?)", P("FKey", fkey), P("FValue", fvalue));
		}

		/// <summary>设主岗（职员已有主岗时改到新岗位）</summary>
		public static void AddPrimaryPosition(Guid emid, Guid positionid)
		{
			UpdateEmployeesPrimaryPosition(new ArrayList(new Guid[] { emid }), positionid);
		}

		/// <summary>各职员的主岗改为 psid</summary>
		public static void UpdateEmployeesPrimaryPosition(ArrayList al, Guid psid)
		{
			foreach (object id in al)
			{
				Guid emid = id is Guid ? (Guid)id : new Guid(id.ToString());
				int count = Count("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1 AND TempTransferType IS NULL", P("EmID", emid));
				if (count > 0)
					DbUtils.RunCommand("UPDATE ORG_Position_Employee SET PositionID = ? WHERE EmID = ? AND IsPrimary = 1 AND TempTransferType IS NULL",
						P("PositionID", psid), P("EmID", emid));
				else
					DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary, Index_) VALUES (?, ?, ?, 1, 0)",
						P("ID", Guid.NewGuid()), P("EmID", emid), P("PositionID", psid));
			}
		}

		public static void AddPartTimePosition(Guid emid, Guid psid, int isInPositionSetting, int isInUnitCount)
		{
			DbUtils.RunCommand(@"INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary, Index_, IsInludedInPositionSetting, IsInUnitCount)
					VALUES (?, ?, ?, 0, 0, ?, ?)",
				P("ID", Guid.NewGuid()), P("EmID", emid), P("PositionID", psid), P("IsInludedInPositionSetting", isInPositionSetting), P("IsInUnitCount", isInUnitCount));
		}

		/// <summary>删除兼职（逗号分隔的任职行ID）</summary>
		public static void DropPartTimePosition(string rowIds)
		{
			foreach (string id in rowIds.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length > 0)
					DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE ID = ? AND IsPrimary = 0", P("ID", new Guid(trimmed)));
			}
		}

		/// <summary>停薪留职：记下期间与原因，职员状态为停职</summary>
		public static void Furlough(ArrayList al, DateTime fromdate, DateTime todate, string reason)
		{
			foreach (object id in al)
			{
				Guid emid = id is Guid ? (Guid)id : new Guid(id.ToString());
				DbUtils.RunCommand("INSERT INTO HM_EM_Furlough (ID, EM_ID, FromDate, ToDate, Reason) VALUES (?, ?, ?, ?, ?)",
					P("ID", Guid.NewGuid()), P("EM_ID", emid), P("FromDate", fromdate), P("ToDate", todate), P("Reason", reason));
				DbUtils.RunCommand("UPDATE HM_Employees SET Status = 4 WHERE EM_ID = ?", P("EM_ID", emid));
			}
		}

		/// <summary>
		/// 任职历史（岗位、单位、起止日期）；languageIndex 0 简体、1 繁体、2 英文选名称列。
		/// </summary>
		public static DataTable GetPositionHistoryInfo(Guid empID, int languageIndex)
		{
			string nameColumn = languageIndex == 1 ? "COALESCE(P.Name_CHT, P.Name)" : languageIndex == 2 ? "COALESCE(P.Name_En, P.Name)" : "P.Name";
			return Select(@"SELECT H.ID, H.PositionID, " + nameColumn + @" AS PositionName, U.FullName AS UnitName, H.BeginDate, H.EndDate, H.ChangeType
					FROM HM_EM_PositionHistory H LEFT OUTER JOIN ORG_Position P ON P.ID = H.PositionID
					LEFT OUTER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE H.EM_ID = ? ORDER BY H.BeginDate", P("EM_ID", empID));
		}
	}

	/// <summary>
	/// 工作信息的查询。
	/// </summary>
	public class EmployeeWorkInfoDBInfo : RowDB
	{
		public EmployeeWorkInfoDBInfo()
		{
		}

		/// <summary>逗号分隔的职员中，类型计入在岗定编的职员（EM_ID、Name）</summary>
		public DataTable GetInPositionNumberEmp(string empIDs)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			System.Text.StringBuilder marks = new System.Text.StringBuilder();
			foreach (string id in empIDs.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(P("ID" + prams.Count, new Guid(trimmed)));
			}
			if (marks.Length == 0)
				marks.Append("NULL");
			return Select(@"SELECT E.EM_ID, E.Name FROM HM_Employees E INNER JOIN HM_Em_WorkInfo W ON W.EM_ID = E.EM_ID
					INNER JOIN HM_EM_WorkType T ON T.ID = W.Type_ WHERE T.InPositionNumber = 1 AND E.EM_ID IN (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>职员在其他任职行上是否已兼任这一岗位</summary>
		public bool IsExistPartTimePosition(Guid rowId, Guid emid, Guid positionId)
		{
			return Count("SELECT COUNT(*) FROM ORG_Position_Employee WHERE ID <> ? AND EmID = ? AND PositionID = ?",
				P("ID", rowId), P("EmID", emid), P("PositionID", positionId)) > 0;
		}

		public bool IsExistPartTimeByEmpId(Guid emid)
		{
			return Count("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 0", P("EmID", emid)) > 0;
		}

		/// <summary>人事的系统参数（FKey、FValue）</summary>
		public DataTable GetSysParamValue(string fkey)
		{
			return Select("SELECT FKey, FValue FROM t_SystemProfile WHERE FCategory = 'HR' AND FKey = ?", P("FKey", fkey));
		}
	}

	/// <summary>
	/// 工作信息的成批修改。
	/// </summary>
	public class EmployeeWorkInfoDBUpdate : RowDB
	{
		public EmployeeWorkInfoDBUpdate()
		{
		}

		/// <summary>调动：主岗改到新岗位，记下任职历史</summary>
		public void Redeploy(ArrayList al, Guid newpsid, DateTime takeEffectDate, string reason)
		{
			foreach (object id in al)
			{
				Guid emid = id is Guid ? (Guid)id : new Guid(id.ToString());
				Guid oldPosition = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
					"SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1 AND TempTransferType IS NULL", P("EmID", emid)));
				DbUtils.RunCommand("UPDATE HM_EM_PositionHistory SET EndDate = ? WHERE EM_ID = ? AND PositionID = ? AND EndDate IS NULL",
					P("EndDate", takeEffectDate), P("EM_ID", emid), P("PositionID", oldPosition));
				DbUtils.RunCommand("INSERT INTO HM_EM_PositionHistory (ID, EM_ID, PositionID, BeginDate, ChangeType, Reason) VALUES (?, ?, ?, ?, ?, ?)",
					P("ID", Guid.NewGuid()), P("EM_ID", emid), P("PositionID", newpsid), P("BeginDate", takeEffectDate), P("ChangeType", "Redeploy"), P("Reason", reason));
				EmployeeWorkInfoDB.UpdateEmployeesPrimaryPosition(new ArrayList(new Guid[] { emid }), newpsid);
				DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET InPositionDate = ? WHERE EM_ID = ?", P("InPositionDate", takeEffectDate), P("EM_ID", emid));
			}
		}

		public void UpdateEmploymentUnitID(Guid emid, Guid unitID)
		{
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET EmploymentUnitID = ? WHERE EM_ID = ?", P("EmploymentUnitID", unitID), P("EM_ID", emid));
		}
	}

	/// <summary>
	/// 职员的查询（流程中的职员、离职与退休信息、团队）。
	/// 人事流程的业务表（Wf_biz_*Info）中 IsValidStatus = 0 的行为尚在流程中。
	/// </summary>
	public class EmployeeDBInfo : RowDB
	{
		public EmployeeDBInfo()
		{
		}

		private static bool InFlow(string table, Guid emid)
		{
			return Count("SELECT COUNT(*) FROM " + table + " WHERE EM_ID = ? AND IsValidStatus = 0", P("EM_ID", emid)) > 0;
		}

		public bool InDimissionPersons(Guid emid)
		{
			return InFlow("Wf_biz_DimissionInfo", emid);
		}

		public bool InRedployPersons(Guid emid)
		{
			return InFlow("Wf_biz_RedployInfo", emid);
		}

		public bool IsInduePersons(Guid emid)
		{
			return InFlow("Wf_biz_EmployeeIndueInfo", emid);
		}

		/// <summary>职员所在的团队；没有时为 Guid.Empty。</summary>
		public Guid GetTeamID(Guid emid)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(@"SELECT M.UnitID FROM ORG_Unit_Member M INNER JOIN ORG_Unit U ON U.ID = M.UnitID
					WHERE M.EmID = ? AND U.CategoryID = 3 AND U.StatusID = 1", P("EmID", emid)));
		}

		/// <summary>停薪留职已到期、可以复职的职员（EM_ID）</summary>
		public DataTable GetCanCancelFurloughEmIDs()
		{
			return Select(@"SELECT DISTINCT F.EM_ID FROM HM_EM_Furlough F INNER JOIN HM_Employees E ON E.EM_ID = F.EM_ID
					WHERE E.Status = 4 AND F.ToDate <= ?", P("Today", DateTime.Today));
		}

		/// <summary>执行给定的用户查询</summary>
		public DataTable GetUserList(string sql)
		{
			return Select(sql);
		}

		public bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", id)) > 0;
		}

		/// <summary>编码或身份证号相同的职员是否存在</summary>
		public bool Exists(string code, string idCardId)
		{
			return Count("SELECT COUNT(*) FROM HM_Employees WHERE Code = ? OR (IDCardID = ? AND IDCardID <> '')", P("Code", code), P("IDCardID", idCardId)) > 0;
		}

		public DataTable DimissionInfo(Guid id)
		{
			return Select("SELECT * FROM Wf_biz_DimissionInfo WHERE EM_ID = ?", P("EM_ID", id));
		}

		public DataTable RetireInfo(Guid id)
		{
			return Select("SELECT * FROM Wf_biz_RetireInfo WHERE EM_ID = ?", P("EM_ID", id));
		}

		public string DimissionReason(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Reason FROM Wf_biz_DimissionInfo WHERE EM_ID = ? ORDER BY DimissionDate DESC",
				P("EM_ID", id)));
		}

		/// <summary>按编码或身份证号找到的离职职员的离职原因</summary>
		public string DimissionReason(string code, string idCardId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand(@"SELECT D.Reason FROM Wf_biz_DimissionInfo D INNER JOIN HM_Employees E ON E.EM_ID = D.EM_ID
					WHERE E.Code = ? OR (E.IDCardID = ? AND E.IDCardID <> '') ORDER BY D.DimissionDate DESC", P("Code", code), P("IDCardID", idCardId)));
		}
	}

	/// <summary>
	/// 职员的成批修改。
	/// </summary>
	public class EmployeeDBUpdate : RowDB
	{
		public EmployeeDBUpdate()
		{
		}

		/// <summary>职员的任职按职员类型是否计入岗位定编</summary>
		public void UpdatePositionSettingByEmpType(Guid emId, short type)
		{
			DbUtils.RunCommand(@"UPDATE ORG_Position_Employee SET IsInludedInPositionSetting =
					(SELECT InPositionNumber FROM HM_EM_WorkType WHERE ID = ?) WHERE EmID = ?", P("ID", (int)type), P("EmID", emId));
		}

		/// <summary>内部招聘：职员报名招聘活动中的岗位（HR_RC_InsideApply）</summary>
		public void RecruitInside(Guid emid, Guid psid, string companycode, Guid unitid, Guid activityid)
		{
			DbUtils.RunCommand(@"INSERT INTO HR_RC_InsideApply (ID, EM_ID, PositionID, CompanyCode, UnitID, ActivityID, ApplyDate, Status)
					VALUES (?, ?, ?, ?, ?, ?, ?, 0)",
				P("ID", Guid.NewGuid()), P("EM_ID", emid), P("PositionID", psid), P("CompanyCode", companycode), P("UnitID", unitid),
				P("ActivityID", activityid), P("ApplyDate", DateTime.Now));
		}

		/// <summary>内部招聘（同一活动中已报名时改报新岗位）</summary>
		public void RecruitInside2(Guid emid, Guid psid, string companycode, Guid unitid, Guid activityid)
		{
			DbUtils.RunCommand("DELETE FROM HR_RC_InsideApply WHERE EM_ID = ? AND ActivityID = ?", P("EM_ID", emid), P("ActivityID", activityid));
			RecruitInside(emid, psid, companycode, unitid, activityid);
		}
	}
}
