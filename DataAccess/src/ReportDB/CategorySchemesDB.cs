using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 方案与分类的关联（PUB_CategorySchemes：ID、CategoryID、SchemeID、SortCode），及报表历史与权限范围的查询。
	/// </summary>
	public class CategorySchemesDB : EntityDB
	{
		private static readonly CategorySchemesDB _instance = new CategorySchemesDB();

		private CategorySchemesDB() : base("PUB_CategorySchemes", "ID")
		{
		}

		public static CategorySchemesDB Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// 把方案从用户的收藏夹类别（Type 1、2）中移出。
		/// </summary>
		public static void DelFavCategorySchemes(Guid schemeid, Guid ownerid)
		{
			DbUtils.RunCommand(@"DELETE FROM PUB_CategorySchemes WHERE SchemeID = ? AND CategoryID IN
					(SELECT ID FROM PUB_SchemeCategory WHERE (Type = 1 OR Type = 2) AND OwnerID = ?)",
				DbUtils.MakeGuidInParam("SchemeID", schemeid), DbUtils.MakeGuidInParam("OwnerID", ownerid));
		}

		/// <summary>
		/// 用户所对应职员的任职：每行一个职位（posID）、职员（EmID）及职位所在组织单元的编码（unitID）。
		/// </summary>
		public static DataTable GetAllPostionsAndUnits(Guid userID)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(@"SELECT PE.PositionID AS posID, PE.EmID AS EmID, U.Code AS unitID
					FROM HRMS_Users US
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = US.FEmpID
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID
					INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE US.ID = ?", out dt, DbUtils.MakeGuidInParam("ID", userID));
			return dt;
		}

		/// <summary>
		/// 报表历史快照的文件内容；没有时返回 null。
		/// </summary>
		public static byte[] GetHistoryRptFileByID(Guid historyID)
		{
			return DbUtils.GetBinaryValue(DbUtils.RunScalarCommand("SELECT FFile FROM hr_rpt_historyshot WHERE FRptHistoryID = ?",
				DbUtils.MakeGuidInParam("FRptHistoryID", historyID)));
		}
	}
}
