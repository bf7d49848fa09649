using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MyHRDB
{
	/// <summary>
	/// 我的团队（MyHR.MyTeam、MyHRBase）的数据访问。Heads、Widths、Aligns 描述最近一次列表查询的列
	/// （以制表符分隔的列标题、列宽与对齐）。团队成员在 HR_MyTeam（成员 EM_ID、上级职员 SuperiorID、上级类型、是否显示照片、顺序；
	/// 推断：没有文件给出其表，参数的格式取自 MyTeam 的注释）。
	/// </summary>
	public class MyTeamDB
	{
		public string Heads = "";
		public string Widths = "";
		public string Aligns = "";

		public MyTeamDB()
		{
		}

		// 职员、其主职位与部门（照片、列表与部属的查询共用）
		private const string EmpFrom = @" FROM HM_Employees E LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
			LEFT JOIN ORG_Position P ON P.ID = PE.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID";

		private static DataTable Select(string sql, System.Collections.ArrayList prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return dt;
		}

		/// <summary>
		/// 职员范围（以逗号分隔的内码，可带结尾的逗号）与权限范围（每项为以逗号分隔的组织编码，其下的组织都在范围内）的条件
		/// </summary>
		private static string Range(string ids, string[] rangCodes, string idColumn, string codeColumn, System.Collections.ArrayList prams)
		{
			string where = "";
			if (ids != null && ids.Trim().Trim(',').Length > 0)
			{
				string list = "";
				foreach (string id in ids.Split(','))
				{
					if (id.Trim().Length == 0) continue;
					list += (list.Length == 0 ? "?" : ", ?");
					prams.Add(DbUtils.MakeGuidInParam("ID" + prams.Count, new Guid(id.Trim().Trim('\'').Trim())));
				}
				where += " AND " + idColumn + " IN (" + list + ")";
			}
			if (rangCodes != null)
			{
				string codes = "";
				foreach (string range in rangCodes)
				{
					foreach (string code in (range ?? "").Split(','))
					{
						if (code.Trim().Trim('\'').Length == 0) continue;
						codes += (codes.Length == 0 ? "" : " OR ") + codeColumn + " LIKE ?";
						prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, code.Trim().Trim('\'') + "%", 400));
					}
				}
				where += " AND (" + (codes.Length == 0 ? "1 = 0" : codes) + ")";
			}
			return where;
		}

		private static string In(string list)
		{
			string items = "";
			foreach (string item in (list ?? "").Split(','))
			{
				int value;
				if (int.TryParse(item.Trim(), out value)) items += (items.Length == 0 ? "" : ", ") + value;
			}
			return items;
		}

		/// <summary>
		/// 职员的照片（EM_ID, Code, Name, UnitName, PhotoID）
		/// </summary>
		public DataTable GetPhotoList(string IDs)
		{
			return GetPhotoList(IDs, null);
		}

		public DataTable GetPhotoList(string IDs, string[] rangCodes)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			DataTable dt = Select("SELECT E.EM_ID, E.Code, E.Name, U.Name AS UnitName, (SELECT MAX(PH.ID) FROM HM_EM_Photos PH WHERE PH.EM_ID = E.EM_ID) AS PhotoID"
				+ EmpFrom + " WHERE 1 = 1" + Range(IDs, rangCodes, "E.EM_ID", "U.Code", prams) + " ORDER BY E.Code", prams);
			Heads = "代码\t姓名\t部门";
			Widths = "80\t80\t160";
			Aligns = "left\tleft\tleft";
			return dt;
		}

		/// <summary>
		/// 团队列表（EM_ID, Code, Name, UnitName, PositionName, Status）
		/// </summary>
		public DataTable GetList(string IDs)
		{
			return GetList(IDs, null);
		}

		public DataTable GetList(string IDs, string[] rangCodes)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			DataTable dt = Select("SELECT E.EM_ID, E.Code, E.Name, U.Name AS UnitName, P.Name AS PositionName, E.Status" + EmpFrom
				+ " WHERE 1 = 1" + Range(IDs, rangCodes, "E.EM_ID", "U.Code", prams) + " ORDER BY E.Code", prams);
			Heads = "代码\t姓名\t部门\t职位\t状态";
			Widths = "80\t80\t160\t120\t60";
			Aligns = "left\tleft\tleft\tleft\tcenter";
			return dt;
		}

		/// <summary>
		/// 权限范围内、状态（HM_Employees.Status）在 DarkCond 与 empStatus（以逗号分隔，空为不限）之中的人数
		/// </summary>
		public string GetEmpCountByDark(string DarkCond, string[] PermissionRange, string empStatus)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			string sql = "SELECT COUNT(*)" + EmpFrom + " WHERE 1 = 1" + Range(null, PermissionRange, "E.EM_ID", "U.Code", prams);
			if (In(DarkCond).Length > 0) sql += " AND E.Status IN (" + In(DarkCond) + ")";
			if (In(empStatus).Length > 0) sql += " AND E.Status IN (" + In(empStatus) + ")";
			return Select(sql, prams).Rows[0][0].ToString();
		}

		/// <summary>
		/// 权限范围内、状态（ORG_Unit.StatusID）在 DarkCond 之中的组织单元数
		/// </summary>
		public string GetOrgUnitCountByDark(string DarkCond, string[] PermissionRange)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			string sql = "SELECT COUNT(*) FROM ORG_Unit U WHERE 1 = 1" + Range(null, PermissionRange, "U.ID", "U.Code", prams);
			if (In(DarkCond).Length > 0) sql += " AND U.StatusID IN (" + In(DarkCond) + ")";
			return Select(sql, prams).Rows[0][0].ToString();
		}

		/// <summary>组织单元的类别（ORG_Unit.CategoryID）</summary>
		public string GetOrgUnitCategoryID(string unitID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT CategoryID FROM ORG_Unit WHERE ID = ?", DbUtils.MakeGuidInParam("ID", new Guid(unitID))));
		}

		// 以逗号分隔的参数的第 index 项；没有时为空串
		private static string Arg(string argStr, int index)
		{
			string[] args = (argStr ?? "").Split(',');
			return index < args.Length ? args[index].Trim() : string.Empty;
		}

		// 参数中的上级职位：类别 0 为职员内码（取其主职位）、1 为上级（职位）内码（推断）
		private static Guid SuperiorPosition(string argStr, int empIndex, int superiorIndex)
		{
			if (Arg(argStr, 0) == "0")
				return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1",
					DbUtils.MakeGuidInParam("EmID", new Guid(Arg(argStr, empIndex)))));
			return new Guid(Arg(argStr, superiorIndex));
		}

		/// <summary>
		/// 直线部属：主职位的上级职位（ORG_Position.ParentID）为参数所指职位的职员（EM_ID, PositionID, UnitID, EmpName, PosName, UnitName, Status）
		/// </summary>
		public DataTable GetMyJuniorPrimary(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ParentID", SuperiorPosition(argStr, 1, 2)));
			return Select("SELECT E.EM_ID, P.ID AS PositionID, U.ID AS UnitID, E.Name AS EmpName, P.Name AS PosName, U.Name AS UnitName, E.Status"
				+ EmpFrom + " WHERE P.ParentID = ? AND E.Status = 1 ORDER BY E.Code", prams);
		}

		/// <summary>
		/// 兼职部属：兼职职位（HM_EM_PartTime）的上级职位为参数所指职位的职员
		/// </summary>
		public DataTable GetMyJuniorPartTimePos(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ParentID", SuperiorPosition(argStr, 1, 4)));
			return Select(@"SELECT E.EM_ID, P.ID AS PositionID, U.ID AS UnitID, E.Name AS EmpName, P.Name AS PosName, U.Name AS UnitName, E.Status
				FROM HM_EM_PartTime T INNER JOIN HM_Employees E ON E.EM_ID = T.EM_ID INNER JOIN ORG_Position P ON P.ID = T.PositionID
				LEFT JOIN ORG_Unit U ON U.ID = P.UnitID WHERE P.ParentID = ? AND (T.EndDate IS NULL OR T.EndDate >= getdate()) ORDER BY E.Code", prams);
		}

		/// <summary>
		/// 职员（参数第二项）的直线信息：主职位、部门与上级职位（EM_ID, EmpName, PositionID, PosName, UnitID, UnitName, ParentID, ParentName）
		/// </summary>
		public DataTable GetMyInfoPrimary(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("EM_ID", new Guid(Arg(argStr, 1))));
			return Select(@"SELECT E.EM_ID, E.Name AS EmpName, P.ID AS PositionID, P.Name AS PosName, U.ID AS UnitID, U.Name AS UnitName,
				P.ParentID, PP.Name AS ParentName" + EmpFrom + " LEFT JOIN ORG_Position PP ON PP.ID = P.ParentID WHERE E.EM_ID = ?", prams);
		}

		/// <summary>职员（参数第二项）的兼职信息</summary>
		public DataTable GetMyInfoPartTimePos(string argStr)
		{
			return GetMyInfoPartTimePosInRange(argStr, null);
		}

		public DataTable GetMyInfoPartTimePosInRange(string argStr, string[] rangCodes)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("EM_ID", new Guid(Arg(argStr, 1))));
			return Select(@"SELECT T.EM_ID, P.ID AS PositionID, P.Name AS PosName, U.ID AS UnitID, U.Name AS UnitName, P.ParentID, PP.Name AS ParentName,
				T.BeginDate, T.EndDate FROM HM_EM_PartTime T INNER JOIN ORG_Position P ON P.ID = T.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID
				LEFT JOIN ORG_Position PP ON PP.ID = P.ParentID WHERE T.EM_ID = ?" + Range(null, rangCodes, "T.EM_ID", "U.Code", prams), prams);
		}

		/// <summary>
		/// 职员（参数）今年的计划（HM_EM_ProcessManage 中由他执行、未删除的）
		/// </summary>
		public DataTable GetMyCurPlan(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ExecutorID", new Guid(Arg(argStr, 0))));
			prams.Add(DbUtils.MakeDateTimeInParam("StartTime", new DateTime(DateTime.Today.Year, 1, 1)));
			prams.Add(DbUtils.MakeDateTimeInParam("StartTime2", new DateTime(DateTime.Today.Year + 1, 1, 1)));
			return Select(@"SELECT RecordID, StartTime, StopTime, Frequency, TaskContent, Report, Mark FROM HM_EM_ProcessManage
				WHERE ExecutorID = ? AND DeletedFlag = 0 AND StartTime >= ? AND StartTime < ? ORDER BY StartTime", prams);
		}

		/// <summary>
		/// 职员（参数第二项）的直线部属中已离职（Status 2）的人数
		/// </summary>
		public string GetMyLeavers(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ParentID", SuperiorPosition(argStr, 1, 2)));
			return Select(@"SELECT COUNT(*) FROM HM_Employees E INNER JOIN Wf_biz_InPositionInfo I ON I.EM_ID = E.EM_ID AND I.IsPrimary = 1
				INNER JOIN ORG_Position P ON P.ID = I.PositionID WHERE P.ParentID = ? AND E.Status = 2", prams).Rows[0][0].ToString();
		}

		/// <summary>
		/// 用户的团队（HR_MyTeam，上级为用户的职员）有成员时，为用户的职员内码；否则为空串
		/// </summary>
		public string ExistTeamMember(Guid userID)
		{
			string emid = GetEMIDByUserID(userID);
			if (emid.Length == 0) return emid;
			object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_MyTeam WHERE SuperiorID = ?", DbUtils.MakeGuidInParam("SuperiorID", new Guid(emid)));
			return DbUtils.GetInt32Value(count, 0) > 0 ? emid : string.Empty;
		}

		/// <summary>
		/// 把参数所指上级的直线部属作为默认成员加入上级（参数第三项，汇报给谁）的团队；返回空串
		/// </summary>
		public string AddDefMember(string argStr)
		{
			foreach (DataRow row in GetMyJuniorPrimary(argStr).Rows)
			{
				AddMyTeamMember(row["EM_ID"].ToString(), Arg(argStr, 2), Arg(argStr, 0));
			}
			return string.Empty;
		}

		/// <summary>
		/// 职员（em_id）的直线（isPrimary 1）与兼职（0）部属，未在用户团队中的加入团队；列 EM_ID, PositionID, UnitID, EmpName, PosName,
		/// UnitName, Status, isShowPic, Sequence, isPrimary
		/// </summary>
		public DataTable AutoAddDefMember(string userID, string em_id)
		{
			DataTable dt = GetMyJuniorPrimary("0," + em_id);
			dt.Columns.Add("isShowPic", typeof(int));
			dt.Columns.Add("Sequence", typeof(int));
			dt.Columns.Add("isPrimary", typeof(int));
			foreach (DataRow row in dt.Rows) row["isPrimary"] = 1;
			foreach (DataRow part in GetMyJuniorPartTimePos("0," + em_id).Rows)
			{
				dt.Rows.Add(part["EM_ID"], part["PositionID"], part["UnitID"], part["EmpName"], part["PosName"], part["UnitName"], part["Status"], 1, 0, 0);
			}
			foreach (DataRow row in dt.Rows)
			{
				row["isShowPic"] = 1;
				row["Sequence"] = dt.Rows.IndexOf(row);
				AddMyTeamMember(row["EM_ID"].ToString(), em_id, row["isPrimary"].ToString());
			}
			Heads = "姓名\t职位\t部门";
			Widths = "80\t120\t160";
			Aligns = "left\tleft\tleft";
			return dt;
		}

		/// <summary>组织单元（参数）的代码与名称</summary>
		public DataTable GetUnitInfo(string argStr)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ID", new Guid(Arg(argStr, 0))));
			return Select("SELECT Code, Name FROM ORG_Unit WHERE ID = ?", prams);
		}

		/// <summary>
		/// 把职员加入上级（pid）的团队，gb 为上级类型；已在团队中时返回提示，成功时返回空串
		/// </summary>
		public string AddMyTeamMember(string id, string pid, string gb)
		{
			object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_MyTeam WHERE EM_ID = ? AND SuperiorID = ?",
				DbUtils.MakeGuidInParam("EM_ID", new Guid(id)), DbUtils.MakeGuidInParam("SuperiorID", new Guid(pid)));
			if (DbUtils.GetInt32Value(count, 0) > 0) return "已在团队中！";
			DbUtils.RunCommand(@"INSERT INTO HR_MyTeam (ID, EM_ID, SuperiorID, HierarchyType, IsShowPic, Sequence)
				VALUES (?, ?, ?, ?, 1, (SELECT COUNT(*) FROM HR_MyTeam WHERE SuperiorID = ?))",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", new Guid(id)), DbUtils.MakeGuidInParam("SuperiorID", new Guid(pid)),
				DbUtils.MakeNVarCharInParam("HierarchyType", gb, 50), DbUtils.MakeGuidInParam("SuperiorID2", new Guid(pid)));
			return string.Empty;
		}

		/// <summary>把职员移出上级（pid）的团队；成功时返回空串</summary>
		public string DelMyTeamMember(string id, string pid, string gb)
		{
			DbUtils.RunCommand("DELETE FROM HR_MyTeam WHERE EM_ID = ? AND SuperiorID = ?",
				DbUtils.MakeGuidInParam("EM_ID", new Guid(id)), DbUtils.MakeGuidInParam("SuperiorID", new Guid(pid)));
			return string.Empty;
		}

		/// <summary>更新团队成员的上级类型、是否显示照片与顺序；成功时返回空串</summary>
		public string UpdateMyTeam(string id, string pid, string gb, string isShowPic, string sequence)
		{
			DbUtils.RunCommand("UPDATE HR_MyTeam SET HierarchyType = ?, IsShowPic = ?, Sequence = ? WHERE EM_ID = ? AND SuperiorID = ?",
				DbUtils.MakeNVarCharInParam("HierarchyType", gb, 50), DbUtils.MakeInt32InParam("IsShowPic", isShowPic.Trim().ToLower() == "true" ? 1 : 0),
				DbUtils.MakeInt32InParam("Sequence", int.Parse(sequence)), DbUtils.MakeGuidInParam("EM_ID", new Guid(id)),
				DbUtils.MakeGuidInParam("SuperiorID", new Guid(pid)));
			return string.Empty;
		}

		/// <summary>
		/// 用户对应的员工ID（字符串）；用户没有对应员工时为空串。
		/// </summary>
		public string GetEMIDByUserID(Guid userID)
		{
			object emid = DbUtils.RunScalarCommand("SELECT FEmpID FROM HRMS_Users WHERE ID = ?", DbUtils.MakeGuidInParam("ID", userID));
			return emid == null || Convert.IsDBNull(emid) ? string.Empty : emid.ToString();
		}
	}
}
