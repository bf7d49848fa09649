using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 在线考试的答题（HR_TR_PaperExamReply：ID, ExamID, PaperItemID, Answer, Score）。
	/// </summary>
	public class PaperExamReplyDB : BaseDB
	{
		private static PaperExamReplyDB s_instance;

		private PaperExamReplyDB() : base("HR_TR_PaperExamReply")
		{
		}

		public static PaperExamReplyDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PaperExamReplyDB();
				return s_instance;
			}
		}
	}
}
