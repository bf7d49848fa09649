using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// 符合程度（HR_CMP_Match：ID、Name、Index_），胜任力匹配规则以 MatchID 引用它。
	/// </summary>
	public class CompetencyMatch
	{
		private Guid _id;
		private string _name;
		private int _findex;

		public CompetencyMatch(DataRow row)
		{
			_id = DbUtils.GetGuidValue(row["ID"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_findex = DbUtils.GetInt32Value(row["Index_"], 0);
		}

		public Guid ID
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public int FIndex
		{
			get { return _findex; }
		}

		/// <summary>
		/// 全部符合程度，按 Index_ 排序
		/// </summary>
		public static ArrayList List()
		{
			DataTable dt = CompetencyMatchDB.Instance.List();
			ArrayList aList = new ArrayList();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				aList.Add(new CompetencyMatch(dt.Rows[i]));
			}
			return aList;
		}

		/// <summary>
		/// 删除某胜任力标准（胜任力与等级）的匹配规则
		/// </summary>
		public static void DeleteRuleByCompetencyStandard(Guid competencyId, Guid levelId)
		{
			CompetencyMatchDB.Instance.DeleteRuleByCompetencyStandard(competencyId, levelId);
		}
	}
}
