using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 岗位（ORG_Position）与岗位上的员工（ORG_Position_Employee：IsPrimary 1 为主任职、0 为兼职；
	/// TempTransferType 1 为借调调入、2 为借调调出，空为正常任职）。
	/// 岗位编码为上级岗位（没有时为所在单元）的编码加“.”加本级编码；IsDelete 1 为已撤销。
	/// </summary>
	public class PositionDB : RowDB
	{
		public PositionDB(Guid id) : base(id, @"SELECT P.*, T.Name AS PositionTypeName FROM ORG_Position P
				LEFT OUTER JOIN ORG_PositionType T ON T.ID = P.PositionType WHERE P.ID = ?")
		{
		}

		#region 属性
		public string Name { get { return GetString("Name"); } }
		public string Code { get { return GetString("Code"); } }
		public int Number { get { return GetInt32("Number_"); } }
		public int IsAllowExceed { get { return GetInt32("IsAllowExceed"); } }
		public string PositionSelfCode { get { return GetString("PositionSelfCode"); } }
		public string PositionTypeID { get { return GetString("PositionType"); } }
		public string PositionTypeName { get { return GetString("PositionTypeName"); } }
		public Guid UnitID { get { return GetGuid("UnitID"); } }
		public Guid ParentID { get { return GetGuid("ParentID"); } }
		public Guid JobID { get { return GetGuid("JobID"); } }
		public Guid DescriptionID { get { return GetGuid("DescriptionID"); } }
		public bool IsOrgUnitPrincipal { get { return GetInt32("IsPrincipal") == 1; } }

		/// <summary>占编人数：主任职的在职员工数</summary>
		public int RepNumber
		{
			get
			{
				return Count(@"SELECT COUNT(*) FROM ORG_Position_Employee A INNER JOIN HM_Employees B ON A.EmID = B.EM_ID
						WHERE A.PositionID = ? AND A.IsPrimary = 1 AND A.TempTransferType IS NULL AND B.Status = 1", P("ID", m_id));
			}
		}

		/// <summary>直接下级岗位（ID 列）</summary>
		public DataTable NextPositionIDs
		{
			get { return Select("SELECT ID FROM ORG_Position WHERE ParentID = ? AND IsDelete = 0 ORDER BY Code", P("ParentID", m_id)); }
		}

		public int NextPositionNum
		{
			get { return Count("SELECT COUNT(*) FROM ORG_Position WHERE ParentID = ? AND IsDelete = 0", P("ParentID", m_id)); }
		}

		/// <summary>所有下级岗位（ID 列，按编码）</summary>
		public DataTable SubPositionIDs
		{
			get { return Select("SELECT ID FROM ORG_Position WHERE Code LIKE ? AND IsDelete = 0 ORDER BY Code", P("Code", Code + ".%")); }
		}

		public int SubPositionNum
		{
			get { return Count("SELECT COUNT(*) FROM ORG_Position WHERE Code LIKE ? AND IsDelete = 0", P("Code", Code + ".%")); }
		}

		private DataTable Owners(string condition)
		{
			return Select(@"SELECT B.EM_ID AS ID FROM ORG_Position_Employee A INNER JOIN HM_Employees B ON A.EmID = B.EM_ID
					WHERE A.PositionID = ? AND B.Status = 1 AND " + condition + " ORDER BY A.Index_", P("ID", m_id));
		}

		/// <summary>主任职的员工（在编，不含借调）</summary>
		public DataTable InNumberOwnerIDs { get { return Owners("A.IsPrimary = 1 AND A.TempTransferType IS NULL"); } }
		/// <summary>所有任职的员工</summary>
		public DataTable OwnerIDs { get { return Owners("1 = 1"); } }
		/// <summary>在编与借调调入的员工</summary>
		public DataTable HoldOwnerIDs { get { return Owners("A.IsPrimary = 1 AND (A.TempTransferType IS NULL OR A.TempTransferType = 1)"); } }
		/// <summary>兼职的员工</summary>
		public DataTable ParttimeOwnerIDs { get { return Owners("A.IsPrimary = 0"); } }
		/// <summary>借调调入的员工</summary>
		public DataTable TransferInOwners { get { return Owners("A.TempTransferType = 1"); } }
		/// <summary>借调调出的员工</summary>
		public DataTable TransferOutOwners { get { return Owners("A.TempTransferType = 2"); } }

		/// <summary>
		/// 调动流程中（尚未完成）调入本岗位的员工。
		/// </summary>
		public DataTable InRedeployWorkflowOwnerIDs
		{
			get
			{
				return Select(@"SELECT DISTINCT EmID AS ID FROM HR_Redeploy WHERE NewPositionID = ? AND Status = 0", P("ID", m_id));
			}
		}
		#endregion

		#region 实例方法
		public void SetJobID(Guid jobID)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET JobID = ? WHERE ID = ?", P("JobID", jobID), P("ID", m_id));
		}

		/// <summary>
		/// 改变上级岗位，岗位及其下级的编码随之改变；record 为真时记下变更历史。
		/// </summary>
		public void ChangeHighUp(Guid parentID, bool record)
		{
			string oldCode = Code;
			string newCode = NewCode(parentID, UnitID, PositionSelfCode.Length > 0 ? PositionSelfCode : Last(oldCode));
			DbUtils.RunCommand("UPDATE ORG_Position SET ParentID = ?, Code = ? WHERE ID = ?", P("ParentID", parentID), P("Code", newCode), P("ID", m_id));
			DbUtils.RunCommand("UPDATE ORG_Position SET Code = ? || substring(Code from ?) WHERE Code LIKE ?",
				P("NewCode", newCode), P("Start", oldCode.Length + 1), P("Code", oldCode + ".%"));
			if (record)
			{
				DbUtils.RunCommand(@"INSERT INTO ORG_PositionPropertyHistory (ID, PositionID, OldParentID, NewParentID, ChangeDate)
						VALUES (?, ?, ?, ?, ?)",
					P("ID", Guid.NewGuid()), P("PositionID", m_id), P("OldParentID", ParentID), P("NewParentID", parentID), P("ChangeDate", DateTime.Now));
			}
		}

		/// <summary>
		/// 岗位上的员工都移出岗位（进入人员池）。
		/// </summary>
		public void MoveEmployeeToPool()
		{
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE PositionID = ?", P("PositionID", m_id));
		}

		/// <summary>岗位及所有下级岗位上的在职员工</summary>
		public DataTable GetAllEmployeeWithSubPos()
		{
			return Select(@"SELECT DISTINCT B.EM_ID AS ID, B.Name FROM ORG_Position_Employee A
					INNER JOIN HM_Employees B ON A.EmID = B.EM_ID INNER JOIN ORG_Position P ON P.ID = A.PositionID
					WHERE (P.ID = ? OR P.Code LIKE ?) AND B.Status = 1 AND P.IsDelete = 0", P("ID", m_id), P("Code", Code + ".%"));
		}

		/// <summary>岗位及直接下级岗位上的在职员工</summary>
		public DataTable GetAllEmployeeWithOneSubPos()
		{
			return Select(@"SELECT DISTINCT B.EM_ID AS ID, B.Name FROM ORG_Position_Employee A
					INNER JOIN HM_Employees B ON A.EmID = B.EM_ID INNER JOIN ORG_Position P ON P.ID = A.PositionID
					WHERE (P.ID = ? OR P.ParentID = ?) AND B.Status = 1 AND P.IsDelete = 0", P("ID", m_id), P("ParentID", m_id));
		}
		#endregion

		#region 静态方法
		private static string Last(string code)
		{
			int dot = code.LastIndexOf('.');
			return dot < 0 ? code : code.Substring(dot + 1);
		}

		/// <summary>
		/// 新岗位的编码：上级岗位（没有时为所在单元）的编码加“.”加本级编码。
		/// </summary>
		private static string NewCode(Guid parentID, Guid unitID, string selfCode)
		{
			object prefix = parentID != Guid.Empty
				? DbUtils.RunScalarCommand("SELECT Code FROM ORG_Position WHERE ID = ?", P("ID", parentID))
				: DbUtils.RunScalarCommand("SELECT Code FROM ORG_Unit WHERE ID = ?", P("ID", unitID));
			string code = DbUtils.GetStringValue(prefix);
			return code.Length == 0 ? selfCode : code + "." + selfCode;
		}

		public static void AddOwner(Guid id, Guid emid)
		{
			object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", P("EmID", emid));
			DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary, Index_) VALUES (?, ?, ?, ?, 0)",
				P("ID", Guid.NewGuid()), P("EmID", emid), P("PositionID", id), P("IsPrimary", DbUtils.GetInt32Value(count, 0) == 0 ? 1 : 0));
		}

		public static Guid Create(string name, Guid unitid, Guid jobid, int number, Guid parentid)
		{
			return CreateWithDescription(name, unitid, jobid, number, parentid, "", DateTime.Now, DateTime.MinValue, 0, null);
		}

		public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid)
		{
			return CreateWithDescription(name, unitid, jobid, number, parentid, "", DateTime.Now, DateTime.MinValue, 0, null);
		}

		public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid, DateTime createTime, DateTime endTime)
		{
			return CreateWithDescription(name, unitid, jobid, number, parentid, "", createTime, endTime, 0, null);
		}

		/// <summary>
		/// 新建岗位及其（空的）岗位说明，返回岗位ID。principal 为 1 时是单元的负责岗位。
		/// </summary>
		public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid, string positionSelfCode,
			DateTime createTime, DateTime endTime, int principal, string positionType)
		{
			Guid id = Guid.NewGuid();
			Guid descriptionID = Guid.NewGuid();
			string selfCode = positionSelfCode != null && positionSelfCode.Length > 0 ? positionSelfCode : id.ToString("N").Substring(0, 8).ToUpper();
			DbUtils.RunCommand("INSERT INTO ORG_PositionDescription (ID, PositionID, CreateTime) VALUES (?, ?, ?)", P("ID", descriptionID), P("PositionID", id), P("CreateTime", createTime));
			DbUtils.RunCommand(@"INSERT INTO ORG_Position (ID, Code, Name, UnitID, JobID, ParentID, Number_, PositionSelfCode, PositionType,
					IsPrincipal, IsAllowExceed, DescriptionID, CreateTime, PositionEndTime, IsDelete) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, ?, ?, ?, 0)",
				P("ID", id), P("Code", NewCode(parentid, unitid, selfCode)), P("Name", name), P("UnitID", unitid), P("JobID", jobid),
				P("ParentID", parentid), P("Number_", number), P("PositionSelfCode", positionSelfCode ?? ""), P("PositionType", positionType),
				P("IsPrincipal", principal), P("DescriptionID", descriptionID), P("CreateTime", createTime), P("EndTime", endTime));
			return id;
		}

		public static void Update(Guid id, string name, int number, Guid jobid, string positionSelfCode, string positionType)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET Name = ?, Number_ = ?, JobID = ?, PositionSelfCode = ?, PositionType = ? WHERE ID = ?",
				P("Name", name), P("Number_", number), P("JobID", jobid), P("PositionSelfCode", positionSelfCode), P("PositionType", positionType), P("ID", id));
		}

		public static void Update(Guid id, string name, int number, Guid jobid, Guid parentid, string positionSelfCode, string positionType)
		{
			Update(id, name, number, jobid, positionSelfCode, positionType);
			PositionDB position = new PositionDB(id);
			if (position.ParentID != parentid)
				position.ChangeHighUp(parentid, false);
		}

		public static void SetNumber(Guid id, int number)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET Number_ = ? WHERE ID = ?", P("Number_", number), P("ID", id));
		}

		/// <summary>删除岗位、其任职关系与岗位说明</summary>
		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE PositionID = ?", P("PositionID", id));
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescription WHERE PositionID = ?", P("PositionID", id));
			DbUtils.RunCommand("DELETE FROM ORG_Position WHERE ID = ?", P("ID", id));
		}

		/// <summary>撤销岗位（IsDelete = 1）</summary>
		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET IsDelete = 1, PositionEndTime = ? WHERE ID = ?", P("EndTime", DateTime.Now), P("ID", id));
		}

		/// <summary>撤销岗位及其所有下级岗位</summary>
		public static void QuashWithSub(Guid id)
		{
			PositionDB position = new PositionDB(id);
			DbUtils.RunCommand("UPDATE ORG_Position SET IsDelete = 1, PositionEndTime = ? WHERE ID = ? OR Code LIKE ?",
				P("EndTime", DateTime.Now), P("ID", id), P("Code", position.Code + ".%"));
		}

		/// <summary>所有未撤销的岗位（ID 列）</summary>
		public static DataTable List()
		{
			return Select("SELECT ID FROM ORG_Position WHERE IsDelete = 0 ORDER BY Code");
		}

		/// <summary>某职务的岗位（ID 列）</summary>
		public static DataTable List(Guid jobid)
		{
			return Select("SELECT ID FROM ORG_Position WHERE JobID = ? AND IsDelete = 0 ORDER BY Code", P("JobID", jobid));
		}

		/// <summary>
		/// 单元编码范围（rangs：可管理的组织单元编码，含其下级）的条件；没有范围时不限。
		/// </summary>
		private static string RangeCondition(string column, string[] rangs, System.Collections.ArrayList prams)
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

		/// <summary>名称或编码含关键字、在范围内的岗位（ID 列）</summary>
		public static DataTable GetSearchResult(string keyword, string[] rangs)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(P("Name", "%" + keyword + "%"));
			prams.Add(P("Code", "%" + keyword + "%"));
			string sql = @"SELECT P.ID FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE P.IsDelete = 0 AND (P.Name LIKE ? OR P.Code LIKE ?)" + RangeCondition("U.Code", rangs, prams) + " ORDER BY P.Code";
			return Select(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>某岗位的直接下级岗位（ID、Name、Code）</summary>
		public static DataTable GetSubPosByPos(Guid positionID, string[] rangs)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(P("ParentID", positionID));
			string sql = @"SELECT P.ID, P.Name, P.Code FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE P.IsDelete = 0 AND P.ParentID = ?" + RangeCondition("U.Code", rangs, prams) + " ORDER BY P.Code";
			return Select(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>某单元中没有上级岗位（或上级岗位在单元外）的岗位（ID、Name、Code）</summary>
		public static DataTable GetSubPosByOrg(Guid unitID, string[] rangs)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(P("UnitID", unitID));
			string sql = @"SELECT P.ID, P.Name, P.Code FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE P.IsDelete = 0 AND P.UnitID = ? AND (P.ParentID IS NULL OR P.ParentID NOT IN
					(SELECT ID FROM ORG_Position WHERE UnitID = P.UnitID))" + RangeCondition("U.Code", rangs, prams) + " ORDER BY P.Code";
			return Select(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>
		/// 岗位的编制情况：存储过程 HR_SP_PositionOwnerCount（016 PositionMaintainDB 所调，db/schema/030-horg3-position-owner-count.sql）
		/// 的结果，编制页（PositionPositionSettingProperty）所读的形状：0-6 列为岗位（PositionID、FullName、PositionName 等），
		/// 7 列起为职位编制、目前/应有人数、即将离职/到职人数，末列 IsAllowExceed；其他调用者按名读 positionName、positionNumber、
		/// PositionOwnerCount、nextInPositionNumberOwnerCount（应有在编人数）、nextExceedCount。positionids 为逗号分隔的岗位ID，空时为所有岗位。
		/// </summary>
		public static DataTable GetPositionSettingsProperty(string positionids)
		{
			return Select("SELECT * FROM HR_SP_PositionOwnerCount(?, ?)", P("PositionIDs", positionids ?? ""), P("ReturnMessage", ""));
		}

		/// <summary>
		/// 按“岗位ID!是否允许超编”逗号分隔的列表改岗位的 IsAllowExceed。
		/// </summary>
		public static void UpdatePositionsAllowExceed(string positionCodes)
		{
			foreach (string item in positionCodes.Split(','))
			{
				string[] parts = item.Split('!');
				if (parts.Length != 2)
					continue;
				DbUtils.RunCommand("UPDATE ORG_Position SET IsAllowExceed = ? WHERE ID = ?",
					P("IsAllowExceed", int.Parse(parts[1])), P("ID", new Guid(parts[0])));
			}
		}

		public static bool IsExistsPositionSelfCode(string positionSelfCode)
		{
			return Count("SELECT COUNT(*) FROM ORG_Position WHERE PositionSelfCode = ? AND IsDelete = 0", P("PositionSelfCode", positionSelfCode)) > 0;
		}

		public static bool IsExistsPositionName(string positionName, Guid unitID)
		{
			return Count("SELECT COUNT(*) FROM ORG_Position WHERE Name = ? AND UnitID = ? AND IsDelete = 0", P("Name", positionName), P("UnitID", unitID)) > 0;
		}
		#endregion

		/// <summary>
		/// 把岗位设为所在单元的负责岗位。
		/// </summary>
		public static void SetPrincipal(Guid positionID)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET IsPrincipal = 1 WHERE ID = ?", P("ID", positionID));
		}
	}
}
