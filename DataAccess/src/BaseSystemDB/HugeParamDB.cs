using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystem
{
	/// <summary>
	/// 大参数（HR_Base_HugeParam：FID, FCategory, FKey, FDescription, FValue, FValue_CHT, FValue_EN）。
	/// </summary>
	public class HugeParamDB : EntityDB
	{
		private static HugeParamDB s_instance;

		private HugeParamDB() : base("HR_Base_HugeParam", "FID")
		{
		}

		public static HugeParamDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new HugeParamDB();
				return s_instance;
			}
		}
	}
}
