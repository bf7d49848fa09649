using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 评估问卷（HR_TR_Questionnaire：ID, Name, UnitID, ItemAmount, TotalScore, IsUsed, Origin, CreateDate），题目在 HR_TR_QuestionnaireItem。
	/// </summary>
	public class QuestionnaireDB : BaseDB
	{
		private static QuestionnaireDB s_instance;

		private QuestionnaireDB() : base("HR_TR_Questionnaire")
		{
		}

		public static QuestionnaireDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionnaireDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT HR_TR_Questionnaire.*, ORG_Unit.Name AS UnitName FROM HR_TR_Questionnaire
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Questionnaire.UnitID WHERE 1 = 1";

		/// <summary>问卷的题目。</summary>
		public static DataTable GetItemList(Guid qID)
		{
			return Select("SELECT * FROM HR_TR_QuestionnaireItem WHERE QnID = ? ORDER BY Number", P("QnID", qID));
		}

		/// <summary>管理范围内（所属单位编码在范围内或其下级）的问卷。</summary>
		public static DataTable GetQuestionnaireList(string[] unitCodes)
		{
			return GetQuestionnaireList(unitCodes, null, null);
		}

		public static DataTable GetQuestionnaireList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(ListSql + RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_Questionnaire.CreateDate DESC"), prams);
		}
	}
}
