/*
 * Picks the management object for an employment-status report by exact, case-sensitive match on
 * the report name, and returns it as a BaseOutOfPosition. Any other name, null included, goes to
 * the default branch and throws ArgumentNullException, so no caller ever gets null back.
 */
using System;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRReportQuery;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.Data.HRReportQuery;
namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
	/// <summary>
	/// 创建OutOfPosition对象的工厂类
	/// </summary>
	public class OutOfPositionFactory
	{
		/// <summary>
		/// The private constructor stops instances from being made, so the type is used only
		/// through its static method.
		/// </summary>
		private OutOfPositionFactory()
		{ }

		/// <summary>
		/// 创建OutOfPosition对象的方法
		/// </summary>
		/// <param name="reportName">职员在职状态类报表名称</param>
		/// <returns>OutOfPosition对象实例</returns>
		public static BaseOutOfPosition CreateOutOfPosition(string reportName)
		{
			BaseOutOfPosition bop = null;
			switch (reportName)
			{ 
                    //在岗未启用职员
                case "InUnactivatedServiceEmployeeReport":
					bop = new InUnactServEmpManagement();
                    break;

                    //退休人员
                case "RetireEmployeeReport":
					bop = new RetireEmpManagement();
                    break;
                    //离职人员
                case "DimissionEmployeeReport":
					bop = new DimissionEmpManagement();
					break; 
                default:
                    // Unrecognised names land here, so a new report must get its own case above or
                    // it will throw.
                    throw new ArgumentNullException();
			}

			return bop;
		}
	}
}
