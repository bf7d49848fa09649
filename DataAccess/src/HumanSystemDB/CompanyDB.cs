using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 公司（ORG_Unit 中 CategoryID = 2 的单元，及其公司资料 ORG_Company）。
	/// PositionSystemKey 为公司的职务体系；IsReferrence_PS 为 1 时引用上级的职务体系。
	/// </summary>
	public class CompanyDB : RowDB
	{
		public CompanyDB(Guid id) : base(id, "SELECT U.*, C.* FROM ORG_Unit U LEFT OUTER JOIN ORG_Company C ON C.UnitID = U.ID WHERE U.ID = ?")
		{
		}

		protected CompanyDB(Guid id, string sql) : base(id, sql)
		{
		}

		public string Corporator { get { return GetString("Corporator"); } }
		public string WorkScope { get { return GetString("WorkScope"); } }
		public string Description { get { return GetString("Description"); } }
		public string Telephone { get { return GetString("Telephone"); } }
		public string Fax { get { return GetString("Fax"); } }
		public string Address { get { return GetString("Address"); } }
		public string PostCode { get { return GetString("PostCode"); } }
		public string Email { get { return GetString("Email"); } }
		public string Homepage { get { return GetString("Homepage"); } }
		public Guid TradeID { get { return GetGuid("TradeID"); } }
		public Guid EconomyCategoryID { get { return GetGuid("EconomyCategoryID"); } }
		public string K3UnitCode { get { return GetString("K3UnitCode"); } }
		public Guid PositionSystemKey { get { return GetGuid("PositionSystemKey"); } }

		/// <summary>
		/// 职务体系是否引用上级的（公司没有自己的职务体系）。
		/// </summary>
		public bool PositionSystemKeyIsRef
		{
			get { return GetInt32("IsReferrence_PS") != 0 || PositionSystemKey == Guid.Empty; }
		}

		public bool AllowReferrence
		{
			get { return GetInt32("IsReferrence_PS") != 0; }
			set
			{
				DbUtils.RunCommand("UPDATE ORG_Company SET IsReferrence_PS = ? WHERE UnitID = ?", P("IsReferrence_PS", value ? 1 : 0), P("UnitID", m_id));
				m_row = null;
			}
		}

		private string UnitCode
		{
			get { return GetString("Code"); }
		}

		/// <summary>公司及下级中的在职员工数</summary>
		public int EmployeeNum
		{
			get
			{
				return Count(@"SELECT COUNT(DISTINCT PE.EmID) FROM ORG_Position_Employee PE
						INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID INNER JOIN ORG_Position P ON P.ID = PE.PositionID
						INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE (U.ID = ? OR U.Code LIKE ?) AND E.Status = 1",
					P("ID", m_id), P("Code", UnitCode + ".%"));
			}
		}

		/// <summary>公司及下级中的岗位数</summary>
		public int PositionNum
		{
			get
			{
				return Count(@"SELECT COUNT(*) FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
						WHERE (U.ID = ? OR U.Code LIKE ?) AND P.IsDelete = 0", P("ID", m_id), P("Code", UnitCode + ".%"));
			}
		}

		/// <summary>下级部门数</summary>
		public int DepartmentNum
		{
			get
			{
				return Count("SELECT COUNT(*) FROM ORG_Unit WHERE Code LIKE ? AND CategoryID = 4 AND StatusID = 1", P("Code", UnitCode + ".%"));
			}
		}

		/// <summary>下级公司数</summary>
		public int CompanyNum
		{
			get
			{
				return Count("SELECT COUNT(*) FROM ORG_Unit WHERE Code LIKE ? AND CategoryID = 2 AND StatusID = 1", P("Code", UnitCode + ".%"));
			}
		}

		/// <summary>
		/// 公司（含下级公司）中某职能类别的在职员工数。
		/// </summary>
		public int GetCompanyAllSubMembersCnt(Guid jobCategoryID)
		{
			return Count(@"SELECT COUNT(DISTINCT PE.EmID) FROM ORG_Position_Employee PE
					INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Job J ON J.ID = P.JobID INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE (U.ID = ? OR U.Code LIKE ?) AND E.Status = 1 AND J.JobCategoryID = ?",
				P("ID", m_id), P("Code", UnitCode + ".%"), P("JobCategoryID", jobCategoryID));
		}

		public DataTable GetGradeIDs(Guid positionSystemKey)
		{
			return Select(@"SELECT A.ID FROM ORG_JobGrade A INNER JOIN ORG_JobGradeSystem B ON A.GradeSystemID = B.GradeSystemID
					WHERE A.IsDelete = 0 AND B.PositionSystemKey = ? ORDER BY A.Index_", P("PositionSystemKey", positionSystemKey));
		}

		public DataTable GetSkillIDs(Guid positionSystemKey)
		{
			return Select("SELECT ID FROM ORG_Skill WHERE PositionSystemKey = ? AND IsDelete = 0 ORDER BY Name", P("PositionSystemKey", positionSystemKey));
		}

		public DataTable GetSkillCategoryIDs(Guid positionSystemKey)
		{
			return Select("SELECT ID FROM ORG_SkillCategory WHERE PositionSystemKey = ? AND IsDelete = 0 ORDER BY Name", P("PositionSystemKey", positionSystemKey));
		}

		public DataTable GetJobCategoryIDs(Guid positionSystemKey)
		{
			return Select("SELECT ID FROM ORG_JobCategory WHERE PositionSystemKey = ? AND IsDelete = 0 ORDER BY Index_", P("PositionSystemKey", positionSystemKey));
		}

		/// <summary>
		/// 公司改为引用上级的职务体系。
		/// </summary>
		public void SetPositionSystemIsReferrence()
		{
			DbUtils.RunCommand("UPDATE ORG_Company SET PositionSystemKey = NULL, IsReferrence_PS = 1 WHERE UnitID = ?", P("UnitID", m_id));
			m_row = null;
		}

		/// <summary>
		/// 公司建立自己的职务体系（及其职等体系），返回体系的键。
		/// </summary>
		public Guid CreatePositionSystem()
		{
			Guid key = Guid.NewGuid();
			GradeDB.CreateGradeSystem(key);
			DbUtils.RunCommand("UPDATE ORG_Company SET PositionSystemKey = ?, IsReferrence_PS = 0 WHERE UnitID = ?", P("PositionSystemKey", key), P("UnitID", m_id));
			m_row = null;
			return key;
		}

		/// <summary>
		/// 以给定职务体系的副本（职务类别、技能类别、技能、职等）作为公司的职务体系。
		/// </summary>
		public void CopyPositionSystem(Guid sourceKey)
		{
			Guid key = CreatePositionSystem();
			foreach (string table in new string[] { "ORG_JobCategory", "ORG_SkillCategory", "ORG_Skill" })
			{
				CopyRows(table, "PositionSystemKey", sourceKey, key);
			}
			object sourceGradeSystem = DbUtils.RunScalarCommand("SELECT GradeSystemID FROM ORG_JobGradeSystem WHERE PositionSystemKey = ?", P("Key", sourceKey));
			object gradeSystem = DbUtils.RunScalarCommand("SELECT GradeSystemID FROM ORG_JobGradeSystem WHERE PositionSystemKey = ?", P("Key", key));
			if (sourceGradeSystem != null && !(sourceGradeSystem is DBNull))
				CopyRows("ORG_JobGrade", "GradeSystemID", (Guid)sourceGradeSystem, (Guid)gradeSystem);
		}

		/// <summary>
		/// 把 keyColumn = source 的行复制为 keyColumn = target 的新行（新ID）。
		/// </summary>
		private static void CopyRows(string table, string keyColumn, Guid source, Guid target)
		{
			DataTable rows = Select("SELECT * FROM " + table + " WHERE " + keyColumn + " = ?", P("Key", source));
			foreach (DataRow row in rows.Rows)
			{
				row["ID"] = Guid.NewGuid();
				row[keyColumn] = target;
				System.Text.StringBuilder names = new System.Text.StringBuilder();
				System.Text.StringBuilder marks = new System.Text.StringBuilder();
				IDbDataParameter[] prams = new IDbDataParameter[rows.Columns.Count];
				for (int i = 0; i < rows.Columns.Count; i++)
				{
					names.Append(i == 0 ? "" : ", ").Append(rows.Columns[i].ColumnName);
					marks.Append(i == 0 ? "?" : ", ?");
					prams[i] = EntityDB.MakeParam(rows.Columns[i].ColumnName, row[i], rows.Columns[i].DataType);
				}
				DbUtils.RunCommand("INSERT INTO " + table + " (" + names + ") VALUES (" + marks + ")", prams);
			}
		}

		public static Guid Create(Guid parentid, string name, DateTime createtime, string selfCode, Guid unitLevelId, Guid principalid,
			string corporator, string workScope, string description, Guid tradeId, Guid economyCategoryId,
			string telephone, string fax, string address, string postCode, string email, string homepage,
			Guid psID, string ppName, Guid ppJobID, DateTime createTime, DateTime endTime, Guid psParentId)
		{
			return Create(parentid, name, createtime, selfCode, unitLevelId, principalid, corporator, workScope, description, tradeId,
				economyCategoryId, telephone, fax, address, postCode, email, homepage, psID, ppName, ppJobID, createTime, endTime, psParentId,
				Guid.Empty, "", 1);
		}

		/// <summary>
		/// 新建公司：组织单元、公司资料，以及（给了名称时）公司的负责岗位。
		/// psID 为公司使用的职务体系，空时引用上级的职务体系。
		/// </summary>
		public static Guid Create(Guid parentid, string name, DateTime createtime, string selfCode, Guid unitLevelId, Guid principalid,
			string corporator, string workScope, string description, Guid tradeId, Guid economyCategoryId,
			string telephone, string fax, string address, string postCode, string email, string homepage,
			Guid psID, string ppName, Guid ppJobID, DateTime createTime, DateTime endTime, Guid psParentId,
			Guid positionTypeId, string positionCode, int positionNumber)
		{
			Guid id = OrganizationalUnitDB.CreateUnit(parentid, name, createtime, selfCode, unitLevelId, 2);
			DbUtils.RunCommand(@"INSERT INTO ORG_Company (UnitID, PrincipalID, Corporator, WorkScope, Description, TradeID, EconomyCategoryID,
					Telephone, Fax, Address, PostCode, Email, Homepage, PositionSystemKey, IsReferrence_PS)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				P("UnitID", id), P("PrincipalID", principalid), P("Corporator", corporator), P("WorkScope", workScope),
				P("Description", description), P("TradeID", tradeId), P("EconomyCategoryID", economyCategoryId),
				P("Telephone", telephone), P("Fax", fax), P("Address", address), P("PostCode", postCode), P("Email", email),
				P("Homepage", homepage), P("PositionSystemKey", psID), P("IsReferrence_PS", psID == Guid.Empty ? 1 : 0));
			if (ppName != null && ppName.Length > 0)
				PositionDB.CreateWithDescription(ppName, id, ppJobID, positionNumber, psParentId, positionCode, createTime, endTime, 1, positionTypeId == Guid.Empty ? null : positionTypeId.ToString());
			return id;
		}

		public static void Update(Guid id, string newname, DateTime createtime, string selfCode, Guid unitLevel, string corporator,
			Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode,
			string email, string homepage)
		{
			OrganizationalUnitDB.UpdateUnit(id, newname, createtime, selfCode, unitLevel);
			DbUtils.RunCommand(@"UPDATE ORG_Company SET Corporator = ?, TradeID = ?, EconomyCategoryID = ?, Description = ?, Telephone = ?,
					Fax = ?, Address = ?, PostCode = ?, Email = ?, Homepage = ? WHERE UnitID = ?",
				P("Corporator", corporator), P("TradeID", tradeId), P("EconomyCategoryID", economyCategoryId), P("Description", description),
				P("Telephone", telephone), P("Fax", fax), P("Address", address), P("PostCode", postCode), P("Email", email),
				P("Homepage", homepage), P("UnitID", id));
		}
	}
}
