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
	/// Stores the monthly average age for one target by clearing last month's results and then
	/// rerunning SP_HR_TS_StaticAvg inside a transaction.
	/// </summary>
	public class AvgAge : ICalculator
	{
		private Guid _targetID;
		private Target _tg;

		public AvgAge(Target target)
		{
			_targetID = target.Target_ID;
			_tg = target;
		}

		public AvgAge(Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}

		/// <summary>
		/// Takes the same path as HandCalculate: delete the period's rows, then recompute them, all
		/// in one transaction.
		/// </summary>
		public void Calculate()
		{
			RunInTransaction runInTransaction = new RunInTransaction();
			runInTransaction.Run(new RunInTransactionDelegate(doHandCalculate));
			runInTransaction.Dispose();
		}

		/// <summary>
		/// The window is the previous calendar month. Mid-March yields 1 February to the end of
		/// February. January yields the prior December.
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
            // The procedure takes the period start, the period end and the target ID as a
            // 36-character Guid string, positionally.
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
		/// Deleting before calling doCalculate keeps reruns from piling up duplicate rows. A
		/// failure rolls back both steps together.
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
			// The target's data-build window bounds which stored rows the delete may remove.
			_tg.GetDataBuidStartAndEndTime(out dataBuidStart, out dataBuidEnd);
			
			StaticDataDB.DeleteStaticDataByTarget(_targetID, beginTime, endTime, dataBuidStart, dataBuidEnd);

			doCalculate();
		}

		/// <summary>
		/// All five keys are required. A missing DateTime value throws on the cast.
		/// </summary>
		public float QueryResult(Hashtable parameterTable)
		{
			string unitOrg = (string)parameterTable["ORG_UNIT"];
			DateTime beginTime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime endTime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime dataBuildBeginTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

			DataTable table;

			// The ? placeholders bind by position, so the parameter order below has to match this
			// text. The build-time bounds are exclusive.
			string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";

			DbUtils.RunSelectCommand(strSql, out table, 
				DbUtils.MakeVarCharInParam("@u.code", unitOrg, 80),
				DbUtils.MakeGuidInParam("@Target_ID", _targetID),
				DbUtils.MakeDateTimeInParam("@s.StaticStartTime", beginTime),
				DbUtils.MakeDateTimeInParam("@s.StaticEndTime", endTime),
				DbUtils.MakeDateTimeInParam("@s.DataBuildTime", dataBuildBeginTime),
				DbUtils.MakeDateTimeInParam("@s.DataBuildTime", dataBuildEndTime));

			// No matching row gives 0, which looks the same as a computed average of zero.
			if (table.Rows.Count <= 0)
				return 0;

			// Only the first row's Result is returned.
			return float.Parse(table.Rows[0][0].ToString());
		}
	}
}
