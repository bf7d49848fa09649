/*
 * Static pass-through to EmploySettingDB that reads the employ setting table and updates one
 * record's isShow value by ID, adding no checks or logic of its own.
 */
using System;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// Summary description for EmploySetting.
	/// </summary>
	public class EmploySetting
	{
		#region Construct a new class instance

		public EmploySetting() 
		{
		}

		#endregion

		#region Method

		public static void UpdateEmploySetting( int isShow,Guid  ID )
		{
			EmploySettingDB.UpdateEmploySetting( isShow, ID );
		}

		public static System.Data.DataTable GetEmploySettingInfo()
		{
			return EmploySettingDB.GetEmploySettingInfo();
		}

		#endregion
	}
}
