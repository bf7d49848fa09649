using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 报表页面设置方案（HR_Rpt_PageSetSchema）：用户为某报表保存的版面方案，FIsAll 为公共方案（所有用户可见）。
	/// 方法返回受影响的行数（新增返回新方案的 FItemID）。
	/// </summary>
	public class PageSetSchemaDB
	{
		public PageSetSchemaDB()
		{
		}

		public int InsertSchema(string userID, string rptID, string name, string xmlMain, string xmlElse)
		{
			object id = DbUtils.RunScalarCommand(@"INSERT INTO HR_Rpt_PageSetSchema (FUserID, FRptID, FName, FXmlMain, FXmlElse, FIsAll)
					VALUES (?, ?, ?, ?, ?, ?) RETURNING FItemID",
				DbUtils.MakeNVarCharInParam("FUserID", userID, 50), DbUtils.MakeNVarCharInParam("FRptID", rptID, 255),
				DbUtils.MakeNVarCharInParam("FName", name, 255), DbUtils.MakeLongVarWCharInParam("FXmlMain", xmlMain),
				DbUtils.MakeLongVarWCharInParam("FXmlElse", xmlElse), DbUtils.MakeBitInParam("FIsAll", false));
			return DbUtils.GetInt32Value(id, 0);
		}

		public int UpdateScheme(string itemID, string rptID, string name, string xmlMain, string xmlElse)
		{
			int count;
			DbUtils.RunCommand("UPDATE HR_Rpt_PageSetSchema SET FRptID = ?, FName = ?, FXmlMain = ?, FXmlElse = ? WHERE FItemID = ?", out count,
				DbUtils.MakeNVarCharInParam("FRptID", rptID, 255), DbUtils.MakeNVarCharInParam("FName", name, 255),
				DbUtils.MakeLongVarWCharInParam("FXmlMain", xmlMain), DbUtils.MakeLongVarWCharInParam("FXmlElse", xmlElse),
				ItemParam(itemID));
			return count;
		}

		public int DeleteSchema(string itemID)
		{
			int count;
			DbUtils.RunCommand("DELETE FROM HR_Rpt_PageSetSchema WHERE FItemID = ?", out count, ItemParam(itemID));
			return count;
		}

		/// <summary>
		/// 用户自己的方案和公共方案（FItemID、FName、FIsAll 等列），按名称排序。
		/// </summary>
		public DataTable GetSchemaByUserID(string userID, string rptID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(@"SELECT FItemID, FUserID, FRptID, FName, FIsAll FROM HR_Rpt_PageSetSchema
					WHERE FRptID = ? AND (FUserID = ? OR FIsAll = ?) ORDER BY FName, FItemID", out dataTable,
				DbUtils.MakeNVarCharInParam("FRptID", rptID, 255), DbUtils.MakeNVarCharInParam("FUserID", userID, 50), DbUtils.MakeBitInParam("FIsAll", true));
			return dataTable;
		}

		/// <summary>
		/// 方案内容（FXmlMain 与 FXmlElse 依次相接）；没有该方案时返回空串。
		/// </summary>
		public string GetSchemaByID(string itemID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FXmlMain, FXmlElse FROM HR_Rpt_PageSetSchema WHERE FItemID = ?", out dataTable, ItemParam(itemID));
			if (dataTable.Rows.Count == 0)
				return string.Empty;
			return DbUtils.GetStringValue(dataTable.Rows[0]["FXmlMain"]) + DbUtils.GetStringValue(dataTable.Rows[0]["FXmlElse"]);
		}

		public int UpdateSchemeSetCommon(string itemID)
		{
			return SetIsAll(itemID, true);
		}

		public int UpdateSchemeCancelCommon(string itemID)
		{
			return SetIsAll(itemID, false);
		}

		private static int SetIsAll(string itemID, bool isAll)
		{
			int count;
			DbUtils.RunCommand("UPDATE HR_Rpt_PageSetSchema SET FIsAll = ? WHERE FItemID = ?", out count,
				DbUtils.MakeBitInParam("FIsAll", isAll), ItemParam(itemID));
			return count;
		}

		private static IDbDataParameter ItemParam(string itemID)
		{
			return DbUtils.MakeInt32InParam("FItemID", int.Parse(itemID));
		}
	}
}
