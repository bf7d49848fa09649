/*
 * Static wrappers that forward user maintenance calls (update, delete, create) to a COM component
 * from HrmsSystem, passing every argument through unchanged. Each call builds its own component
 * instance, so no state is kept between calls and any exception from the component reaches the
 * caller.
 */
namespace Kingdee.ERP.HRMS.SystemFrameworks
{
	public class EbsBase
	{
		public EbsBase()
		{
		}
		
		public static void SetHRUserInfo(string dsn, string userName, string newName, string primaryGroup, string encodePwd)
		{
			HrmsSystem.EbsBaseClsClass systemFunc = new HrmsSystem.EbsBaseClsClass();
			systemFunc.SetHRUserInfo(dsn, userName, newName, primaryGroup, encodePwd);
		}
		
		public static void DeleteUser(string dsn, string userName)
		{
			HrmsSystem.EbsBaseClsClass systemFunc = new HrmsSystem.EbsBaseClsClass();
			systemFunc.DeleteUser(dsn, userName);
		}
		
		public static void CreateUser(string dsn, string userName, string domainAccount, string primaryGroup, string description, int empId ,int saftMode,string machineName,string ipAddress,
			int isHrUser, string ssoUserName)
		{
			HrmsSystem.EbsBaseClsClass systemFunc = new HrmsSystem.EbsBaseClsClass();
			systemFunc.CreateUser(dsn, userName, domainAccount, primaryGroup, description, empId ,saftMode, machineName, ipAddress, isHrUser, ssoUserName);
		}
	}
}
