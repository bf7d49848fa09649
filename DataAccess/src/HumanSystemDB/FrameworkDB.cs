using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 组织架构（ORG_Framework：Name、Built_In、IsDelete）。架构的根单元是其中编码没有“.”的单元。
	/// </summary>
	public class FrameworkDB : RowDB
	{
		public FrameworkDB(Guid id) : base(id, "SELECT * FROM ORG_Framework WHERE ID = ?")
		{
		}

		public string Name { get { return GetString("Name"); } }
		public bool Built_In { get { return GetInt32("Built_In") != 0; } }

		/// <summary>根单元；架构中还没有单元时为 Guid.Empty。</summary>
		public Guid RootUnitID
		{
			get
			{
				return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
					"SELECT ID FROM ORG_Unit WHERE FrameworkID = ? AND Code NOT LIKE '%.%' AND StatusID = 1 ORDER BY Code", P("FrameworkID", m_id)));
			}
		}

		public static Guid Create(string name)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_Framework (ID, Name, Built_In, IsDelete) VALUES (?, ?, 0, 0)", P("ID", id), P("Name", name));
			return id;
		}

		/// <summary>删除架构及其单元</summary>
		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_Unit WHERE FrameworkID = ?", P("FrameworkID", id));
			DbUtils.RunCommand("DELETE FROM ORG_Framework WHERE ID = ?", P("ID", id));
		}

		/// <summary>撤销架构</summary>
		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_Framework SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE ORG_Framework SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_Framework WHERE ID = ? AND IsDelete = 0", P("ID", id)) > 0;
		}

		/// <summary>未撤销的架构（ID 列）</summary>
		public static DataTable List()
		{
			return Select("SELECT ID FROM ORG_Framework WHERE IsDelete = 0 ORDER BY Built_In DESC, Name");
		}

		/// <summary>架构中的在用单元（ID、Code、Name、FullName、CategoryID）</summary>
		public static DataTable GetAllUnit(Guid id)
		{
			return Select("SELECT ID, Code, Name, FullName, CategoryID FROM ORG_Unit WHERE FrameworkID = ? AND StatusID = 1 ORDER BY Code", P("FrameworkID", id));
		}

		/// <summary>是否启用了薪资核算（t_SystemProfile 的 HR / UsePayroll 为 1）</summary>
		public static bool getPayrollUsingResult()
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FValue FROM t_SystemProfile WHERE FCategory = 'HR' AND FKey = 'UsePayroll'")) == "1";
		}
	}

	/// <summary>
	/// 组织架构的查询。
	/// </summary>
	public class FrameworkDBInfo : RowDB
	{
		public FrameworkDBInfo()
		{
		}

		/// <summary>用户自定义（非内置）的未撤销架构（ID 列）</summary>
		public DataTable ListUserDefined()
		{
			return Select("SELECT ID FROM ORG_Framework WHERE Built_In = 0 AND IsDelete = 0 ORDER BY Name");
		}
	}

	/// <summary>
	/// 组织单元的查询。
	/// </summary>
	public class OrganizationalUnitDBInfo : RowDB
	{
		private OrganizationalUnitDBInfo()
		{
		}

		/// <summary>职员主岗所在单元的全名（FullName）</summary>
		public static DataTable GetOrgFullName(Guid empId)
		{
			return Select(@"SELECT U.FullName FROM ORG_Position_Employee PE INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE PE.EmID = ? AND PE.IsPrimary = 1", P("EmID", empId));
		}

		/// <summary>岗位所在单元的全名（FullName）</summary>
		public static DataTable GetOrgFullNameByPosition(Guid positionId)
		{
			return Select("SELECT U.FullName FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE P.ID = ?", P("ID", positionId));
		}
	}

	/// <summary>
	/// 公司的查询。
	/// </summary>
	public class CompanyDBInfo : RowDB
	{
		public CompanyDBInfo()
		{
		}

		/// <summary>名称为 companyname 的在用公司；没有时为 Guid.Empty。</summary>
		public Guid GetCompanyIDFromName(string companyname)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Name = ? AND CategoryID = 2 AND StatusID = 1",
				P("Name", companyname)));
		}
	}

	/// <summary>
	/// 岗位的查询。
	/// </summary>
	public class PositionDBInfo : RowDB
	{
		public PositionDBInfo()
		{
		}

		/// <summary>岗位的编制人数</summary>
		public int GetNumber(Guid positionId)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT Number_ FROM ORG_Position WHERE ID = ?", P("ID", positionId)), 0);
		}

		/// <summary>岗位及其上级岗位链（ID、Name、Code、ParentID），由上到下</summary>
		public DataTable GetLevelPositions(Guid positionId)
		{
			return Select(@"WITH RECURSIVE chain(ID, Name, Code, ParentID, Depth) AS (
					SELECT ID, Name, Code, ParentID, 0 FROM ORG_Position WHERE ID = ?
					UNION ALL SELECT P.ID, P.Name, P.Code, P.ParentID, C.Depth + 1 FROM ORG_Position P INNER JOIN chain C ON P.ID = C.ParentID)
					SELECT ID, Name, Code, ParentID FROM chain ORDER BY Depth DESC", P("ID", positionId));
		}

		/// <summary>岗位说明：说明、职责、其他要求、技能四张表</summary>
		public DataSet GetPositionDescriptionDs(Guid positionId)
		{
			DataSet ds = new DataSet();
			DataTable description = Select("SELECT * FROM ORG_PositionDescription WHERE PositionID = ?", P("PositionID", positionId));
			description.TableName = "PositionDescription";
			ds.Tables.Add(description);
			Guid descriptionID = description.Rows.Count > 0 ? (Guid)description.Rows[0]["ID"] : Guid.Empty;
			foreach (string table in new string[] { "ORG_PositionDescDuty", "ORG_PositionDescExtraReq", "ORG_PositionDescription_Skill" })
			{
				DataTable rows = Select("SELECT * FROM " + table + " WHERE PositionDescriptionID = ?", P("ID", descriptionID));
				rows.TableName = table;
				ds.Tables.Add(rows);
			}
			return ds;
		}
	}

	/// <summary>
	/// 岗位的成批修改：编码与人力计划（Org_PositionPlan：PositionID、FYear、FMonth（0 为年度，1..12 为各月）、Qty、CheckStatus）。
	/// </summary>
	public class PositionDBUpdate : RowDB
	{
		public PositionDBUpdate()
		{
		}

		/// <summary>
		/// 岗位移到目标岗位之下：岗位及其下级的编码前缀由 positionCode 改为 targetPCode 加本级编码。
		/// </summary>
		public void ChangePositionCode(Guid positionId, Guid targetPId, string positionCode, string targetPCode)
		{
			int dot = positionCode.LastIndexOf('.');
			string newCode = targetPCode + "." + (dot < 0 ? positionCode : positionCode.Substring(dot + 1));
			DbUtils.RunCommand("UPDATE ORG_Position SET ParentID = ?, Code = ? WHERE ID = ?", P("ParentID", targetPId), P("Code", newCode), P("ID", positionId));
			DbUtils.RunCommand("UPDATE ORG_Position SET Code = ? || substring(Code from ?) WHERE Code LIKE ?",
				P("NewCode", newCode), P("Start", positionCode.Length + 1), P("Code", positionCode + ".%"));
		}

		/// <summary>导入某年的人力计划：各月都为 qty</summary>
		public void ImportHRPlan(Guid positionId, int year, int qty)
		{
			DbUtils.RunCommand("DELETE FROM Org_PositionPlan WHERE PositionID = ? AND FYear = ?", P("PositionID", positionId), P("FYear", year));
			for (int month = 0; month <= 12; month++)
				DbUtils.RunCommand("INSERT INTO Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted) VALUES (?, ?, ?, ?, 0, 0)",
					P("PositionID", positionId), P("FYear", year), P("FMonth", month), P("Qty", qty));
		}

		/// <summary>逗号分隔的岗位的人力计划（各月）</summary>
		public void UpdateSelPositionHRPlan(string positionId, int m0, int m1, int m2, int m3, int m4, int m5, int m6, int m7, int m8, int m9,
			int m10, int m11, int m12)
		{
			foreach (string id in positionId.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				int[] qty = { m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12 };
				for (int month = 0; month <= 12; month++)
					DbUtils.RunCommand("UPDATE Org_PositionPlan SET Qty = ? WHERE PositionID = ? AND FMonth = ?",
						P("Qty", qty[month]), P("PositionID", new Guid(trimmed)), P("FMonth", month));
			}
		}

		/// <summary>人力计划的审核状态（2 为通过）</summary>
		public void SetHrPlanCheckStatus(Guid positionId, int status)
		{
			DbUtils.RunCommand("UPDATE Org_PositionPlan SET CheckStatus = ? WHERE PositionID = ?", P("CheckStatus", status), P("PositionID", positionId));
		}

		/// <summary>改编制人数，记下生效日期</summary>
		public void UpdateNumber(Guid id, int number, DateTime enableDate)
		{
			DbUtils.RunCommand("UPDATE ORG_Position SET Number_ = ?, NumberEnableDate = ? WHERE ID = ?", P("Number_", number), P("NumberEnableDate", enableDate), P("ID", id));
		}
	}
}
