using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 单元的成员（ORG_Unit_Member：团队与非部门虚拟单位的员工）。
	/// </summary>
	public abstract class UnitMemberDB : RowDB
	{
		protected UnitMemberDB(Guid id, string sql) : base(id, sql)
		{
		}

		public Guid PrincipalID { get { return GetGuid("PrincipalID"); } }
		public string Description { get { return GetString("Description"); } }

		/// <summary>成员（ID 列）</summary>
		public DataTable Members
		{
			get { return Select("SELECT EmID AS ID FROM ORG_Unit_Member WHERE UnitID = ?", P("UnitID", m_id)); }
		}

		/// <summary>
		/// 部门（及下级）中还不是本单元成员的在职员工（ID 列）。
		/// </summary>
		protected static DataTable CanBeAddMemberIDs(Guid unitID, Guid departmentID)
		{
			return Select(@"SELECT DISTINCT PE.EmID AS ID FROM ORG_Position_Employee PE
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID INNER JOIN ORG_Unit D ON D.ID = ?
					WHERE (U.ID = D.ID OR U.Code LIKE D.Code || '.%') AND E.Status = 1
					AND PE.EmID NOT IN (SELECT EmID FROM ORG_Unit_Member WHERE UnitID = ?)",
				P("DeptID", departmentID), P("UnitID", unitID));
		}

		public static void AddMember(Guid unitID, Guid emID)
		{
			if (Count("SELECT COUNT(*) FROM ORG_Unit_Member WHERE UnitID = ? AND EmID = ?", P("UnitID", unitID), P("EmID", emID)) == 0)
				DbUtils.RunCommand("INSERT INTO ORG_Unit_Member (UnitID, EmID) VALUES (?, ?)", P("UnitID", unitID), P("EmID", emID));
		}

		public static void AddMembers(Guid unitID, Guid[] emIDs)
		{
			foreach (Guid emID in emIDs)
				AddMember(unitID, emID);
		}

		public static void DeleteMember(Guid unitID, Guid emID)
		{
			DbUtils.RunCommand("DELETE FROM ORG_Unit_Member WHERE UnitID = ? AND EmID = ?", P("UnitID", unitID), P("EmID", emID));
		}

		public static void DeleteMembers(Guid unitID, Guid[] emIDs)
		{
			foreach (Guid emID in emIDs)
				DeleteMember(unitID, emID);
		}
	}

	/// <summary>
	/// 团队（ORG_Unit 中 CategoryID = 3 的单元，及 ORG_Team：负责人、任务地址、日程、说明）。
	/// </summary>
	public class TeamDB : UnitMemberDB
	{
		public TeamDB(Guid id) : base(id, "SELECT U.*, T.* FROM ORG_Unit U LEFT OUTER JOIN ORG_Team T ON T.UnitID = U.ID WHERE U.ID = ?")
		{
		}

		public string TaskUrl { get { return GetString("TaskUrl"); } }
		public string Schedule { get { return GetString("Schedule"); } }

		public static DataTable GetCanBeAddMemberIDs(Guid departmentID)
		{
			return Select(@"SELECT DISTINCT PE.EmID AS ID FROM ORG_Position_Employee PE
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					WHERE P.UnitID = ? AND E.Status = 1", P("UnitID", departmentID));
		}

		public static Guid Create(Guid parentid, string name, DateTime createtime, Guid principalid, string taskUrl, string schedule, string description)
		{
			Guid id = OrganizationalUnitDB.CreateUnit(parentid, name, createtime, id8(), Guid.Empty, 3);
			DbUtils.RunCommand("INSERT INTO ORG_Team (UnitID, PrincipalID, TaskUrl, Schedule, Description) VALUES (?, ?, ?, ?, ?)",
				P("UnitID", id), P("PrincipalID", principalid), P("TaskUrl", taskUrl), P("Schedule", schedule), P("Description", description));
			return id;
		}

		public static void Update(Guid id, string newname, Guid principalid, string taskUrl, string schedule, string description, DateTime createtime)
		{
			DbUtils.RunCommand("UPDATE ORG_Unit SET Name = ?, CreateTime = ? WHERE ID = ?", P("Name", newname), P("CreateTime", createtime), P("ID", id));
			DbUtils.RunCommand("UPDATE ORG_Team SET PrincipalID = ?, TaskUrl = ?, Schedule = ?, Description = ? WHERE UnitID = ?",
				P("PrincipalID", principalid), P("TaskUrl", taskUrl), P("Schedule", schedule), P("Description", description), P("UnitID", id));
		}

		/// <summary>
		/// 团队与虚拟单位没有本级编码输入：取一个短的唯一编码。
		/// </summary>
		internal static string id8()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
		}
	}

	/// <summary>
	/// 非部门虚拟单位（ORG_Unit 中 CategoryID = 5 的单元，及 ORG_UnknowUnit：负责人、说明）。
	/// </summary>
	public class UnknowUnitDB : UnitMemberDB
	{
		public UnknowUnitDB(Guid id) : base(id, "SELECT U.*, K.* FROM ORG_Unit U LEFT OUTER JOIN ORG_UnknowUnit K ON K.UnitID = U.ID WHERE U.ID = ?")
		{
		}

		public DataTable GetCanBeAddMemberIDs(Guid departmentID)
		{
			return CanBeAddMemberIDs(m_id, departmentID);
		}

		public static Guid Create(Guid frameworkid, Guid parentid, string name, DateTime createtime, Guid principalid, string description)
		{
			Guid id = OrganizationalUnitDB.CreateUnit(parentid, name, createtime, TeamDB.id8(), Guid.Empty, 5);
			if (frameworkid != Guid.Empty)
				DbUtils.RunCommand("UPDATE ORG_Unit SET FrameworkID = ? WHERE ID = ?", P("FrameworkID", frameworkid), P("ID", id));
			DbUtils.RunCommand("INSERT INTO ORG_UnknowUnit (UnitID, PrincipalID, Description) VALUES (?, ?, ?)",
				P("UnitID", id), P("PrincipalID", principalid), P("Description", description));
			return id;
		}

		public static void Update(Guid id, string newname, Guid principalid, string description)
		{
			DbUtils.RunCommand("UPDATE ORG_Unit SET Name = ? WHERE ID = ?", P("Name", newname), P("ID", id));
			DbUtils.RunCommand("UPDATE ORG_UnknowUnit SET PrincipalID = ?, Description = ? WHERE UnitID = ?",
				P("PrincipalID", principalid), P("Description", description), P("UnitID", id));
		}
	}
}
