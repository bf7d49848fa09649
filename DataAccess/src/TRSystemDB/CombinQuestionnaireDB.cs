using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 组合问卷的组成（HR_TR_CombinQuestionnaire：ID, QnID, Sort, CreateDate）。
	/// </summary>
	public class CombinQuestionnaireDB : BaseDB
	{
		private static CombinQuestionnaireDB s_instance;

		private CombinQuestionnaireDB() : base("HR_TR_CombinQuestionnaire")
		{
		}

		public static CombinQuestionnaireDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new CombinQuestionnaireDB();
				return s_instance;
			}
		}
	}
}
