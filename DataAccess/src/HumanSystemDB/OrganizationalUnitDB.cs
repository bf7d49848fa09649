using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 组织单元（ORG_Unit）。单元的上下级由编码决定：下级的编码是上级编码加“.”再加本级编码。
	/// 类别 CategoryID：1 集团、2 公司、3 团队、4 部门、5 非部门虚拟单位。
	/// </summary>
	public class OrganizationalUnitDB : RowDB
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
		/// 单元及其所有下级中的岗位（ID 列）。
		/// </summary>
		public DataTable AllPositions
		{
			get
			{
				return Select(@"SELECT P.ID FROM ORG_Position P INNER JOIN ORG_Unit U ON P.UnitID = U.ID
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
		/// 新建组织单元：编码为上级编码加“.”加本级编码，返回新单元的ID。
		/// </summary>
		public static Guid CreateUnit(Guid parentID, string name, DateTime createTime, string selfCode, Guid unitLevelID, int categoryID)
		{
			OrganizationalUnitDB parent = new OrganizationalUnitDB(parentID);
			Guid frameworkID = parent.Exists ? parent.FrameworkID : AdminFrameworkID;
			string code = parent.Exists ? parent.Code + "." + selfCode : selfCode;
			string fullName = parent.Exists ? parent.FullName + "_" + name : name;
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO ORG_Unit (ID, Code, Name, FullName, SelfCode, OrderCode, CategoryID, StatusID,
					UnitLevel, FrameworkID, CreateTime) VALUES (?, ?, ?, ?, ?, ?, ?, 1, ?, ?, ?)",
				P("ID", id), P("Code", code), P("Name", name), P("FullName", fullName), P("SelfCode", selfCode),
				P("OrderCode", code), P("CategoryID", categoryID), P("UnitLevel", unitLevelID), P("FrameworkID", frameworkID),
				P("CreateTime", createTime));
			return id;
		}

		/// <summary>
		/// 修改组织单元的名称、成立时间、本级编码（及由此而来的编码）与级别。
		/// </summary>
		public static void UpdateUnit(Guid id, string name, DateTime createTime, string selfCode, Guid unitLevelID)
		{
			OrganizationalUnitDB unit = new OrganizationalUnitDB(id);
			string code = unit.Code;
			int dot = code.LastIndexOf('.');
			string newCode = (dot < 0 ? "" : code.Substring(0, dot + 1)) + selfCode;
			DbUtils.RunCommand("UPDATE ORG_Unit SET Name = ?, CreateTime = ?, SelfCode = ?, Code = ?, UnitLevel = ? WHERE ID = ?",
				P("Name", name), P("CreateTime", createTime), P("SelfCode", selfCode), P("Code", newCode),
				P("UnitLevel", unitLevelID), P("ID", id));
			if (newCode != code)
			{
				// 下级单元的编码随之改变
				DbUtils.RunCommand("UPDATE ORG_Unit SET Code = ? || substring(Code from ?) WHERE Code LIKE ?",
					P("NewCode", newCode), P("Start", code.Length + 1), P("Code", code + ".%"));
			}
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

		protected static int Count(Guid unitID, string sql)
		{
			return RowDB.Count(sql, P("ID", unitID));
		}
	}
}
