using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 组织单元的移动：同级排序（排序码互换）与上级调整（编码、排序码、全称随新上级改变）。
	/// 排序码每级五位：下级的排序码为上级的排序码加五位序号。
	/// </summary>
	public partial class OrganizationalUnitDB
	{
		#region 移动
		/// <summary>
		/// 编码为 code 的单元的同级单元（同一上级的直接下级，含自己）：ID、Code、OrderCode、Name，按排序码、编码排序。
		/// </summary>
		public static DataTable GetSiblings(Guid frameworkID, string code)
		{
			int dot = code.LastIndexOf('.');
			if (dot < 0)
			{
				return Select(@"SELECT ID, Code, OrderCode, Name FROM ORG_Unit WHERE FrameworkID = ? AND StatusID = 1
						AND Code NOT LIKE ? ORDER BY OrderCode, Code", P("FrameworkID", frameworkID), P("Code", "%.%"));
			}
			string parent = code.Substring(0, dot);
			return Select(@"SELECT ID, Code, OrderCode, Name FROM ORG_Unit WHERE FrameworkID = ? AND StatusID = 1
					AND Code LIKE ? AND Code NOT LIKE ? ORDER BY OrderCode, Code",
				P("FrameworkID", frameworkID), P("Code", parent + ".%"), P("Code2", parent + ".%.%"));
		}

		/// <summary>
		/// 编码为 code 的单元及其所有下级：排序码的开头 oldOrderCode 换成 newOrderCode。
		/// </summary>
		public static void ReplaceOrderCode(Guid frameworkID, string code, string oldOrderCode, string newOrderCode)
		{
			DbUtils.RunCommand(@"UPDATE ORG_Unit SET OrderCode = ? || substring(OrderCode from ?)
					WHERE FrameworkID = ? AND (Code = ? OR Code LIKE ?) AND OrderCode LIKE ?",
				P("NewOrderCode", newOrderCode), P("Start", oldOrderCode.Length + 1), P("FrameworkID", frameworkID),
				P("Code", code), P("Code2", code + ".%"), P("OrderCode", oldOrderCode + "%"));
		}

		/// <summary>
		/// 单元（连同其所有下级）移到新上级下：编码为新上级下的下一个编码，排序码为新上级下的下一个排序码，
		/// 全称为新上级全称加“_”加名称；下级的编码、排序码与全称的开头随之改变。
		/// </summary>
		public static void SetParent(Guid unitID, Guid parentID)
		{
			OrganizationalUnitDB unit = new OrganizationalUnitDB(unitID);
			OrganizationalUnitDB parent = new OrganizationalUnitDB(parentID);
			string oldCode = unit.Code, oldOrder = unit.OrderCode, oldFull = unit.FullName;
			string newCode = NextCode(unit.FrameworkID, parent.Code);
			string newOrder = NextOrderCode(unit.FrameworkID, parent.OrderCode);
			string newFull = parent.FullName + "_" + unit.Name;
			// 先改下级（以旧编码找），再改本单元
			DbUtils.RunCommand(@"UPDATE ORG_Unit SET Code = ? || substring(Code from ?),
					OrderCode = ? || substring(OrderCode from ?), FullName = ? || substring(FullName from ?)
					WHERE FrameworkID = ? AND Code LIKE ?",
				P("Code", newCode), P("CodeStart", oldCode.Length + 1),
				P("OrderCode", newOrder), P("OrderStart", oldOrder.Length + 1),
				P("FullName", newFull), P("FullStart", oldFull.Length + 1),
				P("FrameworkID", unit.FrameworkID), P("OldCode", oldCode + ".%"));
			DbUtils.RunCommand("UPDATE ORG_Unit SET Code = ?, OrderCode = ?, FullName = ? WHERE ID = ?",
				P("Code", newCode), P("OrderCode", newOrder), P("FullName", newFull), P("ID", unitID));
			// 组织架构码：新上级的组织架构码加“.”加本级组织架构码（原码的最后一段）
			string oldK3 = unit.K3UnitCode;
			if (oldK3.Length > 0)
			{
				ReplaceK3UnitCode(unit.FrameworkID, newCode, oldK3, NewK3UnitCode(parent.K3UnitCode, oldK3.Substring(oldK3.LastIndexOf('.') + 1)));
			}
			// 岗位编码以所在单元的编码开头，随之改变
			DbUtils.RunCommand(@"UPDATE ORG_Position SET Code = ? || substring(Code from ?) WHERE Code LIKE ?
					AND UnitID IN (SELECT ID FROM ORG_Unit WHERE FrameworkID = ? AND (Code = ? OR Code LIKE ?))",
				P("Code", newCode), P("CodeStart", oldCode.Length + 1), P("OldCode", oldCode + ".%"),
				P("FrameworkID", unit.FrameworkID), P("NewCode", newCode), P("NewCode2", newCode + ".%"));
		}

		private static string NewK3UnitCode(string parentK3UnitCode, string selfK3UnitCode)
		{
			return (parentK3UnitCode ?? "").Length == 0 ? selfK3UnitCode : parentK3UnitCode + "." + selfK3UnitCode;
		}

		/// <summary>
		/// 编码为 code 的单元及其所有下级：组织架构码的开头 oldK3UnitCode 换成 newK3UnitCode。
		/// </summary>
		private static void ReplaceK3UnitCode(Guid frameworkID, string code, string oldK3UnitCode, string newK3UnitCode)
		{
			DbUtils.RunCommand(@"UPDATE ORG_Unit SET K3UnitCode = ? || substring(K3UnitCode from ?)
					WHERE FrameworkID = ? AND (Code = ? OR Code LIKE ?) AND (K3UnitCode = ? OR K3UnitCode LIKE ?)",
				P("NewK3", newK3UnitCode), P("Start", oldK3UnitCode.Length + 1), P("FrameworkID", frameworkID),
				P("Code", code), P("Code2", code + ".%"), P("OldK3", oldK3UnitCode), P("OldK3Sub", oldK3UnitCode + ".%"));
		}

		/// <summary>
		/// 组织架构码为 k3UnitCode 的单元移到组织架构码为 parentK3UnitCode 的单元下时，其本身及下级的新组织架构码
		/// 已被其他单元（不在移动的单元之中）使用的那些单元：ID、Name、K3UnitCode。
		/// </summary>
		public static DataTable GetK3UnitCodeConflicts(string k3UnitCode, string parentK3UnitCode)
		{
			k3UnitCode = k3UnitCode ?? "";
			string newK3 = NewK3UnitCode(parentK3UnitCode, k3UnitCode.Substring(k3UnitCode.LastIndexOf('.') + 1));
			if (k3UnitCode.Length == 0 || newK3 == k3UnitCode)
				return Select("SELECT ID, Name, K3UnitCode FROM ORG_Unit WHERE 1 = 0");
			return Select(@"SELECT O.ID, O.Name, O.K3UnitCode FROM ORG_Unit O WHERE O.K3UnitCode NOT LIKE ? AND O.K3UnitCode <> ?
					AND O.K3UnitCode IN (SELECT ? || substring(M.K3UnitCode from ?) FROM ORG_Unit M WHERE M.K3UnitCode = ? OR M.K3UnitCode LIKE ?)
					ORDER BY O.K3UnitCode",
				P("Sub", k3UnitCode + ".%"), P("Self", k3UnitCode), P("NewK3", newK3), P("Start", k3UnitCode.Length + 1),
				P("Moving", k3UnitCode), P("MovingSub", k3UnitCode + ".%"));
		}

		/// <summary>
		/// 组织架构码为 k3UnitCode 的单元（及其下级）改用 parentK3UnitCode 下的本级组织架构码 selfK3UnitCode。
		/// </summary>
		public static void MoveK3UnitCode(string k3UnitCode, string parentK3UnitCode, string selfK3UnitCode)
		{
			string newK3 = NewK3UnitCode(parentK3UnitCode, selfK3UnitCode);
			DbUtils.RunCommand(@"UPDATE ORG_Unit SET K3UnitCode = ? || substring(K3UnitCode from ?) WHERE K3UnitCode = ? OR K3UnitCode LIKE ?",
				P("NewK3", newK3), P("Start", k3UnitCode.Length + 1), P("Old", k3UnitCode), P("OldSub", k3UnitCode + ".%"));
		}
		#endregion

		#region 撤销
		/// <summary>
		/// 单元及其所有下级中兼职（IsPrimary = 0）的在职员工（ID 列）。
		/// </summary>
		public DataTable AllPartTimeMembers
		{
			get
			{
				return Select(@"SELECT DISTINCT E.EM_ID AS ID FROM HM_Employees E
						INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID
						INNER JOIN ORG_Position P ON P.ID = PE.PositionID
						INNER JOIN ORG_Unit U ON U.ID = P.UnitID
						WHERE (U.ID = ? OR U.Code LIKE ?) AND U.FrameworkID = ? AND PE.IsPrimary = 0 AND E.Status = 1 AND P.IsDelete = 0",
					P("ID", m_id), P("Code", Code + ".%"), P("FrameworkID", FrameworkID));
			}
		}

		/// <summary>
		/// 撤销单元及其所有下级单元（StatusID 0，推断：只见 1 为在用）与其中的岗位（IsDelete 1），结束日期为 endDate。
		/// </summary>
		public static void QuashWithSub(Guid unitID, DateTime endDate)
		{
			OrganizationalUnitDB unit = new OrganizationalUnitDB(unitID);
			DbUtils.RunCommand(@"UPDATE ORG_Position SET IsDelete = 1, PositionEndTime = ? WHERE IsDelete = 0 AND UnitID IN
					(SELECT ID FROM ORG_Unit WHERE FrameworkID = ? AND (ID = ? OR Code LIKE ?))",
				P("EndTime", endDate), P("FrameworkID", unit.FrameworkID), P("ID", unitID), P("Code", unit.Code + ".%"));
			DbUtils.RunCommand("UPDATE ORG_Unit SET StatusID = 0, EndTime = ? WHERE FrameworkID = ? AND (ID = ? OR Code LIKE ?)",
				P("EndTime", endDate), P("FrameworkID", unit.FrameworkID), P("ID", unitID), P("Code", unit.Code + ".%"));
		}

		/// <summary>
		/// 单元及其所有下级单元的岗位上的员工移入人力资源池（HM_EmployeePool：员工与原岗位），解除其任职。
		/// </summary>
		public static void MoveMembersToPool(Guid unitID)
		{
			OrganizationalUnitDB unit = new OrganizationalUnitDB(unitID);
			const string positions = @"SELECT P.ID FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE U.FrameworkID = ? AND (U.ID = ? OR U.Code LIKE ?)";
			DbUtils.RunCommand("INSERT INTO HM_EmployeePool (EM_ID, PositionID) SELECT EmID, PositionID FROM ORG_Position_Employee WHERE PositionID IN ("
				+ positions + ")", P("FrameworkID", unit.FrameworkID), P("ID", unitID), P("Code", unit.Code + ".%"));
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE PositionID IN (" + positions + ")",
				P("FrameworkID", unit.FrameworkID), P("ID", unitID), P("Code", unit.Code + ".%"));
		}
		#endregion
	}
}
