using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 请假类型列表与其时间限额控制（HRMS_VocationTypes.IsLimited，1 为带限额）。
	/// 休假类型设置、考勤计算与假期额度页面按这个名称调用。
	/// </summary>
	public class VocationTypeFactory
	{
		private const string SelectSql = "Select VocationTypeID, Name, IsLimited From HRMS_VocationTypes";

		/// <summary>
		/// 所有请假类型（VocationTypeID, Name, IsLimited）
		/// </summary>
		public static DataTable List()
		{
			DataTable dt;
			DbUtils.RunSelectCommand(SelectSql + " Order By Name", out dt);
			return dt;
		}

		/// <summary>
		/// 带时间限额控制的请假类型
		/// </summary>
		public static DataTable LimitedVocationTypes()
		{
			DataTable dt;
			DbUtils.RunSelectCommand(SelectSql + " Where IsLimited = 1 Order By Name", out dt);
			return dt;
		}

		/// <summary>
		/// 设置请假类型是否带时间限额控制：1 带限额，0 不带
		/// </summary>
		public static void SetTypeQuota(int isLimited, Guid vocationTypeID)
		{
			DbUtils.RunCommand("Update HRMS_VocationTypes Set IsLimited = ? Where VocationTypeID = ?",
				DbUtils.MakeInt32InParam("IsLimited", isLimited),
				DbUtils.MakeGuidInParam("VocationTypeID", vocationTypeID));
		}
	}
}
