using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训建议（HR_TR_Suggestion：ID, SuggestiveEmpID, Title, Content, CompanyCode, SuggestiveTime）。
	/// </summary>
	public class SuggestionDB : BaseDB
	{
		private static SuggestionDB s_instance;

		private SuggestionDB() : base("HR_TR_Suggestion")
		{
		}

		public static SuggestionDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new SuggestionDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（公司编码在范围内或其下级）的建议，带建议人姓名。</summary>
		public static DataTable GetList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = @"SELECT HR_TR_Suggestion.*, HM_Employees.Name AS SuggestiveEmpName FROM HR_TR_Suggestion
					LEFT OUTER JOIN HM_Employees ON HM_Employees.EM_ID = HR_TR_Suggestion.SuggestiveEmpID WHERE 1 = 1"
				+ RangeCondition("HR_TR_Suggestion.CompanyCode", unitCodes, prams)
				+ ConditionAndSort(condition, sort, "HR_TR_Suggestion.SuggestiveTime DESC");
			return Select(sql, prams);
		}
	}
}
