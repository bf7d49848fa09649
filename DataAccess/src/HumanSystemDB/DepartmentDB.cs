using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 部门（ORG_Unit 中 CategoryID = 4 的单元，及其部门资料 ORG_Department：所属公司、负责人、职责、联系方式）。
	/// </summary>
	public class DepartmentDB : RowDB
	{
		public DepartmentDB(Guid id) : base(id, "SELECT U.*, D.* FROM ORG_Unit U LEFT OUTER JOIN ORG_Department D ON D.UnitID = U.ID WHERE U.ID = ?")
		{
		}

		public Guid CompanyID { get { return GetGuid("CompanyID"); } }
		public string Responsibility { get { return GetString("Responsibility"); } }
		public string Description { get { return GetString("Description"); } }
		public string Telephone { get { return GetString("Telephone"); } }
		public string Fax { get { return GetString("Fax"); } }
		public string Email { get { return GetString("Email"); } }
		public string K3UnitCode { get { return GetString("K3UnitCode"); } }

		private string UnitCode
		{
			get { return GetString("Code"); }
		}

		/// <summary>部门及下级中的在职员工数</summary>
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

		/// <summary>部门的岗位数</summary>
		public int PositionNum
		{
			get { return Count("SELECT COUNT(*) FROM ORG_Position WHERE UnitID = ? AND IsDelete = 0", P("UnitID", m_id)); }
		}

		/// <summary>下级部门数</summary>
		public int DepartmentNum
		{
			get { return Count("SELECT COUNT(*) FROM ORG_Unit WHERE Code LIKE ? AND CategoryID = 4 AND StatusID = 1", P("Code", UnitCode + ".%")); }
		}

		public static Guid Create(Guid parentid, string name, DateTime createtime, Guid principalid, string responsibility, string description,
			string selfCode, Guid unitLevelId, string tel, string fax, string email, Guid companyID, string ppName, Guid ppJobID,
			DateTime ppStartTime, DateTime ppEndTime, Guid psParentId)
		{
			return Create(parentid, name, createtime, principalid, responsibility, description, selfCode, unitLevelId, tel, fax, email,
				companyID, ppName, ppJobID, ppStartTime, ppEndTime, psParentId, Guid.Empty, "", 1);
		}

		/// <summary>
		/// 新建部门：组织单元、部门资料，以及（给了名称时）部门的负责岗位。
		/// </summary>
		public static Guid Create(Guid parentid, string name, DateTime createtime, Guid principalid, string responsibility, string description,
			string selfCode, Guid unitLevelId, string tel, string fax, string email, Guid companyID, string ppName, Guid ppJobID,
			DateTime ppStartTime, DateTime ppEndTime, Guid psParentId, Guid positionTypeId, string positionCode, int positionNumber)
		{
			Guid id = OrganizationalUnitDB.CreateUnit(parentid, name, createtime, selfCode, unitLevelId, 4);
			DbUtils.RunCommand(@"INSERT INTO ORG_Department (UnitID, CompanyID, PrincipalID, Responsibility, Description, Telephone, Fax, Email)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				P("UnitID", id), P("CompanyID", companyID), P("PrincipalID", principalid), P("Responsibility", responsibility),
				P("Description", description), P("Telephone", tel), P("Fax", fax), P("Email", email));
			if (ppName != null && ppName.Length > 0)
				PositionDB.CreateWithDescription(ppName, id, ppJobID, positionNumber, psParentId, positionCode, ppStartTime, ppEndTime, 1, positionTypeId == Guid.Empty ? null : positionTypeId.ToString());
			return id;
		}

		public static void Update(Guid id, string newname, DateTime createtime, string selfCode, Guid unitLevel, string responsibility,
			string description, string telephone, string fax, string email)
		{
			OrganizationalUnitDB.UpdateUnit(id, newname, createtime, selfCode, unitLevel);
			DbUtils.RunCommand("UPDATE ORG_Department SET Responsibility = ?, Description = ?, Telephone = ?, Fax = ?, Email = ? WHERE UnitID = ?",
				P("Responsibility", responsibility), P("Description", description), P("Telephone", telephone), P("Fax", fax),
				P("Email", email), P("UnitID", id));
		}
	}
}
