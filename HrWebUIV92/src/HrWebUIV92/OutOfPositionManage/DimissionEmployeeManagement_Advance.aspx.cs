namespace HrWebUIV92.OutOfPositionManage
{
	using System;

	/// <summary>
	///		DimissionEmployeeManagement_Advance 的摘要说明。
	///		离职人员的高级页面：同退休人员的，权限为离职职员管理的，组织单元取离职统计页面所选的，开始、结束日期为离职日期
	/// </summary>
	public class DimissionEmployeeManagement_Advance : RetireEmployeeManagement_Advance {
        protected override Guid MenuID
        {
            get { return new Guid("736FC811-3103-4A42-9392-4A7205DA60A6"); }
        }

        protected override string SelectedUnitSession
        {
            get { return "selectedUnitInfoDimission"; }
        }
	}
}
