/*
 * Sets up the out-of-position base logic for the dimission employee report by overriding Initial
 * with its report name, page paths, menu ID and inPosition "2".
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
    public class DimissionEmpManagement : BaseOutOfPosition
    {
        public DimissionEmpManagement()
		{

		}

        protected override void Initial()
        {
            reportID = "离职职员管理报表";
            advPath = "DimissionEmployeeManagement_Advance.aspx";
            detailPath = "DimissionEmployeeManagement.aspx";
            menuId = "736FC811-3103-4A42-9392-4A7205DA60A6";
            inPosition = "2";
        }
    }

}
