/*
 * Sets the inherited BaseOutOfPosition fields for one out-of-position report: its report ID, the
 * advanced and detail page paths, a menu ID and an inPosition value of "1".
 */
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.OutOfPosition;

namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
	/// <summary>
	/// Summary description for InUnactServEmpManagement.
	/// </summary>
	public class InUnactServEmpManagement : BaseOutOfPosition
	{
		public InUnactServEmpManagement()
		{
			
		}
		protected override void Initial()
		{
			reportID = "不在岗职员管理报表";
			advPath = "InUnactivatedServiceEmployeeManagement_Advance.aspx";
			detailPath = "InUnactivatedServiceEmployeeManagement.aspx";
			
			menuId = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";

			inPosition = "1";
		}
	}
}
