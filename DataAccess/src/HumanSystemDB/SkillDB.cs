using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 技能（ORG_Skill：Name、CategoryID、PositionSystemKey、IsDelete）。
	/// </summary>
	public class SkillDB : RowDB
	{
		public SkillDB(Guid id) : base(id, "SELECT * FROM ORG_Skill WHERE ID = ?")
		{
		}

		public string Name { get { return GetString("Name"); } }
		public Guid CategoryID { get { return GetGuid("CategoryID"); } }

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_Skill WHERE ID = ? AND IsDelete = 0", P("ID", id)) > 0;
		}

		/// <summary>新技能归属其类别的职务体系</summary>
		public static Guid Create(Guid categoryid, string name)
		{
			Guid id = Guid.NewGuid();
			object key = DbUtils.RunScalarCommand("SELECT PositionSystemKey FROM ORG_SkillCategory WHERE ID = ?", P("ID", categoryid));
			DbUtils.RunCommand("INSERT INTO ORG_Skill (ID, CategoryID, Name, PositionSystemKey, IsDelete) VALUES (?, ?, ?, ?, 0)",
				P("ID", id), P("CategoryID", categoryid), P("Name", name), P("PositionSystemKey", DbUtils.GetGuidValue(key)));
			return id;
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE ORG_Skill SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescription_Skill WHERE SkillID = ?", P("SkillID", id));
			DbUtils.RunCommand("DELETE FROM HM_EM_Skill WHERE SkillID = ?", P("SkillID", id));
			DbUtils.RunCommand("DELETE FROM ORG_Skill WHERE ID = ?", P("ID", id));
		}

		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_Skill SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		/// <summary>类别下未撤销的技能（ID 列）</summary>
		public static DataTable List(Guid categoryid)
		{
			return Select("SELECT ID FROM ORG_Skill WHERE CategoryID = ? AND IsDelete = 0 ORDER BY Name", P("CategoryID", categoryid));
		}

		/// <summary>岗位说明要求这一技能的职务（ID 列）</summary>
		public static DataTable GetJobIDs(Guid id)
		{
			return Select(@"SELECT DISTINCT P.JobID AS ID FROM ORG_PositionDescription_Skill S
					INNER JOIN ORG_PositionDescription D ON D.ID = S.PositionDescriptionID
					INNER JOIN ORG_Position P ON P.ID = D.PositionID WHERE S.SkillID = ? AND P.JobID IS NOT NULL", P("SkillID", id));
		}
	}

	/// <summary>
	/// 技能类别（ORG_SkillCategory：Name、PositionSystemKey、IsDelete）。
	/// </summary>
	public class SkillCategoryDB : RowDB
	{
		public SkillCategoryDB(Guid id) : base(id, "SELECT * FROM ORG_SkillCategory WHERE ID = ?")
		{
		}

		public string Name { get { return GetString("Name"); } }
		public Guid PositionSystemKey { get { return GetGuid("PositionSystemKey"); } }

		public DataTable SkillIDs
		{
			get { return SkillDB.List(m_id); }
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_SkillCategory WHERE ID = ? AND IsDelete = 0", P("ID", id)) > 0;
		}

		/// <summary>职务体系的技能类别（ID 列）</summary>
		public static DataTable List(Guid positionSystemKey)
		{
			return Select("SELECT ID FROM ORG_SkillCategory WHERE PositionSystemKey = ? AND IsDelete = 0 ORDER BY Name", P("PositionSystemKey", positionSystemKey));
		}

		public static Guid Create(Guid positionSystemKey, string name)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_SkillCategory (ID, Name, PositionSystemKey, IsDelete) VALUES (?, ?, ?, 0)",
				P("ID", id), P("Name", name), P("PositionSystemKey", positionSystemKey));
			return id;
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE ORG_SkillCategory SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		/// <summary>删除类别及其技能</summary>
		public static void Drop(Guid id)
		{
			DataTable skills = SkillDB.List(id);
			foreach (DataRow row in skills.Rows)
				SkillDB.Drop((Guid)row[0]);
			DbUtils.RunCommand("DELETE FROM ORG_SkillCategory WHERE ID = ?", P("ID", id));
		}

		public static void Quash(Guid id)
		{
			DbUtils.RunCommand("UPDATE ORG_SkillCategory SET IsDelete = 1 WHERE ID = ?", P("ID", id));
		}

		/// <summary>
		/// 把来源职务体系的技能类别与技能复制到新的职务体系。
		/// </summary>
		public static void CopySkillSystem(Guid newKey, Guid sourceKey)
		{
			DataTable categories = Select("SELECT ID, Name FROM ORG_SkillCategory WHERE PositionSystemKey = ? AND IsDelete = 0", P("Key", sourceKey));
			foreach (DataRow category in categories.Rows)
			{
				Guid newCategory = Create(newKey, (string)category["Name"]);
				DataTable skills = Select("SELECT Name FROM ORG_Skill WHERE CategoryID = ? AND IsDelete = 0", P("CategoryID", (Guid)category["ID"]));
				foreach (DataRow skill in skills.Rows)
					SkillDB.Create(newCategory, (string)skill["Name"]);
			}
		}
	}
}
