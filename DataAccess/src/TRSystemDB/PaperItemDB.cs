using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 试卷的题目（HR_TR_PaperItem：ID, PaperID, Number, Name, Content, Answer, Score）。
	/// </summary>
	public class PaperItemDB : BaseDB
	{
		private static PaperItemDB s_instance;

		private PaperItemDB() : base("HR_TR_PaperItem")
		{
		}

		public static PaperItemDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PaperItemDB();
				return s_instance;
			}
		}
	}
}
