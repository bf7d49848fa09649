using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 试卷（HR_TR_Paper：ID, Name, UnitID, ItemAmount, TotalScore, IsUsed, Origin, CreateDate），题目在 HR_TR_PaperItem。
	/// </summary>
	public class PaperDB : BaseDB
	{
		private static PaperDB s_instance;

		private PaperDB() : base("HR_TR_Paper")
		{
		}

		public static PaperDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PaperDB();
				return s_instance;
			}
		}

		/// <summary>试卷的题目。</summary>
		public static DataTable GetItemList(Guid qID)
		{
			return Select("SELECT * FROM HR_TR_PaperItem WHERE PaperID = ? ORDER BY Number", P("PaperID", qID));
		}

		/// <summary>管理范围内（所属单位编码在范围内或其下级）的试卷。</summary>
		public static DataTable GetPaperList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_Paper.*, ORG_Unit.Name AS UnitName FROM HR_TR_Paper LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Paper.UnitID
					WHERE 1 = 1" + RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_Paper.CreateDate DESC"), prams);
		}
	}
}
