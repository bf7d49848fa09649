using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.DataAccess.HRSystemDB;
using Kingdee.ERP.HRMS.DataAccess.HRPersonnelDB;
// using Kingdee.ERP.HRMS.Object.HumanSystemV2;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)
using Kingdee.ERP.HRMS.Data;
// using Kingdee.ERP.HRMS.Object.Common;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)
// using Kingdee.ERP.HRMS.Object.PersonnelManagement;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)
// using Kingdee.ERP.HRMS.Object.PersonnelManagement.FormulaUtils;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)
using Kingdee.ERP.HRMS.Common;
// using Kingdee.ERP.HRMS.Object.HR.TS;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Stores the monthly average length of service for one target by clearing last month's results
	/// and then rerunning SP_HR_TS_StaticAvg inside a transaction.
	/// </summary>
	public class AvgServiceTime : ICalculator
	{
		private Guid _targetID;
		private Target _tg;

		public AvgServiceTime(Target target)
		{
			_targetID = target.Target_ID;
			_tg = target;
		}

		public AvgServiceTime(Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}

		/// <summary>
		/// Uses doHandCalculate, just as HandCalculate does. Every run deletes the existing rows
		/// for the period before recomputing them.
		/// </summary>
		public void Calculate()
		{
			RunInTransaction runInTransaction = new RunInTransaction();
			runInTransaction.Run(new RunInTransactionDelegate(doHandCalculate));
			runInTransaction.Dispose();
		}

		/// <summary>
		/// The period is the previous calendar month. Mid-March gives 1 February to the end of
		/// February. January gives December of the prior year.
		/// </summary>
		private void doCalculate()
		{
			DateTime beginTime;
			DateTime endTime;

            DateTime now = System.DateTime.Today; 
			DateTime monthFirstDay = new DateTime(now.Year, System.DateTime.Today.Month, 1); //获取当月第一天
			endTime = monthFirstDay.AddDays(-1); //获取上个月的最后一天
			beginTime = monthFirstDay.AddMonths(-1);// //获取上个月的第一天

			string procedureName = "SP_HR_TS_StaticAvg";
            // The argument order is period start, period end, then the target ID as a 36-character
            // Guid string.
            IDbDataParameter[] parameters =new IDbDataParameter[]{
				DbUtils.MakeDateTimeInParam("", beginTime),
				DbUtils.MakeDateTimeInParam("", endTime),
				DbUtils.MakeCharInParam("", _targetID.ToString(), 36)
			};

			DbUtils.RunStoredProcedure(procedureName, parameters);
		}

		public void HandCalculate()
		{
			 RunInTransaction runInTransaction = new RunInTransaction();
			 runInTransaction.Run(new RunInTransactionDelegate(doHandCalculate));
			 runInTransaction.Dispose();
		}

		/// <summary>
		/// The old rows are deleted first so the procedure's new rows are not stored alongside
		/// them. The delete and the insert share one transaction.
		/// </summary>
		private void doHandCalculate()
		{
			DateTime beginTime;
			DateTime endTime;

            DateTime now = System.DateTime.Today; 
			DateTime monthFirstDay = new DateTime(now.Year, System.DateTime.Today.Month, 1); //获取当月第一天
			endTime = monthFirstDay.AddDays(-1); //获取上个月的最后一天
			beginTime = monthFirstDay.AddMonths(-1);// //获取上个月的第一天

			DateTime dataBuidStart;
			DateTime dataBuidEnd;
			// Only rows whose build time lies inside this target's data-build window are deleted.
			_tg.GetDataBuidStartAndEndTime(out dataBuidStart, out dataBuidEnd);
			
			StaticDataDB.DeleteStaticDataByTarget(_targetID, beginTime, endTime, dataBuidStart, dataBuidEnd);

			doCalculate();
		}

		/// <summary>
		/// All five keys must be supplied. A missing date key throws when it is unboxed.
		/// </summary>
		public float QueryResult(Hashtable parameterTable)
		{
			string unitOrg = (string)parameterTable["ORG_UNIT"];
			DateTime beginTime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime endTime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime dataBuildBeginTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

			DataTable table;

			// The placeholders are positional: code, target, start, end, then the build-time lower
			// and upper bounds, both exclusive.
			string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ?  and s.DataBuildTime > ? and s.DataBuildTime < ?";

			DbUtils.RunSelectCommand(strSql, out table, 
				DbUtils.MakeVarCharInParam("u.code", unitOrg, 80),
				DbUtils.MakeGuidInParam("Target_ID", _targetID),
				DbUtils.MakeDateTimeInParam("s.StaticStartTime", beginTime),
				DbUtils.MakeDateTimeInParam("s.StaticEndTime", endTime),
				DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildBeginTime),
				DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildEndTime));

			// An absent result reads as 0 rather than as an error.
			if (table.Rows.Count <= 0)
				return 0;

			// If several rows match, the first row's Result is used.
			return float.Parse(table.Rows[0][0].ToString());
		}
	}
}
