using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职等（ORG_JobGrade：Name、Index_、GradeSystemID、IsDelete），职等体系（ORG_JobGradeSystem：GradeSystemID、
	/// PositionSystemKey、IsReferrence_gs，以职务体系的键归属）与职等控制（ORG_JobGradeControl：CompanyID、PositionSystemKey、
	/// FirstGradeID、LastGradeID、Range；是否启用记在 t_SystemProfile 的 HR / GradeControl）。
	/// </summary>
	public class GradeDB : RowDB
	{
		private GradeDB()
		{
		}

		public static DataRow GetGrade(Guid id)
		{
			DataTable table = Select("SELECT * FROM ORG_JobGrade WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_JobGrade WHERE ID = ? AND IsDelete = 0", P("ID", id)) > 0;
		}

		public static bool ExistsName(string name, Guid gradeSystemID)
		{
			return Count("SELECT COUNT(*) FROM ORG_JobGrade WHERE Name = ? AND GradeSystemID = ? AND IsDelete = 0",
				P("Name", name), P("GradeSystemID", gradeSystemID)) > 0;
		}

		/// <summary>
		/// 新建职等：没有名称时（职等范围）补足职等体系到第 index 级；有名称时（插入职等）顺序不小于 index 的职等后移一位。
		/// </summary>
		public static Guid Create(Guid positionSystemKey, int index, string name, Guid gradeSystemID)
		{
			if (string.IsNullOrEmpty(name))
			{
				int max = Count("SELECT COALESCE(MAX(Index_), 0) FROM ORG_JobGrade WHERE GradeSystemID = ? AND IsDelete = 0", P("GradeSystemID", gradeSystemID));
				for (int i = max + 1; i < index; i++)
				{
					Create(positionSystemKey, i, name, gradeSystemID);
				}
			}
			else
			{
				DbUtils.RunCommand("UPDATE ORG_JobGrade SET Index_ = Index_ + 1 WHERE GradeSystemID = ? AND IsDelete = 0 AND Index_ >= ?",
					P("GradeSystemID", gradeSystemID), P("Index_", index));
			}
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_JobGrade (ID, Name, Index_, GradeSystemID, PositionSystemKey, IsDelete) VALUES (?, ?, ?, ?, ?, 0)",
				P("ID", id), P("Name", name), P("Index_", index), P("GradeSystemID", gradeSystemID), P("PositionSystemKey", positionSystemKey));
			return id;
		}

		public static void Update(Guid id, int index, string name)
		{
			DbUtils.RunCommand("UPDATE ORG_JobGrade SET Index_ = ?, Name = ? WHERE ID = ?", P("Index_", index), P("Name", name), P("ID", id));
		}

		/// <summary>撤销职等</summary>
		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_JobGrade SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		public static DataTable List(bool isDesc)
		{
			return Select("SELECT * FROM ORG_JobGrade WHERE IsDelete = 0 ORDER BY Index_" + (isDesc ? " DESC" : " ASC"));
		}

		/// <summary>某职等的职级（Org_JobClass）</summary>
		public static DataTable GetJobLevels(Guid gradeID)
		{
			return Select("SELECT * FROM Org_JobClass WHERE GradeID = ? AND IsDeleted = 0 ORDER BY Name", P("GradeID", gradeID));
		}

		/// <summary>为职务体系建立自己的职等体系</summary>
		public static void CreateGradeSystem(Guid positionSystemKey)
		{
			DbUtils.RunCommand("INSERT INTO ORG_JobGradeSystem (GradeSystemID, PositionSystemKey, IsReferrence_gs) VALUES (?, ?, 0)",
				P("GradeSystemID", Guid.NewGuid()), P("PositionSystemKey", positionSystemKey));
		}

		/// <summary>
		/// 新职务体系引用已有职务体系的职等体系。
		/// </summary>
		public static void RefGradeSystem(Guid positionSystemKey, Guid refPositionSystemKey, Guid unitid)
		{
			object gradeSystem = DbUtils.RunScalarCommand("SELECT GradeSystemID FROM ORG_JobGradeSystem WHERE PositionSystemKey = ?",
				P("PositionSystemKey", positionSystemKey));
			DbUtils.RunCommand("INSERT INTO ORG_JobGradeSystem (GradeSystemID, PositionSystemKey, IsReferrence_gs) VALUES (?, ?, 1)",
				P("GradeSystemID", DbUtils.GetGuidValue(gradeSystem)), P("PositionSystemKey", refPositionSystemKey));
		}

		/// <summary>
		/// 职务体系的职等体系（一行：GradeSystemID、PositionSystemKey）；没有时为 null。
		/// </summary>
		public static DataRow GetGradeSystem(Guid jobSystemKey)
		{
			DataTable table = Select("SELECT * FROM ORG_JobGradeSystem WHERE PositionSystemKey = ?", P("PositionSystemKey", jobSystemKey));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		private static void SetGradeControl(string value)
		{
			DbUtils.RunCommand("DELETE FROM t_SystemProfile WHERE FCategory = 'HR' AND FKey = 'GradeControl'");
			DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('HR', 'GradeControl', ?)", P("FValue", value));
		}

		/// <summary>启用职等控制</summary>
		public static void OpenGradeControl()
		{
			SetGradeControl("1");
		}

		/// <summary>停用职等控制</summary>
		public static void LockGradeControl()
		{
			SetGradeControl("0");
		}

		/// <summary>
		/// 新建职等控制：GradeControlSet 传入的是所选的公司（或集团），其职务体系由它取得。
		/// </summary>
		public static void CreateGradeControl(Guid companyID, Guid firstGradeID, Guid lastGradeID, Guid range)
		{
			object positionSystemKey = DbUtils.RunScalarCommand("SELECT PositionSystemKey FROM ORG_Company WHERE UnitID = ?", P("UnitID", companyID));
			if (positionSystemKey == null || positionSystemKey is DBNull)
				positionSystemKey = DbUtils.RunScalarCommand("SELECT PositionSytemKey FROM ORG_BusinessGroup WHERE UnitID = ?", P("UnitID", companyID));
			DbUtils.RunCommand(@"INSERT INTO ORG_JobGradeControl (ID, CompanyID, PositionSystemKey, FirstGradeID, LastGradeID, Range)
					VALUES (?, ?, ?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("CompanyID", companyID), P("PositionSystemKey", DbUtils.GetGuidValue(positionSystemKey)),
				P("FirstGradeID", firstGradeID), P("LastGradeID", lastGradeID), P("Range", range));
		}

		public static void ModifyGradeControl(Guid id, Guid firstGradeID, Guid lastGradeID)
		{
			DbUtils.RunCommand("UPDATE ORG_JobGradeControl SET FirstGradeID = ?, LastGradeID = ? WHERE ID = ?",
				P("FirstGradeID", firstGradeID), P("LastGradeID", lastGradeID), P("ID", id));
		}

		public static void DropGradeControl(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_JobGradeControl WHERE ID = ?", P("ID", id));
		}
	}
}
