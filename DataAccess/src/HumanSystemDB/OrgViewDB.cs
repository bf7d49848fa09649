using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 组织架构图方案（ORG_OrgView，表由页面存取的列而来，推断）：FID、FNumber、FName、展现层次 FLevel、FDescription、
	/// 颜色方案 FColor、FCreateDate、创建人 FCreatorID（用户ID）、FType（0 组织架构图，1 管理架构图）、
	/// 是否显示负责人职位和负责人 FIsShowPrincipal、架构图的 SVG 内容 FContent。
	/// </summary>
	public class OrgViewDB : RowDB
	{
		protected OrgViewDB(Guid id) : base(id, "SELECT * FROM ORG_OrgView WHERE FID = ?")
		{
		}

		/// <summary>
		/// 方案列表（actor 为空串时为所有用户的方案，否则为 actor 建立的）：FID、FNumber、FName、FLevel、FDescription、FPlan、
		/// FCreateDate、Name（创建人）、FIsShowUnitPrincipal、FIsDefaultShow、FColor、FIsDefault、FIsShowPrincipal，按编号排序。
		/// FPlan 为颜色方案的编号，创建人最新的方案为其默认方案（SVGFrame 打开的就是它）（均为推断）。
		/// </summary>
		public static DataTable List(string actor, int type)
		{
			string sql = @"SELECT V.FID, V.FNumber, V.FName, V.FLevel, V.FDescription, CAST(V.FColor AS varchar(10)) AS FPlan,
					V.FCreateDate, U.FUserName AS Name,
					CASE WHEN V.FIsShowPrincipal = 1 THEN '是' ELSE '否' END AS FIsShowUnitPrincipal,
					CASE WHEN V.FID = (SELECT L.FID FROM ORG_OrgView L WHERE L.FCreatorID = V.FCreatorID AND L.FType = V.FType
						ORDER BY L.FCreateDate DESC, L.FSeq DESC LIMIT 1) THEN '是' ELSE '否' END AS FIsDefaultShow,
					V.FColor,
					CASE WHEN V.FID = (SELECT L.FID FROM ORG_OrgView L WHERE L.FCreatorID = V.FCreatorID AND L.FType = V.FType
						ORDER BY L.FCreateDate DESC, L.FSeq DESC LIMIT 1) THEN 1 ELSE 0 END AS FIsDefault,
					V.FIsShowPrincipal
				FROM ORG_OrgView V LEFT JOIN HRMS_Users U ON CAST(U.ID AS varchar(50)) = V.FCreatorID
				WHERE V.FType = ?";
			if (actor == null || actor.Length == 0)
				return Select(sql + " ORDER BY V.FNumber, V.FSeq", P("FType", type));
			return Select(sql + " AND V.FCreatorID = ? ORDER BY V.FNumber, V.FSeq", P("FType", type), P("FCreatorID", actor));
		}

		/// <summary>用户最新建立的方案（0 或 1 行）：FID、FLevel、FName、FDescription、FColor、FIsShowUnitPrincipal（0/1）。</summary>
		public static DataTable Latest(string creatorID, int type)
		{
			return Select(@"SELECT FID, FLevel, FName, FDescription, FColor, FIsShowPrincipal AS FIsShowUnitPrincipal FROM ORG_OrgView
					WHERE FCreatorID = ? AND FType = ? ORDER BY FCreateDate DESC, FSeq DESC LIMIT 1", P("FCreatorID", creatorID), P("FType", type));
		}

		public static void Insert(string id, int level, string name, DateTime createDate, string content, string description,
			int color, string creatorID, int type, string number, int isShowPrincipal)
		{
			DbUtils.RunCommand(@"INSERT INTO ORG_OrgView (FID, FLevel, FName, FCreateDate, FContent, FDescription, FColor, FCreatorID,
					FType, FNumber, FIsShowPrincipal) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				P("FID", id), P("FLevel", level), P("FName", name), P("FCreateDate", createDate), P("FContent", content),
				P("FDescription", description), P("FColor", color), P("FCreatorID", creatorID), P("FType", type),
				P("FNumber", number), P("FIsShowPrincipal", isShowPrincipal));
		}

		/// <summary>修改方案的名称、说明、内容、类型与是否显示负责人；creatorID 为修改人，方案的创建人不变。</summary>
		public static void Update(string id, string name, string description, string content, string creatorID, int type, int isShowPrincipal)
		{
			DbUtils.RunCommand(@"UPDATE ORG_OrgView SET FName = ?, FDescription = ?, FContent = ?, FType = ?, FIsShowPrincipal = ? WHERE FID = ?",
				P("FName", name), P("FDescription", description), P("FContent", content), P("FType", type),
				P("FIsShowPrincipal", isShowPrincipal), P("FID", id));
		}

		public static void Delete(string id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_OrgView WHERE FID = ?", P("FID", id));
		}

		/// <summary>方案名称；没有时为空串。</summary>
		public static string GetName(string id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FName FROM ORG_OrgView WHERE FID = ?", P("FID", id)));
		}

		/// <summary>方案是否由 userID 建立</summary>
		public static bool IsCreator(string id, string userID)
		{
			return Count("SELECT COUNT(*) FROM ORG_OrgView WHERE FID = ? AND FCreatorID = ?", P("FID", id), P("FCreatorID", userID)) > 0;
		}

		/// <summary>方案保存的架构图内容；没有时为空串。</summary>
		public static string GetContent(string id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FContent FROM ORG_OrgView WHERE FID = ?", P("FID", id)));
		}

		/// <summary>
		/// 行政组织中编码不长于 maxCodeLength 的在用单元：id、code、name、level（编码的段数），按排序码、编码排序。
		/// </summary>
		public static DataTable GetUnits(int maxCodeLength)
		{
			return Select(@"SELECT ID AS id, Code AS code, Name AS name,
					length(Code) - length(replace(Code, '.', '')) + 1 AS level FROM ORG_Unit
					WHERE FrameworkID = ? AND StatusID = 1 AND length(Code) <= ? ORDER BY OrderCode, Code",
				P("FrameworkID", OrganizationalUnitDB.AdminFrameworkID), P("Length", maxCodeLength));
		}

		/// <summary>
		/// 方案展现的层次（FLevel，编码的段数）之内的行政组织单元中的在职员工与其主职：FID、Name、UserName、PositionName、UnitName，
		/// 按单元排序码、员工编码排序。
		/// </summary>
		public static DataTable GetEmployees(string id)
		{
			return Select(@"SELECT E.EM_ID AS FID, E.Name, U.Account AS UserName, P.Name AS PositionName, O.FullName AS UnitName
					FROM ORG_OrgView V INNER JOIN ORG_Unit O ON O.FrameworkID = ? AND O.StatusID = 1
						AND length(O.Code) - length(replace(O.Code, '.', '')) < V.FLevel
					INNER JOIN ORG_Position P ON P.UnitID = O.ID AND P.IsDelete = 0
					INNER JOIN ORG_Position_Employee PE ON PE.PositionID = P.ID AND PE.IsPrimary = 1
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID AND E.Status = 1
					LEFT JOIN HRMS_Users U ON U.FEmpID = E.EM_ID AND U.Deleted = false
					WHERE V.FID = ? ORDER BY O.OrderCode, O.Code, E.Code",
				P("FrameworkID", OrganizationalUnitDB.AdminFrameworkID), P("FID", id));
		}

		/// <summary>
		/// 单元的负责岗位与其上的在职员工：ID（岗位）、PosName、EM_ID、EmpName，主职在前。
		/// </summary>
		public static DataTable GetUnitPrincipals(Guid unitID)
		{
			return Select(@"SELECT P.ID, P.Name AS PosName, E.EM_ID, E.Name AS EmpName FROM ORG_Position P
					INNER JOIN ORG_Position_Employee PE ON PE.PositionID = P.ID
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID
					WHERE P.UnitID = ? AND P.IsPrincipal = 1 AND P.IsDelete = 0 AND E.Status = 1
					ORDER BY PE.IsPrimary DESC, P.Code, E.Code", P("UnitID", unitID));
		}
	}
}
