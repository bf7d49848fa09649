using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 组织单元（ORG_Unit）。单元的上下级由编码决定：下级的编码是上级编码加“.”再加四位序号。
	/// 类别 CategoryID：1 集团、2 公司、3 团队、4 部门、5 非部门虚拟单位。
	/// </summary>
	public partial class OrganizationalUnitDB : RowDB
	{
		/// <summary>行政组织架构</summary>
		public static readonly Guid AdminFrameworkID = new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B");

		protected OrganizationalUnitDB(Guid id) : base(id, "SELECT * FROM ORG_Unit WHERE ID = ?")
		{
		}

		public static OrganizationalUnitDB GetOrganizationalUnitDB(Guid id)
		{
			return new OrganizationalUnitDB(id);
		}

		public string Name { get { return GetString("Name"); } }
		public string Code { get { return GetString("Code"); } }
		public string FullName { get { return GetString("FullName"); } }
		public string SelfCode { get { return GetString("SelfCode"); } }
		public int CategoryID { get { return GetInt32("CategoryID"); } }
		public int StatusID { get { return GetInt32("StatusID"); } }
		public Guid UnitLevel { get { return GetGuid("UnitLevel"); } }
		public Guid FrameworkID { get { return GetGuid("FrameworkID"); } }
		public DateTime CreateTime { get { return GetDateTime("CreateTime"); } }
		public string K3UnitCode { get { return GetString("K3UnitCode"); } }

		/// <summary>
		/// 上级单元的ID（编码去掉最后一段）；没有上级时为 Guid.Empty。
		/// </summary>
		public Guid ParentID
		{
			get
			{
				string code = Code;
				int dot = code.LastIndexOf('.');
				if (dot < 0)
					return Guid.Empty;
				object id = DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ? AND FrameworkID = ?",
					P("Code", code.Substring(0, dot)), P("FrameworkID", FrameworkID));
				return DbUtils.GetGuidValue(id);
			}
		}

		/// <summary>
		/// 直接下级中属于给定类别的单元（ID 列），按编码排序。
		/// </summary>
		public DataTable NextUnits(int categoryID)
		{
			return Select(@"SELECT ID FROM ORG_Unit WHERE Code LIKE ? AND Code NOT LIKE ? AND FrameworkID = ?
					AND CategoryID = ? AND StatusID = 1 ORDER BY Code",
				P("Code", Code + ".%"), P("Code2", Code + ".%.%"), P("FrameworkID", FrameworkID), P("CategoryID", categoryID));
		}

		/// <summary>
		/// 所有下级（含间接下级）中属于给定类别的单元（ID 列），按编码排序。
		/// </summary>
		public DataTable AllSubUnits(int categoryID)
		{
			return Select(@"SELECT ID FROM ORG_Unit WHERE Code LIKE ? AND FrameworkID = ?
					AND CategoryID = ? AND StatusID = 1 ORDER BY Code",
				P("Code", Code + ".%"), P("FrameworkID", FrameworkID), P("CategoryID", categoryID));
		}

		/// <summary>所有下级部门</summary>
		public DataTable SubDepartments { get { return AllSubUnits(4); } }
		/// <summary>所有下级团队</summary>
		public DataTable SubTeams { get { return AllSubUnits(3); } }
		/// <summary>直接下级团队</summary>
		public DataTable NextTeams { get { return NextUnits(3); } }
		/// <summary>直接下级部门</summary>
		public DataTable NextDepartments { get { return NextUnits(4); } }
		/// <summary>所有下级公司</summary>
		public DataTable SubCompanies { get { return AllSubUnits(2); } }
		/// <summary>直接下级单元（各类别）</summary>
		public DataTable NextUnitIDs
		{
			get
			{
				return Select(@"SELECT ID FROM ORG_Unit WHERE Code LIKE ? AND Code NOT LIKE ? AND FrameworkID = ? AND StatusID = 1 ORDER BY Code",
					P("Code", Code + ".%"), P("Code2", Code + ".%.%"), P("FrameworkID", FrameworkID));
			}
		}

		/// <summary>
		/// 组织架构中编码为 code 的单元ID；没有时为 Guid.Empty。
		/// </summary>
		public static Guid GetUnitID(Guid frameworkID, string code)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE FrameworkID = ? AND Code = ?",
				P("FrameworkID", frameworkID), P("Code", code)));
		}

		/// <summary>
		/// 集团：行政组织中 CategoryID = 1 的单元；没有时为 Guid.Empty。
		/// </summary>
		public static Guid BusinessGroupID
		{
			get
			{
				return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
					"SELECT ID FROM ORG_Unit WHERE CategoryID = 1 AND StatusID = 1 AND FrameworkID = ? ORDER BY Code", P("FrameworkID", AdminFrameworkID)));
			}
		}
		/// <summary>所有下级非部门虚拟单位</summary>
		public DataTable SubUnitIDs { get { return AllSubUnits(5); } }
		/// <summary>直接下级非部门虚拟单位</summary>
		public DataTable NextUnknows { get { return NextUnits(5); } }

		/// <summary>
		/// 单元及其所有下级中的岗位（ID、Name、ParentID、UnitID：职位树按上级与所在单元排列）。
		/// </summary>
		public DataTable AllPositions
		{
			get
			{
				return Select(@"SELECT P.ID, P.Name, P.ParentID, P.UnitID FROM ORG_Position P INNER JOIN ORG_Unit U ON P.UnitID = U.ID
						WHERE (U.ID = ? OR U.Code LIKE ?) AND P.IsDelete = 0 ORDER BY P.Code",
					P("ID", m_id), P("Code", Code + ".%"));
			}
		}

		/// <summary>排序码</summary>
		public string OrderCode { get { return GetString("OrderCode"); } }

		/// <summary>
		/// 所有下级单元（各类别，含间接下级）：ID、Name、Code、OrderCode、CategoryID（byte），按排序码排序。
		/// </summary>
		public DataTable SubUnits
		{
			get
			{
				return ByteColumns(Select(@"SELECT ID, Name, Code, OrderCode, CategoryID FROM ORG_Unit
						WHERE Code LIKE ? AND FrameworkID = ? AND StatusID = 1 ORDER BY OrderCode, Code",
					P("Code", Code + ".%"), P("FrameworkID", FrameworkID)), "CategoryID");
			}
		}

		/// <summary>
		/// 本单元的负责岗位（ID 列）。
		/// </summary>
		public DataTable PrincipalPositions
		{
			get
			{
				return Select("SELECT ID FROM ORG_Position WHERE UnitID = ? AND IsPrincipal = 1 AND IsDelete = 0 ORDER BY Code", P("UnitID", m_id));
			}
		}

		/// <summary>
		/// 本单元的根岗位（ID 列）：上级岗位不是本单元在用岗位的岗位，按编码排序。
		/// </summary>
		public DataTable RootPositions
		{
			get
			{
				return Select(@"SELECT ID FROM ORG_Position WHERE UnitID = ? AND IsDelete = 0 AND (ParentID IS NULL
						OR ParentID NOT IN (SELECT ID FROM ORG_Position WHERE UnitID = ? AND IsDelete = 0)) ORDER BY Code",
					P("UnitID", m_id), P("UnitID2", m_id));
			}
		}

		/// <summary>
		/// 本单元负责岗位上的在职员工（ID 列），主职在前。
		/// </summary>
		public DataTable Principals
		{
			get
			{
				return Select(@"SELECT E.EM_ID AS ID FROM HM_Employees E
						INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID
						INNER JOIN ORG_Position P ON P.ID = PE.PositionID
						WHERE P.UnitID = ? AND P.IsPrincipal = 1 AND P.IsDelete = 0 AND E.Status = 1
						ORDER BY PE.IsPrimary DESC, P.Code, E.Code",
					P("UnitID", m_id));
			}
		}

		/// <summary>
		/// 本单元的岗位（ID 列）。
		/// </summary>
		public DataTable Positions
		{
			get
			{
				return Select("SELECT ID FROM ORG_Position WHERE UnitID = ? AND IsDelete = 0 ORDER BY Code", P("UnitID", m_id));
			}
		}

		/// <summary>
		/// 单元及其所有下级中的在职员工（ID 列）。
		/// </summary>
		public DataTable AllMembers
		{
			get
			{
				return Select(@"SELECT DISTINCT E.EM_ID AS ID FROM HM_Employees E
						INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID
						INNER JOIN ORG_Position P ON P.ID = PE.PositionID
						INNER JOIN ORG_Unit U ON U.ID = P.UnitID
						WHERE (U.ID = ? OR U.Code LIKE ?) AND E.Status = 1",
					P("ID", m_id), P("Code", Code + ".%"));
			}
		}

		/// <summary>
		/// 单元及其所有下级中的在职员工与其任职单元：UnitID、EMID、Name、Code，按单元、员工编码排序。
		/// </summary>
		public DataTable AllMembersWithUnit
		{
			get
			{
				return Select(@"SELECT DISTINCT U.ID AS UnitID, E.EM_ID AS EMID, E.Name, E.Code, U.Code AS UnitCode FROM HM_Employees E
						INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID
						INNER JOIN ORG_Position P ON P.ID = PE.PositionID
						INNER JOIN ORG_Unit U ON U.ID = P.UnitID
						WHERE (U.ID = ? OR U.Code LIKE ?) AND E.Status = 1 AND P.IsDelete = 0 ORDER BY U.Code, E.Code",
					P("ID", m_id), P("Code", Code + ".%"));
			}
		}

		/// <summary>
		/// 新建组织单元：编码为上级编码加“.”加四位序号（没有上级时为本级编码），返回新单元的ID。
		/// </summary>
		public static Guid CreateUnit(Guid parentID, string name, DateTime createTime, string selfCode, Guid unitLevelID, int categoryID)
		{
			OrganizationalUnitDB parent = new OrganizationalUnitDB(parentID);
			Guid frameworkID = parent.Exists ? parent.FrameworkID : AdminFrameworkID;
			string code = parent.Exists ? NextCode(frameworkID, parent.Code) : selfCode;
			string fullName = parent.Exists ? parent.FullName + "_" + name : name;
			string orderCode = NextOrderCode(frameworkID, parent.Exists ? parent.OrderCode : "");
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO ORG_Unit (ID, Code, Name, FullName, SelfCode, OrderCode, CategoryID, StatusID,
					UnitLevel, FrameworkID, CreateTime) VALUES (?, ?, ?, ?, ?, ?, ?, 1, ?, ?, ?)",
				P("ID", id), P("Code", code), P("Name", name), P("FullName", fullName), P("SelfCode", selfCode),
				P("OrderCode", orderCode), P("CategoryID", categoryID), P("UnitLevel", unitLevelID), P("FrameworkID", frameworkID),
				P("CreateTime", createTime));
			return id;
		}

		/// <summary>
		/// 上级编码为 parentCode 的新下级的编码：上级编码加“.”加四位序号，序号为同级中最大的加一（推断：给定的页面
		/// AddNewPosition、JobFrameSet、MoveOrganizationalUnit、OrgView 从单元的编码去掉末尾五个字符得上级的编码，最上一级为 KD01）。
		/// </summary>
		public static string NextCode(Guid frameworkID, string parentCode)
		{
			int last = 0, number;
			foreach (DataRow row in Select("SELECT Code FROM ORG_Unit WHERE FrameworkID = ? AND Code LIKE ?",
				P("FrameworkID", frameworkID), P("Code", parentCode + ".____")).Rows)
			{
				if (int.TryParse(row[0].ToString().Substring(parentCode.Length + 1), out number) && number > last)
					last = number;
			}
			return parentCode + "." + (last + 1).ToString("D4");
		}

		/// <summary>
		/// 上级排序码为 parentOrderCode 的新下级的排序码：上级排序码加五位序号，序号为同级中最大的加一
		/// （推断：组织架构树按每级五位从下级的排序码取上级的排序码）。
		/// </summary>
		public static string NextOrderCode(Guid frameworkID, string parentOrderCode)
		{
			object max = DbUtils.RunScalarCommand("SELECT MAX(OrderCode) FROM ORG_Unit WHERE FrameworkID = ? AND OrderCode LIKE ?",
				P("FrameworkID", frameworkID), P("OrderCode", parentOrderCode + "_____"));
			int last = max is string ? int.Parse(((string)max).Substring(parentOrderCode.Length)) : 0;
			return parentOrderCode + (last + 1).ToString("D5");
		}

		/// <summary>
		/// 修改组织单元的名称、成立时间、本级编码与级别（编码不变）。
		/// </summary>
		public static void UpdateUnit(Guid id, string name, DateTime createTime, string selfCode, Guid unitLevelID)
		{
			DbUtils.RunCommand("UPDATE ORG_Unit SET Name = ?, CreateTime = ?, SelfCode = ?, UnitLevel = ? WHERE ID = ?",
				P("Name", name), P("CreateTime", createTime), P("SelfCode", selfCode), P("UnitLevel", unitLevelID), P("ID", id));
		}

		/// <summary>
		/// 单元的负责岗位：在单元下新建一个负责岗位（名称为空时不建）。
		/// </summary>
		public static void CreatePrincipalPosition(Guid unitID, string name, Guid jobID, DateTime createTime, DateTime endTime, Guid parentID)
		{
			if (name == null || name.Length == 0)
				return;
			PositionDB.CreateWithDescription(name, unitID, jobID, 1, parentID, "", createTime, endTime, 1, null);
		}

		/// <summary>
		/// 单元及其所有下级中编码的最大段数（编码按“.”分段）。
		/// </summary>
		public int TotalLevels
		{
			get
			{
				int levels = 0;
				foreach (DataRow row in Select("SELECT Code FROM ORG_Unit WHERE (ID = ? OR Code LIKE ?) AND FrameworkID = ? AND StatusID = 1",
					P("ID", m_id), P("Code", Code + ".%"), P("FrameworkID", FrameworkID)).Rows)
				{
					levels = Math.Max(levels, row["Code"].ToString().Split('.').Length);
				}
				return levels;
			}
		}

		/// <summary>
		/// 把“单元编码 LIKE 前缀%”的条件（任一前缀）接在 sql 后，前缀作参数；ranges 为 null 或空时不加条件。
		/// </summary>
		private static string RangeCondition(string column, string[] ranges, System.Collections.Generic.List<IDbDataParameter> prams)
		{
			if (ranges == null || ranges.Length == 0)
				return "";
			string[] parts = new string[ranges.Length];
			for (int i = 0; i < ranges.Length; i++)
			{
				parts[i] = column + " LIKE ?";
				prams.Add(P("Range" + i, (ranges[i] ?? "") + "%"));
			}
			return " AND (" + string.Join(" OR ", parts) + ")";
		}

		/// <summary>
		/// 单元的负责岗位：positionid、positionname、Code，按编码排序；单元编码须在权限范围 ranges 内。
		/// </summary>
		public static DataTable GetPrincipalPositions(Guid unitID, string[] ranges)
		{
			var prams = new System.Collections.Generic.List<IDbDataParameter> { P("UnitID", unitID) };
			string sql = @"SELECT P.ID AS positionid, P.Name AS positionname, P.Code FROM ORG_Position P
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE P.UnitID = ? AND P.IsPrincipal = 1 AND P.IsDelete = 0"
				+ RangeCondition("U.Code", ranges, prams) + " ORDER BY P.Code";
			return Select(sql, prams.ToArray());
		}

		/// <summary>
		/// 直接下级中属于给定类别的在用单元：UnitID、Name、FullName、Code、SelfCode，按排序码、编码排序。
		/// </summary>
		public static DataTable GetLowerUnits(Guid unitID, int categoryID)
		{
			OrganizationalUnitDB unit = new OrganizationalUnitDB(unitID);
			return Select(@"SELECT ID AS UnitID, Name, FullName, Code, SelfCode FROM ORG_Unit
					WHERE Code LIKE ? AND Code NOT LIKE ? AND FrameworkID = ? AND CategoryID = ? AND StatusID = 1 ORDER BY OrderCode, Code",
				P("Code", unit.Code + ".%"), P("Code2", unit.Code + ".%.%"), P("FrameworkID", unit.FrameworkID), P("CategoryID", categoryID));
		}

		/// <summary>是否已有在用单元以 selfCode 为本级编码</summary>
		public static bool ExistSelfCode(string selfCode)
		{
			return Count("SELECT COUNT(*) FROM ORG_Unit WHERE SelfCode = ? AND StatusID = 1", P("SelfCode", selfCode)) > 0;
		}

		/// <summary>是否已有单元使用组织架构码 k3UnitCode</summary>
		public static bool ExistK3UnitCode(string k3UnitCode)
		{
			return Count("SELECT COUNT(*) FROM ORG_Unit WHERE K3UnitCode = ?", P("K3UnitCode", k3UnitCode)) > 0;
		}

		/// <summary>给单元写入组织架构码</summary>
		public static void SetK3UnitCode(Guid unitID, string k3UnitCode)
		{
			DbUtils.RunCommand("UPDATE ORG_Unit SET K3UnitCode = ? WHERE ID = ?", P("K3UnitCode", k3UnitCode), P("ID", unitID));
		}

		/// <summary>
		/// 组织架构码由 oldCode 改为 newCode，下级单元的组织架构码（oldCode 加“.”开头）随之改变。
		/// </summary>
		public static void ChangeK3UnitCode(string oldCode, string newCode)
		{
			DbUtils.RunCommand("UPDATE ORG_Unit SET K3UnitCode = ? WHERE K3UnitCode = ?", P("NewCode", newCode), P("OldCode", oldCode));
			DbUtils.RunCommand("UPDATE ORG_Unit SET K3UnitCode = ? || substring(K3UnitCode from ?) WHERE K3UnitCode LIKE ?",
				P("NewCode", newCode), P("Start", oldCode.Length + 1), P("OldCode", oldCode + ".%"));
		}

		/// <summary>
		/// 组织架构码为 superior（可带结尾的“.”；空串为最上一级）的单元的直接下级中，最大的本级组织架构码（数字段按长度、再按大小比较）；
		/// 没有下级时为 "0"。
		/// </summary>
		public static string GetCurMaxK3UnitCode(string superior)
		{
			string parent = (superior ?? "").Trim().TrimEnd('.');
			DataTable table = parent.Length == 0
				? Select("SELECT K3UnitCode FROM ORG_Unit WHERE K3UnitCode IS NOT NULL AND K3UnitCode <> '' AND K3UnitCode NOT LIKE ?", P("Code", "%.%"))
				: Select("SELECT K3UnitCode FROM ORG_Unit WHERE K3UnitCode LIKE ? AND K3UnitCode NOT LIKE ?", P("Code", parent + ".%"), P("Code2", parent + ".%.%"));
			string max = "0";
			foreach (DataRow row in table.Rows)
			{
				string code = row[0].ToString();
				string self = code.Substring(code.LastIndexOf('.') + 1);
				long number;
				if (!long.TryParse(self, out number))
					continue;
				if (self.Length > max.Length || (self.Length == max.Length && string.CompareOrdinal(self, max) > 0))
					max = self;
			}
			return max;
		}

		/// <summary>
		/// 组织架构中单元及其所有下级单元里的在职员工：EM_ID、Code、Name、UnitID、UnitName、PositionName（主职），按单元、员工编码排序。
		/// unitCodes 为单元编码前缀（null 或空时为整个组织架构）。
		/// </summary>
		public static DataTable GetEmployeesUnder(Guid frameworkID, string[] unitCodes)
		{
			var prams = new System.Collections.Generic.List<IDbDataParameter> { P("FrameworkID", frameworkID) };
			string sql = @"SELECT E.EM_ID, E.Code, E.Name, U.ID AS UnitID, U.Name AS UnitName, P.Name AS PositionName FROM HM_Employees E
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE U.FrameworkID = ? AND E.Status = 1" + RangeCondition("U.Code", unitCodes, prams) + " ORDER BY U.Code, E.Code";
			return Select(sql, prams.ToArray());
		}

		/// <summary>单元及其所有下级单元里的在职员工，列同上。</summary>
		public static DataTable GetEmployeesUnder(Guid frameworkID, Guid unitID)
		{
			return Select(@"SELECT E.EM_ID, E.Code, E.Name, U.ID AS UnitID, U.Name AS UnitName, P.Name AS PositionName FROM HM_Employees E
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE U.FrameworkID = ? AND E.Status = 1 AND (U.ID = ? OR U.Code LIKE ?) ORDER BY U.Code, E.Code",
				P("FrameworkID", frameworkID), P("ID", unitID), P("Code", new OrganizationalUnitDB(unitID).Code + ".%"));
		}

		/// <summary>
		/// 在异动工作流中、将到单元的岗位上任职而尚未入职的职员（ID 列）。
		/// </summary>
		public static DataTable GetMembersInRedeploy(Guid unitID)
		{
			return Select(@"SELECT DISTINCT R.EmID AS ID FROM HR_Redeploy R INNER JOIN ORG_Position P ON P.ID = R.NewPositionID
					WHERE P.UnitID = ? AND R.Status = 0", P("UnitID", unitID));
		}

		/// <summary>
		/// 组织架构中名称或编码含 key 的在用单元（ID 列），单元编码须在权限范围 ranges 内（null 或空时不限），按编码排序。
		/// </summary>
		public static DataTable SearchUnits(Guid frameworkID, string key, string[] ranges)
		{
			string pattern = "%" + (key ?? "") + "%";
			var prams = new System.Collections.Generic.List<IDbDataParameter> { P("FrameworkID", frameworkID), P("Name", pattern), P("Code", pattern) };
			string sql = "SELECT ID FROM ORG_Unit WHERE FrameworkID = ? AND StatusID = 1 AND (Name LIKE ? OR Code LIKE ?)"
				+ RangeCondition("Code", ranges, prams) + " ORDER BY Code";
			return Select(sql, prams.ToArray());
		}

		/// <summary>所有在用单元：ID、Code、Name、FullName、SelfCode、CategoryID、FrameworkID，按编码排序。</summary>
		public static DataTable GetAllUnits()
		{
			return Select("SELECT ID, Code, Name, FullName, SelfCode, CategoryID, FrameworkID FROM ORG_Unit WHERE StatusID = 1 ORDER BY Code");
		}

		protected static int Count(Guid unitID, string sql)
		{
			return RowDB.Count(sql, P("ID", unitID));
		}
	}
}
