using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 集团（ORG_Unit 中 CategoryID = 1 的根单元）：资料与公司相同，存于 ORG_BusinessGroup（职务体系列为 PositionSytemKey）。
	/// </summary>
	public class BusinessGroupDB : CompanyDB
	{
		public BusinessGroupDB(Guid id) : base(id, @"SELECT U.*, B.*, B.PositionSytemKey AS PositionSystemKey FROM ORG_Unit U
				LEFT OUTER JOIN ORG_BusinessGroup B ON B.UnitID = U.ID WHERE U.ID = ?")
		{
		}

		public DataTable GradeIDs { get { return GetGradeIDs(PositionSystemKey); } }
		public DataTable SkillIDs { get { return GetSkillIDs(PositionSystemKey); } }
		public DataTable SkillCategoryIDs { get { return GetSkillCategoryIDs(PositionSystemKey); } }
		public DataTable JobCategoryIDs { get { return GetJobCategoryIDs(PositionSystemKey); } }

		/// <summary>在岗（主任职、不含借调）的在职员工数</summary>
		public int InPositionOwnerNum
		{
			get
			{
				return Count(@"SELECT COUNT(DISTINCT PE.EmID) FROM ORG_Position_Employee PE INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID
						WHERE PE.IsPrimary = 1 AND PE.TempTransferType IS NULL AND E.Status = 1");
			}
		}

		/// <summary>
		/// 修改集团的单元与资料。
		/// </summary>
		public new static void Update(Guid id, string newname, DateTime createtime, string selfCode, Guid unitLevel, string corporator,
			Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode,
			string email, string homepage)
		{
			OrganizationalUnitDB.UpdateUnit(id, newname, createtime, selfCode, unitLevel);
			DbUtils.RunCommand(@"UPDATE ORG_BusinessGroup SET Corporator = ?, TradeID = ?, EconomyCategoryID = ?, Description = ?, Telephone = ?,
					Fax = ?, Address = ?, PostCode = ?, Email = ?, Homepage = ? WHERE UnitID = ?",
				P("Corporator", corporator), P("TradeID", tradeId), P("EconomyCategoryID", economyCategoryId), P("Description", description),
				P("Telephone", telephone), P("Fax", fax), P("Address", address), P("PostCode", postCode), P("Email", email),
				P("Homepage", homepage), P("UnitID", id));
		}

		/// <summary>
		/// 新建集团（行政组织的根单元）及其职务体系与负责岗位。
		/// </summary>
		public static Guid Create(string name, DateTime createtime, string selfCode, Guid unitLevelId, Guid principalid, string corporator,
			string workScope, string description, string ppName, Guid ppJobID, DateTime createTime, DateTime endTime)
		{
			Guid key = Guid.NewGuid();
			GradeDB.CreateGradeSystem(key);
			Guid id = OrganizationalUnitDB.CreateUnit(Guid.Empty, name, createtime, selfCode, unitLevelId, 1);
			DbUtils.RunCommand(@"INSERT INTO ORG_BusinessGroup (UnitID, PrincipalID, Corporator, WorkScope, Description, PositionSytemKey)
					VALUES (?, ?, ?, ?, ?, ?)",
				P("UnitID", id), P("PrincipalID", principalid), P("Corporator", corporator), P("WorkScope", workScope),
				P("Description", description), P("PositionSystemKey", key));
			OrganizationalUnitDB.CreatePrincipalPosition(id, ppName, ppJobID, createTime, endTime, Guid.Empty);
			return id;
		}
	}
}
