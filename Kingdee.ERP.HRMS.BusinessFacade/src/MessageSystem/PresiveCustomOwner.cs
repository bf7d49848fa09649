using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 自定义预警条件的适用对象（MS_Previse_Owner：ID、CustomRuleID、OwnerID、OwnerType 为 employee/position/job/unit）。
	/// </summary>
	public class PresiveCustomOwner
	{
		private PresiveCustomOwner()
		{
		}

		/// <summary>
		/// 条件的各适用对象（ownerid、ownertype）
		/// </summary>
		public static DataTable GetPresiveCustomOwnerList(Guid customRuleID)
		{
			DataTable table;
			DbUtils.RunSelectCommand("Select ID, CustomRuleID, OwnerID, OwnerType From MS_Previse_Owner Where CustomRuleID = ?",
				out table, DbUtils.MakeGuidInParam("CustomRuleID", customRuleID));
			return table;
		}

		/// <summary>
		/// 删除条件的全部适用对象
		/// </summary>
		public static void DeleteCustomRule(Guid customRuleID)
		{
			DbUtils.RunCommand("Delete From MS_Previse_Owner Where CustomRuleID = ?", DbUtils.MakeGuidInParam("CustomRuleID", customRuleID));
		}
	}
}
