using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 员工合同的签订、变更、续签、终止记录（HM_EM_Contracts）。
	/// </summary>
	public class ContractProcessDB : EntityDB
	{
		private static ContractProcessDB s_instance;

		private ContractProcessDB() : base("HM_EM_Contracts", "ID")
		{
		}

		public static ContractProcessDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ContractProcessDB();
				return s_instance;
			}
		}
	}

	/// <summary>
	/// 合同类型的适用对象（HM_EM_ContractsType_Owners：ID, ItemID, OwnerID, OwnerType）。
	/// </summary>
	public class ContractTypeOwnersDB : EntityDB
	{
		private static ContractTypeOwnersDB s_instance;

		private ContractTypeOwnersDB() : base("HM_EM_ContractsType_Owners", "ID")
		{
		}

		public static ContractTypeOwnersDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ContractTypeOwnersDB();
				return s_instance;
			}
		}
	}
}
