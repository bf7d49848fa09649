using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 问卷实例各题的得分汇总（HR_TR_QuestionnaireItemReply：ID, QInstanceID, QnItemID, TotalScore）。
	/// </summary>
	public class QuestionnaireItemReplyDB : BaseDB
	{
		private static QuestionnaireItemReplyDB s_instance;

		private QuestionnaireItemReplyDB() : base("HR_TR_QuestionnaireItemReply")
		{
		}

		public static QuestionnaireItemReplyDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionnaireItemReplyDB();
				return s_instance;
			}
		}

		/// <summary>问卷实例某题的汇总行。</summary>
		public static DataTable GetItemReply(Guid qinstanceid, Guid qitemid)
		{
			return Select("SELECT * FROM HR_TR_QuestionnaireItemReply WHERE QInstanceID = ? AND QnItemID = ?", P("QInstanceID", qinstanceid), P("QnItemID", qitemid));
		}
	}
}
