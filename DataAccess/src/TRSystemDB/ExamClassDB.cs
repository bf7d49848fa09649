using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 考试成绩（HR_TR_ExamClass：ID, ActivityExamID, ClassID, EmployeeID, Mark, ExamDate, IsPass, GradeCode）。
	/// </summary>
	public class ExamClassDB : BaseDB
	{
		private static ExamClassDB s_instance;

		private ExamClassDB() : base("HR_TR_ExamClass")
		{
		}

		public static ExamClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ExamClassDB();
				return s_instance;
			}
		}
	}
}
