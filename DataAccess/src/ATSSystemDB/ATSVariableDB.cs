using System;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 考勤单据用到的常量。
	/// </summary>
	public class ATSVariableDB
	{
		/// <summary>
		/// 单据状态：提交后的单据为 1（ATSFlowObjBF.SetBatchBillStatus(billID, 1)；加班、出差单在此状态下保存时同样复查重复）。
		/// </summary>
		public enum BillStatus
		{
			New = 1
		}
	}
}
