using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.EvateSystemDB
{
	#region 考核单位（BM_CheckUnit）、成员（BM_CheckedEmp）、评分等级（BM_Ev_ScoreSet）

	/// <summary>
	/// 考核单位的读取；评分等级（EvalScore）的各列也在此读取。
	/// </summary>
	public class CheckUnitDBInfo : EvateDB
	{
		public CheckUnitDBInfo() : base("BM_CheckUnit")
		{
		}

		public string GetName(Guid id) { return GetString(id, "Name"); }
		public string GetCategory(Guid id) { return GetString(id, "Category"); }
		public Guid GetOrgFrameWorkID(Guid id) { return GetGuid(id, "OrgFrameworkID"); }
		public Guid GetPrincipalID(Guid id) { return GetGuid(id, "PrincipalID"); }

		/// <summary>
		/// 当前成员（未调出）的职员 ID（ID 列）。
		/// </summary>
		public DataTable GetMembers(Guid id)
		{
			return Select("SELECT EmpID AS ID FROM BM_CheckedEmp WHERE CheckUnitID = ? AND OutDate IS NULL ORDER BY InDate", P("CheckUnitID", id));
		}

		public DataTable GetTargetPeriods(Guid id)
		{
			return Select("SELECT ID FROM BM_TargetPeriod WHERE CheckUnitID = ? ORDER BY StartTime", P("CheckUnitID", id));
		}

		public DataTable GetEvaluationPeriods(Guid id)
		{
			return Select(@"SELECT E.ID FROM BM_EvatePeriod E INNER JOIN BM_TargetPeriod T ON T.ID = E.TargetPeriodID
				WHERE T.CheckUnitID = ? ORDER BY T.StartTime", P("CheckUnitID", id));
		}

		public DataTable GetPlanPeriods(Guid id)
		{
			return Select("SELECT ID FROM BM_PlanPeriod WHERE CheckUnitID = ? ORDER BY StartTime", P("CheckUnitID", id));
		}

		/// <summary>
		/// 编码（组织编码）以 code 开头的考核单位。
		/// </summary>
		public DataTable GetCheckUnits(string code)
		{
			return Select("SELECT ID FROM BM_CheckUnit WHERE Code LIKE ? ORDER BY Code, Name", P("Code", (code == null ? "" : code) + "%"));
		}

		/// <summary>
		/// 考核单位所属的组织架构（ID 列）。
		/// </summary>
		public DataTable GetFrameworks()
		{
			return Select("SELECT DISTINCT OrgFrameworkID AS ID FROM BM_CheckUnit WHERE OrgFrameworkID IS NOT NULL");
		}

		/// <summary>
		/// 同一编码下同名的考核单位；没有时为 Guid.Empty。
		/// </summary>
		public Guid HasName(string name, string code)
		{
			return ScalarGuid("SELECT ID FROM BM_CheckUnit WHERE Name = ? AND Code = ?", P("Name", name), P("Code", code));
		}

		/// <summary>
		/// 职员在某日所在的考核单位：调入不晚于该日、未调出或调出晚于该日。
		/// </summary>
		public Guid GetCheckUnitID(Guid empid, DateTime date)
		{
			return ScalarGuid(@"SELECT CheckUnitID FROM BM_CheckedEmp WHERE EmpID = ?
				AND (InDate IS NULL OR InDate <= ?) AND (OutDate IS NULL OR OutDate > ?) ORDER BY InDate DESC",
				P("EmpID", empid), P("InDate", date), P("OutDate", date));
		}

		#region 评分等级

		public DataTable GetEvalScoreList(Guid unitid)
		{
			return Select("SELECT ID FROM BM_Ev_ScoreSet WHERE UnitID = ? ORDER BY SelectNum", P("UnitID", unitid));
		}

		/// <summary>
		/// 序号不小于 num 的等级，按序号。
		/// </summary>
		public DataTable GetMaxNums(Guid unitid, int num)
		{
			return Select("SELECT ID FROM BM_Ev_ScoreSet WHERE UnitID = ? AND SelectNum >= ? ORDER BY SelectNum", P("UnitID", unitid), P("SelectNum", num));
		}

		private object ScoreValue(Guid id, string column)
		{
			object value = DbUtils.RunScalarCommand("SELECT " + column + " FROM BM_Ev_ScoreSet WHERE ID = ?", P("ID", id));
			return value == null ? DBNull.Value : value;
		}

		public Guid GetUnitID(Guid id) { return DbUtils.GetGuidValue(ScoreValue(id, "UnitID")); }
		public string GetSelectName(Guid id) { return DbUtils.GetStringValue(ScoreValue(id, "SelectName")); }
		public decimal GetSelectPercent(Guid id) { return DbUtils.GetDecimalValue(ScoreValue(id, "SelectPercent"), 0m); }
		public int GetSelectNum(Guid id) { return DbUtils.GetInt32Value(ScoreValue(id, "SelectNum"), 0); }

		#endregion
	}

	public class CheckUnitDBUpdate : EvateDB
	{
		public CheckUnitDBUpdate() : base("BM_CheckUnit")
		{
		}

		public void SetCheckUnitName(Guid id, string value) { Set(id, "Name", P("Name", value)); }
		public void SetCheckUnitCategory(Guid id, string value) { Set(id, "Category", P("Category", value)); }
		public void SetPrincipalID(Guid id, Guid value) { Set(id, "PrincipalID", P("PrincipalID", value)); }

		public Guid CreateCheckUnit(string name, string category, Guid orgframeworkid, string code)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_CheckUnit (ID, Name, Category, OrgFrameworkID, Code) VALUES (?, ?, ?, ?, ?)",
				P("ID", id), P("Name", name), P("Category", category), P("OrgFrameworkID", orgframeworkid), P("Code", code));
			return id;
		}

		/// <summary>
		/// 删除考核单位及其成员与评分等级。
		/// </summary>
		public void DropCheckUnit(Guid checkunitid)
		{
			DbUtils.RunCommand("DELETE FROM BM_CheckedEmp WHERE CheckUnitID = ?", P("CheckUnitID", checkunitid));
			DbUtils.RunCommand("DELETE FROM BM_Ev_ScoreSet WHERE UnitID = ?", P("UnitID", checkunitid));
			DeleteRow(checkunitid);
		}

		/// <summary>
		/// 调入：自今日起为成员。
		/// </summary>
		public void AddMember(Guid checkid, Guid empid)
		{
			DbUtils.RunCommand("INSERT INTO BM_CheckedEmp (ID, CheckUnitID, EmpID, InDate) VALUES (?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("CheckUnitID", checkid), P("EmpID", empid), P("InDate", DateTime.Today));
		}

		public void DeleteMember(Guid checkid, Guid empid)
		{
			DbUtils.RunCommand("DELETE FROM BM_CheckedEmp WHERE CheckUnitID = ? AND EmpID = ?", P("CheckUnitID", checkid), P("EmpID", empid));
		}

		public void DeleteMembers(Guid checkid)
		{
			DbUtils.RunCommand("DELETE FROM BM_CheckedEmp WHERE CheckUnitID = ?", P("CheckUnitID", checkid));
		}

		/// <summary>
		/// 调出：结束职员在该单位的当前成员关系。
		/// </summary>
		public void UpdateOutDate(Guid empid, Guid unitid, DateTime date)
		{
			DbUtils.RunCommand("UPDATE BM_CheckedEmp SET OutDate = ? WHERE EmpID = ? AND CheckUnitID = ? AND OutDate IS NULL",
				P("OutDate", date), P("EmpID", empid), P("CheckUnitID", unitid));
		}

		#region 评分等级

		private void SetScore(Guid id, string column, IDbDataParameter value)
		{
			DbUtils.RunCommand("UPDATE BM_Ev_ScoreSet SET " + column + " = ? WHERE ID = ?", value, P("ID", id));
		}

		public void SetSelectName(Guid id, string value) { SetScore(id, "SelectName", P("SelectName", value)); }
		public void SetSelectPercent(Guid id, decimal value) { SetScore(id, "SelectPercent", P("SelectPercent", value)); }
		public void SetSelectNum(Guid id, int value) { SetScore(id, "SelectNum", P("SelectNum", value)); }

		/// <summary>
		/// 新等级排在最后。
		/// </summary>
		public Guid AddEvalScore(Guid unitid)
		{
			Guid id = Guid.NewGuid();
			int nextSelectNum = Count("SELECT COALESCE(MAX(SelectNum), 0) FROM BM_Ev_ScoreSet WHERE UnitID = ?", P("UnitID", unitid)) + 1;
			DbUtils.RunCommand("INSERT INTO BM_Ev_ScoreSet (ID, UnitID, SelectName, SelectPercent, SelectNum) VALUES (?, ?, ?, ?, ?)",
				P("ID", id), P("UnitID", unitid), P("SelectName", ""), P("SelectPercent", 0m), P("SelectNum", nextSelectNum));
			return id;
		}

		#endregion
	}

	/// <summary>
	/// 考核成员：以职员 ID 标识。
	/// </summary>
	public class CheckMemberDBInfo : EvateDB
	{
		public CheckMemberDBInfo() : base("BM_CheckedEmp")
		{
		}

		public string GetName(Guid empid)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", empid)));
		}

		public Guid GetCheckUnitID(Guid empid)
		{
			return GetEmpCheckUnitID(empid);
		}

		public Guid GetEmpCheckUnitID(Guid empid)
		{
			return ScalarGuid("SELECT CheckUnitID FROM BM_CheckedEmp WHERE EmpID = ? AND OutDate IS NULL ORDER BY InDate DESC", P("EmpID", empid));
		}

		public DataTable GetAllMembers()
		{
			return Select("SELECT DISTINCT EmpID AS ID FROM BM_CheckedEmp WHERE OutDate IS NULL");
		}

		public bool IsCheckMember(Guid empid)
		{
			return Count("SELECT COUNT(*) FROM BM_CheckedEmp WHERE EmpID = ? AND OutDate IS NULL", P("EmpID", empid)) > 0;
		}
	}

	#endregion

	#region 目标周期（BM_TargetPeriod）与计划周期（BM_PlanPeriod）

	/// <summary>
	/// 考核单位下按开始日期首尾相接的周期（目标周期、计划周期共用）。
	/// </summary>
	public abstract class UnitPeriodDBInfo : EvateDB
	{
		protected UnitPeriodDBInfo(string tableName) : base(tableName)
		{
		}

		public Guid GetCheckUnitID(Guid id) { return GetGuid(id, "CheckUnitID"); }
		public int GetPeriod(Guid id) { return GetInt32(id, "Period"); }
		public short GetPeriodType(Guid id) { return GetInt16(id, "PeriodType"); }
		public DateTime GetStartTime(Guid id) { return GetDateTime(id, "StartTime"); }
		public short GetMode(Guid id) { return GetInt16(id, "Mode"); }

		public Guid GetLastPeriodID(Guid checkid)
		{
			return ScalarGuid("SELECT ID FROM " + m_tableName + " WHERE CheckUnitID = ? ORDER BY StartTime DESC", P("CheckUnitID", checkid));
		}

		public Guid GetPrePeriod(Guid checkid, DateTime starttime)
		{
			return ScalarGuid("SELECT ID FROM " + m_tableName + " WHERE CheckUnitID = ? AND StartTime < ? ORDER BY StartTime DESC",
				P("CheckUnitID", checkid), P("StartTime", starttime));
		}

		public Guid GetNextPeriod(Guid checkid, DateTime starttime)
		{
			return ScalarGuid("SELECT ID FROM " + m_tableName + " WHERE CheckUnitID = ? AND StartTime > ? ORDER BY StartTime",
				P("CheckUnitID", checkid), P("StartTime", starttime));
		}

		/// <summary>
		/// 开始日期晚于 starttime 的各周期，按开始日期。
		/// </summary>
		public DataTable GetLastLogs(Guid checkid, DateTime starttime)
		{
			return Select("SELECT ID FROM " + m_tableName + " WHERE CheckUnitID = ? AND StartTime > ? ORDER BY StartTime",
				P("CheckUnitID", checkid), P("StartTime", starttime));
		}

		/// <summary>
		/// 是否有状态为 status1 或 status2 的周期。
		/// </summary>
		public bool HasActivate(Guid checkid, short status1, short status2)
		{
			return Count("SELECT COUNT(*) FROM " + m_tableName + " WHERE CheckUnitID = ? AND (Status = ? OR Status = ?)",
				P("CheckUnitID", checkid), P("Status", status1), P("Status", status2)) > 0;
		}
	}

	public abstract class UnitPeriodDBUpdate : EvateDB
	{
		protected UnitPeriodDBUpdate(string tableName) : base(tableName)
		{
		}

		public void SetPeriod(Guid id, int value) { Set(id, "Period", P("Period", value)); }
		public void SetPeriodType(Guid id, short value) { Set(id, "PeriodType", P("PeriodType", value)); }
		public void SetStartTime(Guid id, DateTime value) { Set(id, "StartTime", P("StartTime", value)); }
		public void SetMode(Guid id, short value) { Set(id, "Mode", P("Mode", value)); }
		public void SetStatus(Guid id, short value) { Set(id, "Status", P("Status", value)); }

		protected Guid Create(Guid checkid, int period, short type, DateTime starttime, short mode, short status)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO " + m_tableName + " (ID, CheckUnitID, Period, PeriodType, StartTime, Mode, Status) VALUES (?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), P("CheckUnitID", checkid), P("Period", period), P("PeriodType", type), P("StartTime", starttime), P("Mode", mode), P("Status", status));
			return id;
		}
	}

	public class TargetPeriodDBInfo : UnitPeriodDBInfo
	{
		public TargetPeriodDBInfo() : base("BM_TargetPeriod")
		{
		}

		/// <summary>
		/// 目标周期对应的评估周期。
		/// </summary>
		public Guid GetEvatePeriodID(Guid id)
		{
			return ScalarGuid("SELECT ID FROM BM_EvatePeriod WHERE TargetPeriodID = ?", P("TargetPeriodID", id));
		}
	}

	public class TargetPeriodDBUpdate : UnitPeriodDBUpdate
	{
		public TargetPeriodDBUpdate() : base("BM_TargetPeriod")
		{
		}

		/// <summary>
		/// 新增目标周期及其评估周期（状态 evatestatus）：评估自目标周期结束的次日开始（BaseLine 1），
		/// 与门面以 EndTime.AddDays(1) 设定的开始日期一致。
		/// </summary>
		public Guid CreateTargetPeriod(Guid checkid, int period, short type, DateTime starttime, short mode, short status, short evatestatus)
		{
			Guid id = Create(checkid, period, type, starttime, mode, status);
			DbUtils.RunCommand("INSERT INTO BM_EvatePeriod (ID, TargetPeriodID, BaseLine, AlertLine, CheckMode, Status) VALUES (?, ?, 1, 0, 0, ?)",
				P("ID", Guid.NewGuid()), P("TargetPeriodID", id), P("Status", evatestatus));
			return id;
		}

		public void DeleteTargetPeriod(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM BM_EvatePeriod WHERE TargetPeriodID = ?", P("TargetPeriodID", id));
			DeleteRow(id);
		}
	}

	public class PlanPeriodDBInfo : UnitPeriodDBInfo
	{
		public PlanPeriodDBInfo() : base("BM_PlanPeriod")
		{
		}

		/// <summary>
		/// 考核单位在某时所处的计划周期：开始日期不晚于该时的最后一个。
		/// </summary>
		public Guid GetPeriod(Guid unitid, DateTime currenttime)
		{
			return ScalarGuid("SELECT ID FROM BM_PlanPeriod WHERE CheckUnitID = ? AND StartTime <= ? ORDER BY StartTime DESC",
				P("CheckUnitID", unitid), P("StartTime", currenttime));
		}
	}

	public class PlanPeriodDBUpdate : UnitPeriodDBUpdate
	{
		public PlanPeriodDBUpdate() : base("BM_PlanPeriod")
		{
		}

		public Guid CreatePlanPeriod(Guid checkid, int period, short type, DateTime starttime, short mode, short status)
		{
			return Create(checkid, period, type, starttime, mode, status);
		}

		public void DeletePlanPeriod(Guid id)
		{
			DeleteRow(id);
		}
	}

	#endregion

	#region 评估周期（BM_EvatePeriod）、评估（BM_Evaluation）、审批明细（BM_EvDetail）

	public class EvaluationPeriodDBInfo : EvateDB
	{
		public EvaluationPeriodDBInfo() : base("BM_EvatePeriod")
		{
		}

		public Guid GetTargetPeriodID(Guid id) { return GetGuid(id, "TargetPeriodID"); }
		public Guid GetFlowID(Guid id) { return GetGuid(id, "FlowID"); }
		public int GetBaseLine(Guid id) { return GetInt32(id, "BaseLine"); }
		public int GetAlertLine(Guid id) { return GetInt32(id, "AlertLine"); }
		public short GetCheckMode(Guid id) { return GetInt16(id, "CheckMode"); }
		public short GetStatus(Guid id) { return GetInt16(id, "Status"); }
	}

	public class EvaluationPeriodDBUpdate : EvateDB
	{
		public EvaluationPeriodDBUpdate() : base("BM_EvatePeriod")
		{
		}

		public void SetFlow(Guid id, Guid value) { Set(id, "FlowID", P("FlowID", value)); }
		public void SetStartTime(Guid id, DateTime value) { Set(id, "StartTime", P("StartTime", value)); }
		public void SetBaseLine(Guid id, int value) { Set(id, "BaseLine", P("BaseLine", value)); }
		public void SetAlertLine(Guid id, int value) { Set(id, "AlertLine", P("AlertLine", value)); }
		public void SetCheckMode(Guid id, short value) { Set(id, "CheckMode", P("CheckMode", value)); }
		public void SetStatus(Guid id, short value) { Set(id, "Status", P("Status", value)); }
	}

	public class EvaluationDBInfo : EvateDB
	{
		public EvaluationDBInfo() : base("BM_Evaluation")
		{
		}

		public Guid GetEmpID(Guid id) { return GetGuid(id, "EmpID"); }
		public Guid GetEvatePeriodID(Guid id) { return GetGuid(id, "EvatePeriodID"); }
		public Guid GetFlowInstanceID(Guid id) { return GetGuid(id, "FlowInstanceID"); }
		public string GetLocation(Guid id) { return GetString(id, "Location"); }
		public decimal GetScore(Guid id) { return GetDecimal(id, "Score"); }
		public short GetStatus(Guid id) { return GetInt16(id, "Status"); }

		public Guid GetEvaluationID(Guid empid, Guid evateperiodid)
		{
			return ScalarGuid("SELECT ID FROM BM_Evaluation WHERE EmpID = ? AND EvatePeriodID = ?", P("EmpID", empid), P("EvatePeriodID", evateperiodid));
		}

		public bool HasEvaluation(Guid empid, Guid evateperiodid)
		{
			return GetEvaluationID(empid, evateperiodid) != Guid.Empty;
		}

		public DataTable GetEvaluationList(Guid empid)
		{
			return Select(@"SELECT V.ID FROM BM_Evaluation V LEFT JOIN BM_EvatePeriod E ON E.ID = V.EvatePeriodID
				LEFT JOIN BM_TargetPeriod T ON T.ID = E.TargetPeriodID WHERE V.EmpID = ? ORDER BY T.StartTime", P("EmpID", empid));
		}
	}

	public class EvaluationDBUpdate : EvateDB
	{
		public EvaluationDBUpdate() : base("BM_Evaluation")
		{
		}

		public void SetFlowInstanceID(Guid id, Guid value) { Set(id, "FlowInstanceID", P("FlowInstanceID", value)); }
		public void SetLocation(Guid id, string value) { Set(id, "Location", P("Location", value)); }
		public void SetScore(Guid id, decimal value) { Set(id, "Score", P("Score", value)); }
		public void SetStatus(Guid id, short value) { Set(id, "Status", P("Status", value)); }

		/// <summary>
		/// 新评估：未启动、0 分。
		/// </summary>
		public void AddEvaluation(Guid empid, Guid evateperiodid)
		{
			DbUtils.RunCommand("INSERT INTO BM_Evaluation (ID, EmpID, EvatePeriodID, Score, Status) VALUES (?, ?, ?, 0, 0)",
				P("ID", Guid.NewGuid()), P("EmpID", empid), P("EvatePeriodID", evateperiodid));
		}

		public void DelEvaluation(Guid empid, Guid evateperiodid)
		{
			DbUtils.RunCommand("DELETE FROM BM_Evaluation WHERE EmpID = ? AND EvatePeriodID = ?", P("EmpID", empid), P("EvatePeriodID", evateperiodid));
		}
	}

	public class EvDetailDBInfo : EvateDB
	{
		public EvDetailDBInfo() : base("BM_EvDetail")
		{
		}

		public Guid GetHandlerID(Guid id) { return GetGuid(id, "HandlerID"); }
		public string GetIdea(Guid id) { return GetString(id, "Idea"); }
		public int GetNodeStatus(Guid id) { return GetInt32(id, "NodeStatus"); }

		public DataTable GetEvDetails(Guid mainId)
		{
			return Select("SELECT ID FROM BM_EvDetail WHERE MainID = ? ORDER BY HandleTime", P("MainID", mainId));
		}
	}

	#endregion

	#region 计划（BM_Plan）

	public class PlanDBInfo : EvateDB
	{
		public PlanDBInfo() : base("BM_Plan")
		{
		}

		public Guid GetPlanPeriodID(Guid id) { return GetGuid(id, "PlanPeriodID"); }
		public Guid GetEmployeeID(Guid id) { return GetGuid(id, "EmpID"); }
		public Guid GetFillerID(Guid id) { return GetGuid(id, "FillerID"); }
		public string GetContentSelf(Guid id) { return GetString(id, "ContentSelf"); }
		public string GetContentTop(Guid id) { return GetString(id, "ContentTop"); }
		public string GetWorkReal(Guid id) { return GetString(id, "WorkReal"); }
		public string GetWorkSupply(Guid id) { return GetString(id, "WorkSupply"); }
		public string GetSuperiorMean(Guid id) { return GetString(id, "SuperiorMean"); }

		public Guid GetPlan(Guid empid, Guid periodid)
		{
			return ScalarGuid("SELECT ID FROM BM_Plan WHERE EmpID = ? AND PlanPeriodID = ?", P("EmpID", empid), P("PlanPeriodID", periodid));
		}
	}

	public class PlanDBUpdate : EvateDB
	{
		public PlanDBUpdate() : base("BM_Plan")
		{
		}

		public void SetContentSelf(Guid id, string value) { Set(id, "ContentSelf", P("ContentSelf", value)); }
		public void SetContentTop(Guid id, string value) { Set(id, "ContentTop", P("ContentTop", value)); }
		public void SetWorkReal(Guid id, string value) { Set(id, "WorkReal", P("WorkReal", value)); }
		public void SetWorkSupply(Guid id, string value) { Set(id, "WorkSupply", P("WorkSupply", value)); }
		public void SetSuperiorMean(Guid id, string value) { Set(id, "SuperiorMean", P("SuperiorMean", value)); }

		public Guid CreatePlan(Guid periodid, Guid empid, Guid fillerid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_Plan (ID, PlanPeriodID, EmpID, FillerID, LogTime) VALUES (?, ?, ?, ?, ?)",
				P("ID", id), P("PlanPeriodID", periodid), P("EmpID", empid), P("FillerID", fillerid), P("LogTime", DateTime.Now));
			return id;
		}
	}

	#endregion

	#region 民主评议：被评议（BM_D_Appraised）、评议周期（BM_D_CheckPeriod）、考核对象（BM_D_CheckObject）、反馈（BM_D_FeedbackLog、BM_D_FeedbackStatus）

	public class DemocracyAppraisedDBInfo : EvateDB
	{
		public DemocracyAppraisedDBInfo() : base("BM_D_Appraised")
		{
		}

		public Guid GetCheckUnitID(Guid id) { return GetGuid(id, "CheckUnitID"); }
		public Guid GetPaperID(Guid id) { return GetGuid(id, "PaperID"); }
		public string GetCheckName(Guid id) { return GetString(id, "CheckName"); }
		public decimal GetWeightPrecent(Guid id) { return GetDecimal(id, "WeightPrecent"); }
		public DateTime GetStartTime(Guid id) { return GetDateTime(id, "StartTime"); }
		public DateTime GetStopTime(Guid id) { return GetDateTime(id, "StopTime"); }

		/// <summary>
		/// 公司（组织编码 code）的民主评议，按建立日期。
		/// </summary>
		public DataTable GetDemocracyAppraiseds(string code)
		{
			return Select(@"SELECT A.ID FROM BM_D_Appraised A INNER JOIN ORG_Unit U ON U.ID = A.CompanyID
				WHERE U.Code = ? ORDER BY A.CreateDate", P("Code", code));
		}

		/// <summary>
		/// 公司在 cdate 及以前建立的最后一次民主评议。
		/// </summary>
		public Guid GetLastDemocracyAppraisedID(string code, DateTime cdate)
		{
			return ScalarGuid(@"SELECT A.ID FROM BM_D_Appraised A INNER JOIN ORG_Unit U ON U.ID = A.CompanyID
				WHERE U.Code = ? AND A.CreateDate <= ? ORDER BY A.CreateDate DESC", P("Code", code), P("CreateDate", cdate));
		}
	}

	public class DemocracyAppraisedDBUpdate : EvateDB
	{
		public DemocracyAppraisedDBUpdate() : base("BM_D_Appraised")
		{
		}

		public void SetWeightPrecent(Guid id, decimal value) { Set(id, "WeightPrecent", P("WeightPrecent", value)); }
		public void SetStartTime(Guid id, DateTime value) { Set(id, "StartTime", P("StartTime", value)); }
		public void SetStopTime(Guid id, DateTime value) { Set(id, "StopTime", P("StopTime", value)); }

		public Guid AddDemocracyAppraised(Guid companyId, string checkname, Guid checkunitid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_D_Appraised (ID, CompanyID, CheckName, CheckUnitID, WeightPrecent, CreateDate) VALUES (?, ?, ?, ?, 0, ?)",
				P("ID", id), P("CompanyID", companyId), P("CheckName", checkname), P("CheckUnitID", checkunitid), P("CreateDate", DateTime.Now));
			return id;
		}

		public Guid AddDemocracyAppraised(Guid companyId, string checkname)
		{
			return AddDemocracyAppraised(companyId, checkname, Guid.Empty);
		}
	}

	public class D_CheckPeriodDBInfo : EvateDB
	{
		public D_CheckPeriodDBInfo() : base("BM_D_CheckPeriod")
		{
		}

		public Guid GetAppraisedID(Guid id) { return GetGuid(id, "AppraisedID"); }
		public Guid GetTargetPeriodID(Guid id) { return GetGuid(id, "TargetPeriodID"); }

		public DataTable GetD_CheckPeriodList(Guid appraisedid)
		{
			return Select(@"SELECT D.ID FROM BM_D_CheckPeriod D LEFT JOIN BM_TargetPeriod T ON T.ID = D.TargetPeriodID
				WHERE D.AppraisedID = ? ORDER BY T.StartTime", P("AppraisedID", appraisedid));
		}
	}

	public class D_CheckPeriodDBUpdate : EvateDB
	{
		public D_CheckPeriodDBUpdate() : base("BM_D_CheckPeriod")
		{
		}

		public Guid AddD_CheckPeriod(Guid appraisedid, Guid periodid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_D_CheckPeriod (ID, AppraisedID, TargetPeriodID) VALUES (?, ?, ?)",
				P("ID", id), P("AppraisedID", appraisedid), P("TargetPeriodID", periodid));
			return id;
		}
	}

	public class D_CheckObjectDBInfo : EvateDB
	{
		public D_CheckObjectDBInfo() : base("BM_D_CheckObject")
		{
		}

		public Guid GetAppraisedID(Guid id) { return GetGuid(id, "AppraisedID"); }
		public Guid GetEmpID(Guid id) { return GetGuid(id, "EmpID"); }
		public short GetFeedbackStatus(Guid id) { return GetInt16(id, "FeedbackStatus"); }
		public decimal GetScore(Guid id) { return GetDecimal(id, "Score"); }

		/// <summary>
		/// 职员是否为此考核对象的评议人（有未取消的反馈状态）。
		/// </summary>
		public bool GetRightStatus(Guid id, Guid empid)
		{
			return Count("SELECT COUNT(*) FROM BM_D_FeedbackStatus WHERE D_CheckObjectID = ? AND EmpID = ? AND RightStatus <> -1",
				P("D_CheckObjectID", id), P("EmpID", empid)) > 0;
		}

		public DataTable GetD_CheckObjects(Guid appraisedid)
		{
			return Select("SELECT ID FROM BM_D_CheckObject WHERE AppraisedID = ?", P("AppraisedID", appraisedid));
		}

		public Guid GetCheckObjectID(Guid appraisedid, Guid empid)
		{
			return ScalarGuid("SELECT ID FROM BM_D_CheckObject WHERE AppraisedID = ? AND EmpID = ?", P("AppraisedID", appraisedid), P("EmpID", empid));
		}
	}

	public class D_CheckObjectDBUpdate : EvateDB
	{
		public D_CheckObjectDBUpdate() : base("BM_D_CheckObject")
		{
		}

		public void SetFeedbackStatus(Guid id, short value) { Set(id, "FeedbackStatus", P("FeedbackStatus", value)); }
		public void SetScore(Guid id, decimal value) { Set(id, "Score", P("Score", value)); }

		/// <summary>
		/// 新考核对象：无反馈、0 分。
		/// </summary>
		public Guid AddD_CheckObject(Guid appraisedid, Guid empid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_D_CheckObject (ID, AppraisedID, EmpID, FeedbackStatus, Score) VALUES (?, ?, ?, 0, 0)",
				P("ID", id), P("AppraisedID", appraisedid), P("EmpID", empid));
			return id;
		}
	}

	public class D_FeedbackLogDBInfo : EvateDB
	{
		public D_FeedbackLogDBInfo() : base("BM_D_FeedbackLog")
		{
		}

		public Guid GetCheckObjectID(Guid id) { return GetGuid(id, "D_CheckObjectID"); }
		public decimal GetScore(Guid id) { return GetDecimal(id, "Score"); }
		public string GetMean(Guid id) { return GetString(id, "Mean"); }

		/// <summary>
		/// 反馈所用问卷在考核对象上的权重。
		/// </summary>
		public decimal GetWeight(Guid id)
		{
			return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(@"SELECT P.Weight FROM BM_D_FeedbackLog L
				INNER JOIN BM_D_ObjectPaper P ON P.ID = L.D_ObjectPaperID WHERE L.ID = ?", P("ID", id)), 0m);
		}

		public DataTable GetD_FeedbackLogList(Guid objectid)
		{
			return Select("SELECT ID FROM BM_D_FeedbackLog WHERE D_CheckObjectID = ?", P("D_CheckObjectID", objectid));
		}
	}

	public class D_FeedbackLogDBUpdate : EvateDB
	{
		public D_FeedbackLogDBUpdate() : base("BM_D_FeedbackLog")
		{
		}

		public void SetScore(Guid id, decimal value) { Set(id, "Score", P("Score", value)); }
		public void SetMean(Guid id, string value) { Set(id, "Mean", P("Mean", value)); }

		public Guid AddD_FeedbackLog(Guid objectid, Guid objectpaperid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_D_FeedbackLog (ID, D_CheckObjectID, D_ObjectPaperID, Score) VALUES (?, ?, ?, 0)",
				P("ID", id), P("D_CheckObjectID", objectid), P("D_ObjectPaperID", objectpaperid));
			return id;
		}
	}

	/// <summary>
	/// 反馈状态：SubmitStatus 0 未提交、1 已提交；RightStatus -1 已取消。
	/// </summary>
	public class D_FeedbackStatusDBInfo : EvateDB
	{
		public D_FeedbackStatusDBInfo() : base("BM_D_FeedbackStatus")
		{
		}

		public Guid GetCheckObjectID(Guid id) { return GetGuid(id, "D_CheckObjectID"); }
		public Guid GetEmpID(Guid id) { return GetGuid(id, "EmpID"); }
		public short GetSubmitStatus(Guid id) { return GetInt16(id, "SubmitStatus"); }
		public int GetRightStatus(Guid id) { return GetInt32(id, "RightStatus"); }

		/// <summary>
		/// 未取消的反馈状态。
		/// </summary>
		public DataTable GetD_FeedbackStatusList(Guid objectid)
		{
			return GetD_FeedbackStatusList(objectid, false);
		}

		/// <summary>
		/// alllog 时含已取消的。
		/// </summary>
		public DataTable GetD_FeedbackStatusList(Guid objectid, bool alllog)
		{
			return Select("SELECT ID FROM BM_D_FeedbackStatus WHERE D_CheckObjectID = ?" + (alllog ? "" : " AND RightStatus <> -1"),
				P("D_CheckObjectID", objectid));
		}

		public Guid GetFeedbackStatusID(Guid objectid, Guid empid)
		{
			return ScalarGuid("SELECT ID FROM BM_D_FeedbackStatus WHERE D_CheckObjectID = ? AND EmpID = ?", P("D_CheckObjectID", objectid), P("EmpID", empid));
		}

		public Guid GetFeedbackStatusID(Guid objectid, Guid empid, Guid objectpaperid)
		{
			return ScalarGuid("SELECT ID FROM BM_D_FeedbackStatus WHERE D_CheckObjectID = ? AND EmpID = ? AND D_ObjectPaperID = ?",
				P("D_CheckObjectID", objectid), P("EmpID", empid), P("D_ObjectPaperID", objectpaperid));
		}
	}

	public class D_FeedbackStatusDBUpdate : EvateDB
	{
		public D_FeedbackStatusDBUpdate() : base("BM_D_FeedbackStatus")
		{
		}

		public void SetSubmitStatus(Guid id, short value) { Set(id, "SubmitStatus", P("SubmitStatus", value)); }
		public void SetRightStatus(Guid id, int value) { Set(id, "RightStatus", P("RightStatus", value)); }

		public Guid AddD_FeedbackStatus(Guid objectid, Guid empid, Guid objectpaperid)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO BM_D_FeedbackStatus (ID, D_CheckObjectID, EmpID, D_ObjectPaperID, SubmitStatus, RightStatus) VALUES (?, ?, ?, ?, 0, 0)",
				P("ID", id), P("D_CheckObjectID", objectid), P("EmpID", empid), P("D_ObjectPaperID", objectpaperid));
			return id;
		}
	}

	#endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.EvateSystemDB
{
	/// <summary>
	/// 工作目标（BM_Target：职员、目标周期、内容、权重）。
	/// </summary>
	public class TargetDBInfo : EvateDB
	{
		public TargetDBInfo() : base("BM_Target")
		{
		}

		public int GetWeight(Guid id) { return GetInt32(id, "Weight"); }

		public DataTable GetTargets(Guid empid, Guid targetperiodid)
		{
			return Select("SELECT ID FROM BM_Target WHERE EmpID = ? AND TargetPeriodID = ? ORDER BY OrderNum", P("EmpID", empid), P("TargetPeriodID", targetperiodid));
		}
	}
}
