namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 导入培训计划时的来源单据（写入计划的 FromSource，取值同 Type），Custom 为自定（未启动）状态。
	/// </summary>
	public sealed class FromBillType
	{
		private FromBillType()
		{
		}

		/// <summary>自定</summary>
		public const short Custom = (short)Type.New;
		/// <summary>培训需求</summary>
		public const short Requirement = (short)Type.FromRequirement;
		/// <summary>个人申请</summary>
		public const short Personal = (short)Type.FromPersonal;
		/// <summary>培训实施计划</summary>
		public const short TrainingProgram = (short)Type.FromProgram;
	}
}
