using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职能类别（ORG_JobCategory：Name、Index_、PositionSystemKey、IsDelete）。
	/// </summary>
	public class JobCategoryDB : RowDB
	{
		private JobCategoryDB()
		{
		}

		public static DataRow GetJobCategory(Guid id)
		{
			DataTable table = Select("SELECT * FROM ORG_JobCategory WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static Guid Create(Guid positionSystemKey, string name, int index)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_JobCategory (ID, Name, Index_, PositionSystemKey, IsDelete) VALUES (?, ?, ?, ?, 0)",
				P("ID", id), P("Name", name), P("Index_", index), P("PositionSystemKey", positionSystemKey));
			return id;
		}

		public static void Update(Guid id, string name, int index)
		{
			DbUtils.RunCommand("UPDATE ORG_JobCategory SET Name = ?, Index_ = ? WHERE ID = ?", P("Name", name), P("Index_", index), P("ID", id));
		}

		/// <summary>撤销职能类别</summary>
		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_JobCategory SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		/// <summary>职务体系中未撤销的类别下是否已有同名的未撤销职务</summary>
		public static bool ExistJob(Guid positionSystemKey, string jobName)
		{
			return Count(@"SELECT COUNT(*) FROM ORG_Job J INNER JOIN ORG_JobCategory C ON C.ID = J.JobCategoryID
					WHERE C.PositionSystemKey = ? AND C.IsDelete = 0 AND J.IsDelete = 0 AND J.Name = ?",
				P("PositionSystemKey", positionSystemKey), P("Name", jobName)) > 0;
		}

		/// <summary>集团职务体系中未撤销的职能类别（ID、Name），按序号</summary>
		public static DataTable ListForBusinessGroup()
		{
			return Select(@"SELECT C.ID, C.Name FROM ORG_JobCategory C
					INNER JOIN ORG_BusinessGroup B ON B.PositionSytemKey = C.PositionSystemKey
					INNER JOIN ORG_Unit U ON U.ID = B.UnitID AND U.CategoryID = 1 AND U.StatusID = 1
					WHERE C.IsDelete = 0 ORDER BY C.Index_");
		}

		/// <summary>职务体系中未撤销的职能类别（ID 列），按序号</summary>
		public static DataTable List(Guid positionSystemKey)
		{
			return Select("SELECT ID FROM ORG_JobCategory WHERE PositionSystemKey = ? AND IsDelete = 0 ORDER BY Index_", P("PositionSystemKey", positionSystemKey));
		}
	}
}
