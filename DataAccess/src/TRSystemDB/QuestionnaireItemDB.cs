using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 问卷的题目（HR_TR_QuestionnaireItem：ID, QnID, Number, Name, Content, Score, QuestionPoint, CodeName）。
	/// </summary>
	public class QuestionnaireItemDB : BaseDB
	{
		private static QuestionnaireItemDB s_instance;

		private QuestionnaireItemDB() : base("HR_TR_QuestionnaireItem")
		{
		}

		public static QuestionnaireItemDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionnaireItemDB();
				return s_instance;
			}
		}

		public static DataTable GetQuestionnaireItemList(Guid questionnaireId)
		{
			return Select("SELECT * FROM HR_TR_QuestionnaireItem WHERE QnID = ? ORDER BY Number", P("QnID", questionnaireId));
		}
	}
}
