using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB
{
	/// <summary>
	/// 岗位能力的重要性（HR_CMP_PositionCompetencyImport：ID, Name；HR_CMP_PositionCompetency.ImportID 指向它）。
	/// </summary>
	public class PositionCompetencyImportDB : CompetencyEntityDB
	{
		private PositionCompetencyImportDB() : base("HR_CMP_PositionCompetencyImport", "ID")
		{
		}

		/// <summary>全部重要性（ID, Name），按名称排列。</summary>
		public static DataTable List()
		{
			return Select("SELECT ID, Name FROM HR_CMP_PositionCompetencyImport ORDER BY Name");
		}
	}
}
