using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 薪酬项目F7查询（F7Manager 以类型 salary_item 登记）：查询同工资项目F7（t_PAItem）。
	/// </summary>
	public class F7Salary_Item : F7Gz_Salary_Item
	{
		private static readonly string TYPE = "salary_item";

		public override IF7Manager NewInstance
		{
			get { return new F7Salary_Item(); }
		}

		public override string Type
		{
			get { return TYPE; }
		}

		public override string Name
		{
			get { return HRResource.GetResource("薪酬项目树", "009004027097"); }
		}
	}
}
