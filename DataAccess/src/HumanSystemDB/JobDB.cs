using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职务（ORG_Job：Name、Description、Index_、JobCategoryID、IsDelete）。
	/// </summary>
	public class JobDB : RowDB
	{
		private JobDB()
		{
		}

		public static DataRow GetJob(Guid id)
		{
			DataTable table = Select("SELECT * FROM ORG_Job WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_Job WHERE ID = ? AND IsDelete = 0", P("ID", id)) > 0;
		}

		public static Guid Create(Guid categoryid, string name, string description, int index)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_Job (ID, JobCategoryID, Name, Description, Index_, IsDelete) VALUES (?, ?, ?, ?, ?, 0)",
				P("ID", id), P("JobCategoryID", categoryid), P("Name", name), P("Description", description), P("Index_", index));
			return id;
		}

		public static void Update(Guid id, string name, string description, int index)
		{
			DbUtils.RunCommand("UPDATE ORG_Job SET Name = ?, Description = ?, Index_ = ? WHERE ID = ?",
				P("Name", name), P("Description", description), P("Index_", index), P("ID", id));
		}

		/// <summary>删除职务及其职级</summary>
		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM Org_JobClass WHERE JobID = ?", P("JobID", id));
			DbUtils.RunCommand("DELETE FROM ORG_Job WHERE ID = ?", P("ID", id));
		}

		/// <summary>撤销职务</summary>
		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_Job SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		/// <summary>职务类别下未撤销的职务</summary>
		public static DataTable List(Guid categoryid)
		{
			return Select("SELECT * FROM ORG_Job WHERE JobCategoryID = ? AND IsDelete = 0 ORDER BY Index_", P("JobCategoryID", categoryid));
		}

		/// <summary>该职务的未撤销岗位（ID 列）</summary>
		public static DataTable GetPositionIDs(Guid id)
		{
			return Select("SELECT ID FROM ORG_Position WHERE JobID = ? AND IsDelete = 0 ORDER BY Code", P("JobID", id));
		}
	}

	/// <summary>
	/// 职级（Org_JobClass：Name、Description、JobID、GradeID、IsDeleted）。
	/// </summary>
	public class JobLevelDB : RowDB
	{
		private JobLevelDB()
		{
		}

		public static DataRow GetJobLevel(Guid id)
		{
			DataTable table = Select("SELECT * FROM Org_JobClass WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM Org_JobClass WHERE ID = ? AND IsDeleted = 0", P("ID", id)) > 0;
		}

		/// <summary>是否有职员的工作信息引用了这一职级</summary>
		public static bool IsReferenced(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_Em_WorkInfo WHERE GradeID = ?", P("GradeID", id)) > 0;
		}

		public static Guid Create(string name, string desc, Guid jobID, Guid gradeID)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, Description, JobID, GradeID, IsDeleted) VALUES (?, ?, ?, ?, ?, 0)",
				P("ID", id), P("Name", name), P("Description", desc), P("JobID", jobID), P("GradeID", gradeID));
			return id;
		}

		public static void Update(Guid id, string name, string desc, Guid gradeID)
		{
			DbUtils.RunCommand("UPDATE Org_JobClass SET Name = ?, Description = ?, GradeID = ? WHERE ID = ?",
				P("Name", name), P("Description", desc), P("GradeID", gradeID), P("ID", id));
		}

		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE Org_JobClass SET IsDeleted = 1 WHERE ID = ?", P("ID", id));
		}

		public static DataTable List()
		{
			return Select("SELECT * FROM Org_JobClass WHERE IsDeleted = 0 ORDER BY Name");
		}

		public static DataTable List(Guid jobID)
		{
			return Select("SELECT * FROM Org_JobClass WHERE JobID = ? AND IsDeleted = 0 ORDER BY Name", P("JobID", jobID));
		}
	}

	/// <summary>
	/// 职务体系：管理模式（ORG_JobSystem.Type：0 集中、1 分布）与各单位使用的职务体系。体系的键在单位上，
	/// 如给定代码所读：ORG_Company.PositionSystemKey（IsReferrence_PS 0 为公司自己建立的，1 为引用的）与
	/// ORG_BusinessGroup.PositionSytemKey（集团的）。
	/// </summary>
	public class JobSystemDB : RowDB
	{
		private JobSystemDB()
		{
		}

		public static void SetJobSystemType(int type)
		{
			DbUtils.RunCommand("DELETE FROM ORG_JobSystem");
			DbUtils.RunCommand("INSERT INTO ORG_JobSystem (ID, Type) VALUES (?, ?)", P("ID", Guid.NewGuid()), P("Type", type));
		}

		/// <summary>单位建立自己的职务体系（公司的 PositionSystemKey，及其职等体系）</summary>
		public static void CreateJobSystem(Guid compId)
		{
			new CompanyDB(compId).CreatePositionSystem();
		}

		/// <summary>单位引用已有的职务体系</summary>
		public static void RefJobSystem(Guid compId, Guid jobSystemKey)
		{
			DbUtils.RunCommand("UPDATE ORG_Company SET PositionSystemKey = ?, IsReferrence_PS = 1 WHERE UnitID = ?", P("PositionSystemKey", jobSystemKey), P("UnitID", compId));
		}

		/// <summary>建立职务体系的单位（不是引用的）</summary>
		public static Guid GetOrgUnitByJobSystemKey(Guid jobSystemKey)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT UnitID FROM (" + Owners + ") S WHERE JobSystemID = ?",
				P("JobSystemID", jobSystemKey)));
		}

		/// <summary>使用职务体系的各单位（UnitID 列）</summary>
		public static DataTable GetOrgUnitListByKey(Guid jobSystemKey)
		{
			return Select("SELECT UnitID FROM ORG_Company WHERE PositionSystemKey = ? UNION SELECT UnitID FROM ORG_BusinessGroup WHERE PositionSytemKey = ?",
				P("PositionSystemKey", jobSystemKey), P("PositionSytemKey", jobSystemKey));
		}

		// The units that own a job system: the companies with their own (IsReferrence_PS = 0) and the groups.
		private const string Owners = @"SELECT A.PositionSystemKey AS JobSystemID, A.UnitID, B.Name AS UnitName, B.CategoryID AS UnitCategoryID,
				B.Code AS UnitCode FROM ORG_Company A INNER JOIN ORG_Unit B ON A.UnitID = B.ID
				WHERE A.IsReferrence_PS = 0 AND A.PositionSystemKey IS NOT NULL AND B.StatusID = 1
			UNION SELECT A.PositionSytemKey, A.UnitID, B.Name, B.CategoryID, B.Code FROM ORG_BusinessGroup A
				INNER JOIN ORG_Unit B ON A.UnitID = B.ID WHERE A.PositionSytemKey IS NOT NULL AND B.StatusID = 1";

		private const string SelectList = "SELECT * FROM (" + Owners + ") S WHERE 1 = 1";

		/// <summary>所有职务体系（JobSystemID、UnitID、UnitName、UnitCategoryID）</summary>
		public static DataTable GetJobSystemList()
		{
			return Select(SelectList + " ORDER BY S.UnitCode");
		}

		/// <summary>单位使用的职务体系</summary>
		public static DataTable GetJobSystemByUnit(Guid unitId)
		{
			return Select(SelectList + @" AND S.JobSystemID IN (SELECT PositionSystemKey FROM ORG_Company WHERE UnitID = ?
					UNION SELECT PositionSytemKey FROM ORG_BusinessGroup WHERE UnitID = ?)", P("UnitID", unitId), P("GroupID", unitId));
		}

		/// <summary>逗号分隔的单位ID所建立的职务体系</summary>
		public static DataTable GetJobSystemListByCompanyIds(string companyIds)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			System.Text.StringBuilder marks = new System.Text.StringBuilder();
			foreach (string id in companyIds.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(P("ID" + prams.Count, new Guid(trimmed)));
			}
			if (marks.Length == 0)
				marks.Append("NULL");
			return Select(SelectList + " AND S.UnitID IN (" + marks + ") ORDER BY S.UnitCode", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>逗号分隔的单位编码（含下级）范围内建立的职务体系</summary>
		public static DataTable GetJobSystemListByCompanyCode(string codes)
		{
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			System.Text.StringBuilder where = new System.Text.StringBuilder();
			foreach (string code in codes.Split(','))
			{
				string trimmed = code.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				where.Append(where.Length == 0 ? "" : " OR ").Append("S.UnitCode = ? OR S.UnitCode LIKE ?");
				prams.Add(P("C" + prams.Count, trimmed));
				prams.Add(P("L" + prams.Count, trimmed + ".%"));
			}
			if (where.Length == 0)
				where.Append("1 = 0");
			return Select(SelectList + " AND (" + where + ") ORDER BY S.UnitCode", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}
	}
}
