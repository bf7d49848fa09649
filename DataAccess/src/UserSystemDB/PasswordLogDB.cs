using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.UserSystemDB
{
	/// <summary>
	/// 密码修改记录（HRMS_PasswordLog：FID, FUserID, FActorId, FPWDUpdateTime, FPasswordHashValue）。
	/// </summary>
	public class PasswordLogDB : EntityDB
	{
		private static PasswordLogDB s_instance;

		private PasswordLogDB() : base("HRMS_PasswordLog", "FID")
		{
		}

		public static PasswordLogDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PasswordLogDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 用户在 [fromDate, toDate] 内使用过该密码（散列相同）的记录。
		/// </summary>
		public static DataTable GetPasswordLogList(Guid userID, DateTime fromDate, DateTime toDate, byte[] passwordHashValue)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT FID, FUserID, FActorId, FPWDUpdateTime, FPasswordHashValue FROM HRMS_PasswordLog " +
				"WHERE FUserID = ? AND FPWDUpdateTime >= ? AND FPWDUpdateTime <= ? AND FPasswordHashValue = ?",
				out dataTable,
				DbUtils.MakeGuidInParam("FUserID", userID),
				DbUtils.MakeDateTimeInParam("FromDate", fromDate),
				DbUtils.MakeDateTimeInParam("ToDate", toDate),
				DbUtils.MakeLongVarBinaryInParam("FPasswordHashValue", passwordHashValue));
			return dataTable;
		}
	}
}
