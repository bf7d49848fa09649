using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 离职原因（HM_EM_Code_DimmissionReason）及其“从不使用”标记，离职原因设置页面按这个名称调用。
	/// </summary>
	public class DimissionReason
	{
		/// <summary>
		/// 所有离职原因（ID, Name, IsNeverUse），按序号
		/// </summary>
		public static DataTable List()
		{
			DataTable dt;
			DbUtils.RunSelectCommand("Select ID, Name, IsNeverUse From HM_EM_Code_DimmissionReason Order By Index_", out dt);
			return dt;
		}

		/// <summary>
		/// 设置离职原因是否从不使用
		/// </summary>
		public static void SetNeverUse(Guid reasonID, bool isNeverUse)
		{
			DbUtils.RunCommand("Update HM_EM_Code_DimmissionReason Set IsNeverUse = ? Where ID = ?",
				DbUtils.MakeBitInParam("IsNeverUse", isNeverUse),
				DbUtils.MakeGuidInParam("ID", reasonID));
		}
	}
}
