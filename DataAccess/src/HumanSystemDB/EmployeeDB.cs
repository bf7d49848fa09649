using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职员（HM_Employees：基本信息，Status 1 在职、2 离职、3 退休、4 停职；HM_Em_WorkInfo：入职、试用、岗位等工作信息；
	/// ORG_Position_Employee：任职；HRMS_Users.FEmpID：职员的用户）。
	/// 以字段数组传入的信息（Create、UpdateBaseInfo、InsetPay）为“列名, 值, 列名, 值 ...”交替排列。
	/// </summary>
	public class EmployeeDB
	{
		private readonly Guid m_id;

		/// <summary>T-SQL 中为 tinyint 的列：读出时还原为 byte，门面按 (byte) 取值。</summary>
		private static readonly string[] s_byteColumns = { "Sex", "MarriedStatus", "ContinueWorkTime", "WorkTerm", "EngagerType", "ContractType", "Status" };

		public EmployeeDB(Guid id)
		{
			m_id = id;
		}

		#region 工具
		private static IDbDataParameter P(string name, object value)
		{
			return EntityDB.MakeParam(name, value, value == null ? typeof(string) : value.GetType());
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		private static Guid ToGuid(object value)
		{
			return value is Guid ? (Guid)value : new Guid(value.ToString());
		}

		/// <summary>
		/// “列名, 值”交替排列的数组中的列名与参数。
		/// </summary>
		private static void Pairs(object[] fields, out string[] names, out IDbDataParameter[] prams)
		{
			if (fields == null || fields.Length % 2 != 0)
				throw new ArgumentException("fields");
			names = new string[fields.Length / 2];
			prams = new IDbDataParameter[fields.Length / 2];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = Convert.ToString(fields[2 * i]);
				prams[i] = P(names[i], fields[2 * i + 1]);
			}
		}

		/// <summary>
		/// 单位编码范围（含下级）的条件。
		/// </summary>
		private static string RangeCondition(string column, string[] rangs, ArrayList prams)
		{
			if (rangs == null || rangs.Length == 0)
				return "";
			StringBuilder sb = new StringBuilder(" AND (");
			for (int i = 0; i < rangs.Length; i++)
			{
				sb.Append(i == 0 ? "" : " OR ").Append(column).Append(" = ? OR ").Append(column).Append(" LIKE ?");
				prams.Add(P("R" + i, rangs[i]));
				prams.Add(P("L" + i, rangs[i] + ".%"));
			}
			return sb.Append(")").ToString();
		}

		private static IDbDataParameter[] Array(ArrayList prams)
		{
			return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
		}
		#endregion

		#region 基本信息
		/// <summary>职员的基本信息与工作信息（一行）</summary>
		public DataTable GetEmployeeBaseInfo()
		{
			return RowDB.ByteColumns(Select("SELECT * FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", m_id)), s_byteColumns);
		}

		/// <summary>
		/// 改基本信息：Field 为“列名, 值”交替排列，第一对为 EM_ID。
		/// </summary>
		public static void UpdateBaseInfo(object[] Field)
		{
			string[] names;
			IDbDataParameter[] prams;
			Pairs(Field, out names, out prams);
			StringBuilder sets = new StringBuilder();
			IDbDataParameter[] ordered = new IDbDataParameter[prams.Length];
			for (int i = 1; i < names.Length; i++)
			{
				sets.Append(i == 1 ? "" : ", ").Append(names[i]).Append(" = ?");
				ordered[i - 1] = prams[i];
			}
			ordered[prams.Length - 1] = prams[0];
			if (names.Length < 2)
				return;
			DbUtils.RunCommand("UPDATE HM_Employees SET " + sets + " WHERE EM_ID = ?", ordered);
		}

		public static void UpdateEmpFixInfo(string name, Guid employeeId, string empCode, string idCardID, string passPort, string uniqueCertificateclass)
		{
			DbUtils.RunCommand("UPDATE HM_Employees SET Name = ?, Code = ?, IDCardID = ?, PastportNum = ?, UniqueCertificateClass = ? WHERE EM_ID = ?",
				P("Name", name), P("Code", empCode), P("IDCardID", idCardID), P("PastportNum", passPort),
				P("UniqueCertificateClass", DbUtils.GetInt32Value(uniqueCertificateclass, 1)), P("EM_ID", employeeId));
		}

		public static void UpdateStatusDB(Guid emid, byte state)
		{
			DbUtils.RunCommand("UPDATE HM_Employees SET Status = ? WHERE EM_ID = ?", P("Status", (int)state), P("EM_ID", emid));
		}

		public static void SetIsDataChange(Guid emid, bool value)
		{
			DbUtils.RunCommand("UPDATE HM_Employees SET IsDataChange = ? WHERE EM_ID = ?", P("IsDataChange", value ? 1 : 0), P("EM_ID", emid));
		}

		public static void SetPhotoName(Guid emid, string value)
		{
			DbUtils.RunCommand("UPDATE HM_Employees SET PhotoName = ? WHERE EM_ID = ?", P("PhotoName", value), P("EM_ID", emid));
		}

		public static string GetPhotoName(Guid emid)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT PhotoName FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", emid)));
		}

		/// <summary>删除职员及其任职、工作信息、技能</summary>
		public static void Drop(Guid emid)
		{
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE EmID = ?", P("EmID", emid));
			DbUtils.RunCommand("DELETE FROM HM_EM_Skill WHERE EM_ID = ?", P("EM_ID", emid));
			DbUtils.RunCommand("DELETE FROM HM_Em_WorkInfo WHERE EM_ID = ?", P("EM_ID", emid));
			DbUtils.RunCommand("UPDATE HRMS_Users SET FEmpID = NULL WHERE FEmpID = ?", P("FEmpID", emid));
			DbUtils.RunCommand("DELETE FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", emid));
		}

		/// <summary>在职职员（ID、Code、Name），按编码</summary>
		public static DataTable EmployeeList()
		{
			return Select("SELECT EM_ID AS ID, Code, Name FROM HM_Employees WHERE Status = 1 ORDER BY Code");
		}

		public static Guid GetID(string name)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT EM_ID FROM HM_Employees WHERE Name = ?", P("Name", name)));
		}

		/// <summary>职员的用户ID（HRMS_Users.FEmpID）</summary>
		public static Guid[] GetUserIDbyEmpid(Guid emid)
		{
			DataTable table = Select("SELECT ID FROM HRMS_Users WHERE FEmpID = ?", P("FEmpID", emid));
			Guid[] ids = new Guid[table.Rows.Count];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = (Guid)table.Rows[i][0];
			return ids;
		}

		/// <summary>编码尚未填写的在职职员（ID 列）</summary>
		public static DataTable GetNotCodeEmplopeeIDs()
		{
			return Select("SELECT EM_ID AS ID FROM HM_Employees WHERE (Code IS NULL OR Code = '') AND Status = 1 ORDER BY Name");
		}

		/// <summary>
		/// 姓名或编码含关键字、在管理范围（rangs 单位编码）内的在职职员（ID、Code、Name、PositionName、UnitName）。
		/// frameworkid 为空时按行政组织。
		/// </summary>
		private static DataTable Search(Guid emid, string key, Guid frameworkid, string[] rangs, bool primaryOnly)
		{
			ArrayList prams = new ArrayList();
			prams.Add(P("Name", "%" + key + "%"));
			prams.Add(P("Code", "%" + key + "%"));
			prams.Add(P("FrameworkID", frameworkid == Guid.Empty ? OrganizationalUnitDB.AdminFrameworkID : frameworkid));
			string sql = @"SELECT DISTINCT E.EM_ID AS ID, E.Code, E.Name, P.Name AS PositionName, U.Name AS UnitName FROM HM_Employees E
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE E.Status = 1 AND (E.Name LIKE ? OR E.Code LIKE ?) AND U.FrameworkID = ?"
				+ (primaryOnly ? " AND PE.IsPrimary = 1" : "") + RangeCondition("U.Code", rangs, prams);
			if (emid != Guid.Empty)
			{
				sql += " AND E.EM_ID <> ?";
				prams.Add(P("EM_ID", emid));
			}
			return Select(sql + " ORDER BY E.Code", Array(prams));
		}

		public static DataTable GetSearchResultDB(Guid emid, string key, Guid frameworkid, string[] rangs)
		{
			return Search(emid, key, frameworkid, rangs, true);
		}

		public static DataTable GetSearchResultsDB(Guid emid, string key, Guid frameworkid, string[] rangs)
		{
			return Search(emid, key, frameworkid, rangs, false);
		}
		#endregion

		#region 任职
		public static Guid GetPrimaryPositionID(Guid emid)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
				"SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1 AND TempTransferType IS NULL", P("EmID", emid)));
		}

		public static DataTable GetPartTimePositionIDs(Guid emid)
		{
			return Select("SELECT PositionID AS ID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 0", P("EmID", emid));
		}

		public static DataTable GetTempTransferInPositionIDs(Guid emid)
		{
			return Select("SELECT PositionID AS ID FROM ORG_Position_Employee WHERE EmID = ? AND TempTransferType = 1", P("EmID", emid));
		}

		public static DataTable GetTempTransferOutPositionIDs(Guid emid)
		{
			return Select("SELECT PositionID AS ID FROM ORG_Position_Employee WHERE EmID = ? AND TempTransferType = 2", P("EmID", emid));
		}

		/// <summary>
		/// 调岗：主任职从原岗位改到新岗位。
		/// </summary>
		public static void ChangePosition(Guid empID, Guid oldposID, Guid newposID, DateTime inpostDate, Guid joblevel)
		{
			DbUtils.RunCommand("UPDATE ORG_Position_Employee SET PositionID = ? WHERE EmID = ? AND PositionID = ?",
				P("NewPositionID", newposID), P("EmID", empID), P("PositionID", oldposID));
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET InPositionDate = ?, GradeID = ? WHERE EM_ID = ?",
				P("InPositionDate", inpostDate), P("GradeID", joblevel), P("EM_ID", empID));
		}

		/// <summary>职员作为负责人的部门（ID 列）</summary>
		public static DataTable GetManageDepartmentIDs(Guid emid)
		{
			return Select(@"SELECT D.UnitID AS ID FROM ORG_Department D INNER JOIN ORG_Unit U ON U.ID = D.UnitID
					WHERE D.PrincipalID = ? AND U.StatusID = 1 ORDER BY U.Code", P("PrincipalID", emid));
		}

		public static DataTable GetManageTeamsID(Guid emid)
		{
			return Select(@"SELECT T.UnitID AS ID FROM ORG_Team T INNER JOIN ORG_Unit U ON U.ID = T.UnitID
					WHERE T.PrincipalID = ? AND U.StatusID = 1 ORDER BY U.Code", P("PrincipalID", emid));
		}

		public static DataTable GetManageUserDefinedUnitIDs(Guid frameworkid, Guid emid)
		{
			return Select(@"SELECT K.UnitID AS ID FROM ORG_UnknowUnit K INNER JOIN ORG_Unit U ON U.ID = K.UnitID
					WHERE K.PrincipalID = ? AND U.FrameworkID = ? AND U.StatusID = 1 ORDER BY U.Code", P("PrincipalID", emid), P("FrameworkID", frameworkid));
		}

		/// <summary>职员所任负责岗位的单元（ID 列）</summary>
		public static DataTable GetManageUnitIDs(Guid emid)
		{
			return Select(@"SELECT DISTINCT U.ID, U.Code FROM ORG_Position_Employee PE INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE PE.EmID = ? AND P.IsPrincipal = 1 AND P.IsDelete = 0 AND U.StatusID = 1
					ORDER BY U.Code", P("EmID", emid));
		}

		public static bool IsPrincipal(Guid emid)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(@"SELECT COUNT(*) FROM ORG_Position_Employee PE
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID WHERE PE.EmID = ? AND P.IsPrincipal = 1 AND P.IsDelete = 0",
				P("EmID", emid)), 0) > 0;
		}
		#endregion

		#region 技能
		public static DataTable GetSkillIDs(Guid emid)
		{
			return Select("SELECT SkillID AS ID, Level_, false AS IsInherits FROM HM_EM_Skill WHERE EM_ID = ?", P("EM_ID", emid));
		}

		public static void UpdateSkill(Guid emid, Guid skillid, byte level)
		{
			DbUtils.RunCommand("DELETE FROM HM_EM_Skill WHERE EM_ID = ? AND SkillID = ?", P("EM_ID", emid), P("SkillID", skillid));
			DbUtils.RunCommand("INSERT INTO HM_EM_Skill (EM_ID, SkillID, Level_) VALUES (?, ?, ?)", P("EM_ID", emid), P("SkillID", skillid), P("Level_", (int)level));
		}
		#endregion

		#region 入职、离职、退休
		/// <summary>
		/// 新建职员：基本信息（Fields 为“列名, 值”交替排列）、工作信息、主任职，以及（给了帐号时）用户。
		/// </summary>
		public static Guid Create(string account, byte[] pwdByte, object[] Fields, byte emtype, byte Probationtrem, DateTime enterTime, DateTime InDueDate,
			DateTime InPositionDate, Guid positionid, Guid gradeid, DateTime enterGroupDate, DateTime enterDeptDate, DateTime reJoinGroupDate,
			DateTime inJobDate, DateTime inJobLevelDate, DateTime paEffectiveDate)
		{
			Guid emid = Guid.NewGuid();
			string[] names;
			IDbDataParameter[] prams;
			Pairs(Fields ?? new object[0], out names, out prams);
			StringBuilder columns = new StringBuilder("EM_ID, Status");
			StringBuilder marks = new StringBuilder("?, 1");
			IDbDataParameter[] all = new IDbDataParameter[prams.Length + 1];
			all[0] = P("EM_ID", emid);
			for (int i = 0; i < names.Length; i++)
			{
				columns.Append(", ").Append(names[i]);
				marks.Append(", ?");
				all[i + 1] = prams[i];
			}
			DbUtils.RunCommand("INSERT INTO HM_Employees (" + columns + ") VALUES (" + marks + ")", all);
			InsertWorkInfo(emid, emtype, Probationtrem, enterTime, InDueDate, InPositionDate, gradeid, enterGroupDate, enterTime, enterDeptDate,
				reJoinGroupDate, inJobDate, inJobLevelDate, paEffectiveDate);
			if (positionid != Guid.Empty)
				PositionDB.AddOwner(positionid, emid);
			if (account != null && account.Length > 0)
				CreateUser(emid, account, pwdByte);
			return emid;
		}

		/// <summary>
		/// 以K3职员新建职员（姓名、证件、帐号、岗位与各日期）。empId 给了时用它作职员ID。
		/// </summary>
		public static Guid Create(string k3Number, string realName, string IDCardID, string passportID, int type, string account, byte[] password,
			Guid positionid, DateTime inpostDate, int employeeType, ArrayList dynamicData, DateTime enterGroupDate, DateTime enterCompanyDate,
			DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate, DateTime paEffectiveDate, params string[] empId)
		{
			Guid emid = empId != null && empId.Length > 0 && empId[0] != null && empId[0].Length > 0 ? new Guid(empId[0]) : Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO HM_Employees (EM_ID, Code, Name, IDCardID, PastportNum, UniqueCertificateClass, Status, FNumber, FIsHREmp)
					VALUES (?, ?, ?, ?, ?, ?, 1, ?, 1)",
				P("EM_ID", emid), P("Code", k3Number), P("Name", realName), P("IDCardID", IDCardID), P("PastportNum", passportID),
				P("UniqueCertificateClass", type), P("FNumber", k3Number));
			InsertWorkInfo(emid, (byte)employeeType, 0, enterCompanyDate, DateTime.MinValue, inpostDate, Guid.Empty, enterGroupDate, enterCompanyDate,
				enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate, paEffectiveDate);
			if (positionid != Guid.Empty)
				PositionDB.AddOwner(positionid, emid);
			if (account != null && account.Length > 0)
				CreateUser(emid, account, password);
			return emid;
		}

		/// <summary>
		/// K3 职员转为 HR 职员：按 empId 新建（已有时只标记为 HR 职员）。
		/// </summary>
		public static void SetK3EmployeeHR(string k3Number, string realName, string IDCardID, string passportID, int type, string account, byte[] password,
			Guid positionid, DateTime inpostDate, int employeeType, ArrayList dynamicData, DateTime enterGroupDate, DateTime enterCompanyDate,
			DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate, DateTime paEffectiveDate, Guid empId)
		{
			object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", empId));
			if (DbUtils.GetInt32Value(count, 0) > 0)
			{
				DbUtils.RunCommand("UPDATE HM_Employees SET FIsHREmp = 1, Status = 1 WHERE EM_ID = ?", P("EM_ID", empId));
				return;
			}
			Create(k3Number, realName, IDCardID, passportID, type, account, password, positionid, inpostDate, employeeType, dynamicData,
				enterGroupDate, enterCompanyDate, enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate, paEffectiveDate, empId.ToString());
		}

		private static void InsertWorkInfo(Guid emid, byte emtype, byte probationTerm, DateTime enterTime, DateTime inDueDate, DateTime inPositionDate,
			Guid gradeid, DateTime enterGroupDate, DateTime enterCompDate, DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate,
			DateTime inJobLevelDate, DateTime paEffectiveDate)
		{
			DbUtils.RunCommand(@"INSERT INTO HM_Em_WorkInfo (EM_ID, Type_, ProbationTerm, EnterDate, InDueDate, InPositionDate, GradeID,
					EnterGroupDate, EnterCompDate, EnterDeptDate, ReJoinGroupDate, InJobDate, FInJobLevelDate, PAEffectiveDate, ProcessStatus, FIsReserved)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, 0)",
				P("EM_ID", emid), P("Type_", (int)emtype), P("ProbationTerm", (int)probationTerm), P("EnterDate", enterTime),
				P("InDueDate", inDueDate), P("InPositionDate", inPositionDate), P("GradeID", gradeid), P("EnterGroupDate", enterGroupDate),
				P("EnterCompDate", enterCompDate), P("EnterDeptDate", enterDeptDate), P("ReJoinGroupDate", reJoinGroupDate),
				P("InJobDate", inJobDate), P("FInJobLevelDate", inJobLevelDate), P("PAEffectiveDate", paEffectiveDate));
		}

		private static void CreateUser(Guid emid, string account, byte[] pwdByte)
		{
			Guid userId = new Kingdee.ERP.HRMS.Security.UserRule().CreateUser(account, pwdByte);
			if (userId == Guid.Empty)
				userId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Users WHERE Account = ?", P("Account", account)));
			DbUtils.RunCommand("UPDATE HRMS_Users SET FEmpID = ? WHERE ID = ?", P("FEmpID", emid), P("ID", userId));
		}

		/// <summary>
		/// 离职（或退休）人员重新入职：回到在职、新岗位、新的工作信息（type 1 正式、2 试用，记为 ReInPosType；
		/// empType 为职员类型 Type_）；给了用户ID时把用户接回职员。
		/// </summary>
		public static void ReInPos(Guid empID, Guid userID, string account, Guid newposID, DateTime inpostDate, string IDCard, string passport, int type,
			Guid newTypeID, int empType, DateTime enterGroupDate, DateTime enterCompDate, DateTime enterDeptDate, DateTime reJoinGroupDate,
			DateTime inJobDate, DateTime inJobLevelDate)
		{
			DbUtils.RunCommand("UPDATE HM_Employees SET Status = 1, IDCardID = ?, PastportNum = ?, ReInPosType = ? WHERE EM_ID = ?",
				P("IDCardID", IDCard), P("PastportNum", passport), P("ReInPosType", type), P("EM_ID", empID));
			DbUtils.RunCommand(@"UPDATE HM_Em_WorkInfo SET ReInPosType = ?, EmpTypeID = ?, Type_ = ?, InPositionDate = ?, EnterGroupDate = ?,
					EnterCompDate = ?, EnterDeptDate = ?, ReJoinGroupDate = ?, InJobDate = ?, FInJobLevelDate = ?, DimissionDate = NULL WHERE EM_ID = ?",
				P("ReInPosType", type), P("EmpTypeID", newTypeID), P("Type_", empType), P("InPositionDate", inpostDate),
				P("EnterGroupDate", enterGroupDate), P("EnterCompDate", enterCompDate), P("EnterDeptDate", enterDeptDate),
				P("ReJoinGroupDate", reJoinGroupDate), P("InJobDate", inJobDate), P("InJobLevelDate", inJobLevelDate), P("EM_ID", empID));
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE EmID = ?", P("EmID", empID));
			if (newposID != Guid.Empty)
				PositionDB.AddOwner(newposID, empID);
			if (userID != Guid.Empty)
				DbUtils.RunCommand("UPDATE HRMS_Users SET FEmpID = ?, Account = ?, IsStop = 0 WHERE ID = ?", P("FEmpID", empID), P("Account", account), P("ID", userID));
		}

		public static void ReInPos(Guid empID, Guid userID, string account, byte[] pwdByte, Guid newposID, DateTime inpostDate, string IDCard, string passport,
			int type, Guid newTypeID, int empType, DateTime enterGroupDate, DateTime enterCompDate, DateTime enterDeptDate, DateTime reJoinGroupDate,
			DateTime inJobDate, DateTime inJobLevelDate)
		{
			if (userID == Guid.Empty && account != null && account.Length > 0)
			{
				userID = new Kingdee.ERP.HRMS.Security.UserRule().CreateUser(account, pwdByte);
			}
			else if (userID != Guid.Empty && pwdByte != null)
			{
				new Kingdee.ERP.HRMS.Security.UserRule().SetPassword(userID, pwdByte);
			}
			ReInPos(empID, userID, account, newposID, inpostDate, IDCard, passport, type, newTypeID, empType, enterGroupDate, enterCompDate,
				enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate);
		}

		/// <summary>
		/// 改职员状态；dateColumn 不为空时同时记下日期（离职日期在工作信息中，退休日期在基本信息中）。
		/// </summary>
		private static void SetStatus(IEnumerable ids, int status, string dateColumn, DateTime date)
		{
			foreach (object id in ids)
			{
				Guid emid = ToGuid(id);
				DbUtils.RunCommand("UPDATE HM_Employees SET Status = ? WHERE EM_ID = ?", P("Status", status), P("EM_ID", emid));
				if (dateColumn != null)
				{
					string table = dateColumn == "RetirementDate" ? "HM_Employees" : "HM_Em_WorkInfo";
					DbUtils.RunCommand("UPDATE " + table + " SET " + dateColumn + " = ? WHERE EM_ID = ?", P(dateColumn, date), P("EM_ID", emid));
				}
			}
		}

		/// <summary>试用到期离职</summary>
		public static void InDue(ArrayList al)
		{
			SetStatus(al, 2, "DimissionDate", DateTime.Now);
		}

		public static void InDue(string connectionString, ArrayList al)
		{
			foreach (object id in al)
			{
				DbUtils.RunCommand("UPDATE HM_Employees SET Status = 2 WHERE EM_ID = ?", connectionString, P("EM_ID", ToGuid(id)));
				DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET DimissionDate = ? WHERE EM_ID = ?", connectionString, P("DimissionDate", DateTime.Now), P("EM_ID", ToGuid(id)));
			}
		}

		/// <summary>辞退</summary>
		public static void SetDimission(ArrayList al, DateTime dimissionTime)
		{
			SetStatus(al, 2, "DimissionDate", dimissionTime);
		}

		/// <summary>复职：停职回到在职</summary>
		public static void SetInUnActSvrToInActSvr(ArrayList al)
		{
			SetStatus(al, 1, null, DateTime.MinValue);
		}

		/// <summary>停职</summary>
		public static void SetInActSvrToInUnActSvr(Guid emid)
		{
			SetStatus(new Guid[] { emid }, 4, null, DateTime.MinValue);
		}

		/// <summary>退休</summary>
		public static void SetRetirement(string[] emids, DateTime retireTime)
		{
			SetStatus(emids, 3, "RetirementDate", retireTime);
		}

		/// <summary>
		/// 试用期在 day 天内到期、在管理范围内的职员（ID 列）。
		/// </summary>
		public static DataTable GetIndueEmployees(int day, Guid fid, string[] rangs)
		{
			ArrayList prams = new ArrayList();
			prams.Add(P("Today", DateTime.Today));
			prams.Add(P("Until", DateTime.Today.AddDays(day)));
			prams.Add(P("FrameworkID", fid == Guid.Empty ? OrganizationalUnitDB.AdminFrameworkID : fid));
			string sql = @"SELECT DISTINCT E.EM_ID AS ID FROM HM_Employees E INNER JOIN HM_Em_WorkInfo W ON W.EM_ID = E.EM_ID
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE E.Status = 1 AND W.InDueDate >= ? AND W.InDueDate <= ? AND U.FrameworkID = ?" + RangeCondition("U.Code", rangs, prams);
			return Select(sql, Array(prams));
		}

		public static void ChangeEmpInfo(string[] empIds, DateTime changeDate, string type)
		{
			foreach (string id in empIds)
			{
				DbUtils.RunCommand("INSERT INTO HM_EM_ChangeInfo (ID, EM_ID, ChangeDate, ChangeType) VALUES (?, ?, ?, ?)",
					P("ID", Guid.NewGuid()), P("EM_ID", new Guid(id)), P("ChangeDate", changeDate), P("ChangeType", type));
			}
		}
		#endregion

		#region 档案审核
		/// <summary>审核职员档案：Status 记为审核状态，UserID 为审核人</summary>
		public static void AuditEmployeeArchive(string[] al, int Status, Guid UserID)
		{
			foreach (string id in al)
			{
				DbUtils.RunCommand("UPDATE HM_Employees SET ArchiveAuditStatus = ?, ArchiveAuditor = ?, ArchiveAuditDate = ? WHERE EM_ID = ?",
					P("ArchiveAuditStatus", Status), P("ArchiveAuditor", UserID), P("ArchiveAuditDate", DateTime.Now), P("EM_ID", new Guid(id)));
			}
		}

		public static int GetArchiveAuditStatus(Guid EmID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT ArchiveAuditStatus FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", EmID)), 0);
		}
		#endregion

		#region 工资申报
		/// <summary>
		/// 新增一条待审批的工资申报：al 为“列名, 值”交替排列，返回申报ID。
		/// </summary>
		public static Guid InsetPay(object[] al)
		{
			Guid id = Guid.NewGuid();
			string[] names;
			IDbDataParameter[] prams;
			Pairs(al, out names, out prams);
			StringBuilder columns = new StringBuilder("ID, CheckStatus");
			StringBuilder marks = new StringBuilder("?, 0");
			IDbDataParameter[] all = new IDbDataParameter[prams.Length + 1];
			all[0] = P("ID", id);
			for (int i = 0; i < names.Length; i++)
			{
				columns.Append(", ").Append(names[i]);
				marks.Append(", ?");
				all[i + 1] = prams[i];
			}
			DbUtils.RunCommand("INSERT INTO HM_EM_PayDeclare (" + columns + ") VALUES (" + marks + ")", all);
			return id;
		}

		public static DataTable GetPayDeclareInfo(Guid id)
		{
			return Select("SELECT * FROM HM_EM_PayDeclare WHERE ID = ?", P("ID", id));
		}

		/// <summary>期间内已审批的工资申报</summary>
		public static DataTable GetPayDeclareInfo(DateTime fromTime, DateTime toTime)
		{
			return Select("SELECT * FROM HM_EM_PayDeclare WHERE CheckStatus = 1 AND CheckDate >= ? AND CheckDate <= ? ORDER BY CheckDate",
				P("FromTime", fromTime), P("ToTime", toTime));
		}

		public static void CheckPayDeclare(Guid id, string checkdesc)
		{
			DbUtils.RunCommand("UPDATE HM_EM_PayDeclare SET CheckStatus = 1, CheckDesc = ?, CheckDate = ? WHERE ID = ?",
				P("CheckDesc", checkdesc), P("CheckDate", DateTime.Now), P("ID", id));
		}
		#endregion

		#region 职员类型与编制
		public static DataTable EmployeeTypeList()
		{
			return Select("SELECT ID, Name, InPositionNumber, InPositionType FROM HM_EM_WorkType ORDER BY ID");
		}

		/// <summary>计入在岗定编的职员类型</summary>
		public static DataTable GetInPositionEmployeeType()
		{
			return Select("SELECT ID, Name FROM HM_EM_WorkType WHERE InPositionNumber = 1 ORDER BY ID");
		}

		public static void SetEmployeeTypeInPositionNumber(short employeeTypeID, bool inPositionNumber)
		{
			DbUtils.RunCommand("UPDATE HM_EM_WorkType SET InPositionNumber = ? WHERE ID = ?", P("InPositionNumber", inPositionNumber ? 1 : 0), P("ID", (int)employeeTypeID));
		}

		/// <summary>逗号分隔的职员类型设为给定的在岗类型</summary>
		public static void SetEmployeeTypeInPosition(string employeeTypeIDs, int type)
		{
			foreach (string id in employeeTypeIDs.Split(','))
			{
				if (id.Trim().Length > 0)
					DbUtils.RunCommand("UPDATE HM_EM_WorkType SET InPositionType = ? WHERE ID = ?", P("InPositionType", type), P("ID", int.Parse(id.Trim())));
			}
		}

		public static bool CheckEmployeeTypeInPosition(short employeeTypeID, int type)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EM_WorkType WHERE ID = ? AND InPositionType = ?",
				P("ID", (int)employeeTypeID), P("InPositionType", type)), 0) > 0;
		}

		/// <summary>
		/// 把某类职员计入编制后会超编的岗位（PositionID、positionName、positionNumber、InPositionCount）。
		/// </summary>
		public static DataTable OverrunNumberPositions(short employeeTypeID)
		{
			return OverrunNumberPositions(employeeTypeID.ToString());
		}

		public static DataTable OverrunNumberPositions(string employeeTypeIDs)
		{
			ArrayList prams = new ArrayList();
			StringBuilder types = new StringBuilder();
			foreach (string id in employeeTypeIDs.Split(','))
			{
				if (id.Trim().Length == 0)
					continue;
				types.Append(types.Length == 0 ? "?" : ", ?");
				prams.Add(P("T" + prams.Count, int.Parse(id.Trim())));
			}
			if (types.Length == 0)
				types.Append("NULL");
			return Select(@"SELECT P.ID AS PositionID, P.Name AS positionName, P.Number_ AS positionNumber, COUNT(*) AS InPositionCount
					FROM ORG_Position P INNER JOIN ORG_Position_Employee PE ON PE.PositionID = P.ID AND PE.IsPrimary = 1
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID INNER JOIN HM_Em_WorkInfo W ON W.EM_ID = E.EM_ID
					WHERE E.Status = 1 AND P.IsDelete = 0 AND (W.Type_ IN (" + types + @") OR W.Type_ IN
						(SELECT ID FROM HM_EM_WorkType WHERE InPositionNumber = 1))
					GROUP BY P.ID, P.Name, P.Number_ HAVING COUNT(*) > P.Number_", Array(prams));
		}
		#endregion

		#region K3 职员
		public static DataTable GetK3Employees()
		{
			return Select("SELECT EM_ID AS ID, FNumber, Name, FItemID FROM HM_Employees WHERE FItemID IS NOT NULL ORDER BY FNumber");
		}

		public static bool IsCodeExit(string code)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_Employees WHERE FNumber = ?", P("FNumber", code)), 0) > 0;
		}

		/// <summary>编码为 code 的上级（K3 职员分组）</summary>
		public static DataTable CheckParentK3code(string code)
		{
			return Select("SELECT EM_ID AS ID FROM HM_Employees WHERE FNumber = ?", P("FNumber", code));
		}

		public static int GetK3ItemID(Guid empid)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT FItemID FROM HM_Employees WHERE EM_ID = ?", P("EM_ID", empid)), 0);
		}

		/// <summary>
		/// 职员是否已被使用：有任职、用户或（onlyHR 为假时）K3 核算项目。
		/// </summary>
		public static bool IsEmployeeUsed(Guid empid, bool onlyHR)
		{
			int used = DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Users WHERE FEmpID = ?", P("FEmpID", empid)), 0);
			if (used == 0 && !onlyHR)
				used = GetK3ItemID(empid);
			return used > 0;
		}

		/// <summary>数据导入：Excel 的工作表导入职员（读取 Excel 需要的 OLE DB 在本机不可用）。</summary>
		public static void DataImport(string filePath, string sheetName)
		{
			DataTable sheet;
			DbUtils.RunSelectCommand("SELECT * FROM [" + sheetName + "$]",
				"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties=Excel 8.0", out sheet);
			foreach (DataRow row in sheet.Rows)
			{
				object[] fields = new object[sheet.Columns.Count * 2];
				for (int i = 0; i < sheet.Columns.Count; i++)
				{
					fields[2 * i] = sheet.Columns[i].ColumnName;
					fields[2 * i + 1] = row[i];
				}
				Create(null, null, fields, 1, 0, DateTime.Today, DateTime.MinValue, DateTime.Today, Guid.Empty, Guid.Empty, DateTime.Today,
					DateTime.Today, DateTime.MinValue, DateTime.Today, DateTime.Today, DateTime.Today);
			}
		}
		#endregion
	}
}
