using System;
using System.Data;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HistoryDB
{
	/// <summary>
	/// 业务与历史的对应关系（HR_HIS_Relation：FID, FHisTypeID, FBusiTypeID, FHisTableID, FBusiTableID,
	/// FHisWhere, FBusiWhere, FOperType, FIsUsed, FRemark）。
	/// </summary>
	public class HistoryRelationDB : EntityDB
	{
		private static HistoryRelationDB s_instance;

		private HistoryRelationDB() : base("HR_HIS_Relation", "FID")
		{
		}

		public static HistoryRelationDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HistoryRelationDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 一个业务类型的关系，操作类型大的在前。
		/// </summary>
		public static DataTable GetBusinessRelation(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HR_HIS_Relation WHERE FBusiTypeID = ? ORDER BY FOperType DESC", out dataTable,
				DbUtils.MakeGuidInParam("FBusiTypeID", id));
			return dataTable;
		}

		public static DataTable GetHistoryRelation()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT FID, FHisTypeID, FBusiTypeID, FHisTableID, FBusiTableID, FHisWhere, FBusiWhere, FOperType, FIsUsed, FRemark " +
				"FROM HR_HIS_Relation ORDER BY FBusiTypeID, FOperType DESC", out dataTable);
			return dataTable;
		}
	}
}
