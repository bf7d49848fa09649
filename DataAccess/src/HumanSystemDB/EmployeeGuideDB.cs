using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 员工指南（HM_EmployeeGuide：ID, HRCompanyID, Title, FileName, CreateTime），按公司区分。
	/// </summary>
	public class EmployeeGuideDB
	{
		private const string SelectSql = "SELECT ID, HRCompanyID, Title, FileName, CreateTime FROM HM_EmployeeGuide";

		private EmployeeGuideDB()
		{
		}

		public static Guid Create(Guid companyID, string title, string fileName)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HM_EmployeeGuide (ID, HRCompanyID, Title, FileName, CreateTime) VALUES (?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeGuidInParam("HRCompanyID", companyID),
				DbUtils.MakeNVarCharInParam("Title", title, 200),
				DbUtils.MakeNVarCharInParam("FileName", fileName, 255),
				DbUtils.MakeDateTimeInParam("CreateTime", DateTime.Now));
			return id;
		}

		public static DataTable GetList()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " ORDER BY CreateTime DESC", out dataTable);
			return dataTable;
		}

		/// <summary>
		/// 列表中各公司（HRCompanyID）的指南。
		/// </summary>
		public static DataTable GetList(ArrayList companyIDs)
		{
			DataTable dataTable;
			if (companyIDs == null || companyIDs.Count == 0)
			{
				DbUtils.RunSelectCommand(SelectSql + " WHERE 1 = 0", out dataTable);
				return dataTable;
			}
			StringBuilder sql = new StringBuilder(SelectSql + " WHERE HRCompanyID IN (");
			IDbDataParameter[] prams = new IDbDataParameter[companyIDs.Count];
			for (int i = 0; i < companyIDs.Count; i++)
			{
				sql.Append(i == 0 ? "?" : ", ?");
				object id = companyIDs[i];
				prams[i] = DbUtils.MakeGuidInParam("HRCompanyID" + i, id is Guid ? (Guid)id : new Guid(id.ToString()));
			}
			sql.Append(") ORDER BY CreateTime DESC");
			DbUtils.RunSelectCommand(sql.ToString(), out dataTable, prams);
			return dataTable;
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HM_EmployeeGuide WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		public static bool IsTitleExist(Guid companyID, string title)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EmployeeGuide WHERE HRCompanyID = ? AND Title = ?",
				DbUtils.MakeGuidInParam("HRCompanyID", companyID),
				DbUtils.MakeNVarCharInParam("Title", title, 200));
			return DbUtils.GetInt32Value(o) > 0;
		}

		/// <summary>
		/// 一条指南，没有时为 null。
		/// </summary>
		public static DataRow GetInfo(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE ID = ?", out dataTable, DbUtils.MakeGuidInParam("ID", id));
			return dataTable.Rows.Count > 0 ? dataTable.Rows[0] : null;
		}
	}
}
