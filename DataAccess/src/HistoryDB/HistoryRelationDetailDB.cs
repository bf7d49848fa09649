using System;
using System.Data;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.Data;

// The facade (HistoryRelationDetail) names this class as Kingdee.ERP.HRMS.DataAccess.HistoryRelationDetailDB.
namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 关系的字段对应（HR_HIS_RelationDetail：FID, FRelationID, FHisFieldID, FBusiFieldID, FRemark）。
	/// </summary>
	public class HistoryRelationDetailDB : EntityDB
	{
		private static HistoryRelationDetailDB s_instance;

		private HistoryRelationDetailDB() : base("HR_HIS_RelationDetail", "FID")
		{
		}

		public static HistoryRelationDetailDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HistoryRelationDetailDB();
				return s_instance;
			}
		}

		public static DataTable GetBusinessRelationDetail(Guid relationID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HR_HIS_RelationDetail WHERE FRelationID = ?", out dataTable,
				DbUtils.MakeGuidInParam("FRelationID", relationID));
			return dataTable;
		}

		/// <summary>
		/// 关系一侧（fieldType 为 FHisTableID 或 FBusiTableID）的表的字段：ID, Name。
		/// </summary>
		public static DataTable GetFieldsByRelation(Guid relationID, string fieldType)
		{
			if (fieldType == null || !Regex.IsMatch(fieldType, @"^[A-Za-z_][A-Za-z0-9_]*$"))
				throw new ArgumentException("fieldType");
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT F.ID, F.Name FROM HRMS_Fields F INNER JOIN HR_HIS_Relation R ON F.TableID = R." + fieldType + " WHERE R.FID = ?",
				out dataTable, DbUtils.MakeGuidInParam("FID", relationID));
			return dataTable;
		}
	}
}
