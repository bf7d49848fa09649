/*
 * Calculates a target's statistic for the previous calendar month and reads back stored results.
 * Both Calculate and HandCalculate run doHandCalculate inside a RunInTransaction. That method
 * clears the rows stored for this target in the month and in the target's data-build window, then
 * calls doCalculate to regenerate them through the stored procedure. QueryResult reads one stored
 * Result for a unit, type, period and build window. Both constructors set _targetID and _tg, which
 * the later calls rely on.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Common;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// 新进人员占比率计算器
	/// </summary>
	public class NewInnerRate : ICalculator
	{
		private Guid _targetID;
		private Target _tg;
		public NewInnerRate(Target target)
		{
			this._targetID = target.Target_ID;
			this._tg = target;
		}
		/// <summary>
		/// Only the id is given, so the Target is loaded from it; _tg is needed later for the
		/// data-build window.
		/// </summary>
		public NewInnerRate(Guid targetID)
		{
			this._targetID = targetID;
			this._tg = new Target(this._targetID);
		}
		/// <summary>
		/// The delegate is doHandCalculate, so this does the same as HandCalculate: delete the
		/// month's rows, then recompute, in one transaction.
		/// </summary>
		public void Calculate()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.doHandCalculate);
			trans.Run(del);
			trans.Dispose();

		}
		private void doCalculate()
		{
			//取上个月的第一天
			System.DateTime lastMonthBegin;
			//得到上个月的最后一天
			System.DateTime thisMonthEnd;
			//得到本月的第一天
			System.DateTime thisMonthBegin;
			// Worked example: on any day in March, thisMonthBegin is 1 March, thisMonthEnd is the
			// last day of February and lastMonthBegin is 1 February, so the period covers all of
			// February whatever today's day is.
			thisMonthBegin = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
			thisMonthEnd = thisMonthBegin.AddDays(-1);
			lastMonthBegin = thisMonthBegin.AddMonths(-1);
		
			// The procedure runs three times for the same period and target, changing only the
			// integer argument (0, 1, 2); the target id is passed as a 36-character string.
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", 
				DbUtils.MakeDateTimeInParam("", lastMonthBegin),
				DbUtils.MakeDateTimeInParam("", thisMonthEnd),
				DbUtils.MakeInt32InParam("", 0),
				DbUtils.MakeCharInParam("", this._targetID.ToString(),36));
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", 
				DbUtils.MakeDateTimeInParam("", lastMonthBegin),
				DbUtils.MakeDateTimeInParam("", thisMonthEnd),
				DbUtils.MakeInt32InParam("", 1),
				DbUtils.MakeCharInParam("", this._targetID.ToString(),36));
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", 
				DbUtils.MakeDateTimeInParam("", lastMonthBegin),
				DbUtils.MakeDateTimeInParam("", thisMonthEnd),
				DbUtils.MakeInt32InParam("", 2),
				DbUtils.MakeCharInParam("", this._targetID.ToString(),36));			
		}
		/// <summary>
		/// 手动计算数据
		/// </summary>
		public void HandCalculate()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.doHandCalculate);
			trans.Run(del);
			trans.Dispose();
		}
		private void doHandCalculate()
		{
			//取上个月的第一天
			System.DateTime lastMonthBegin;
			//得到上个月的最后一天
			System.DateTime thisMonthEnd;
			//得到本月的第一天
			System.DateTime thisMonthBegin;
			System.DateTime builtEnd;
			System.DateTime builtBegin;
			thisMonthBegin = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
			thisMonthEnd = thisMonthBegin.AddDays(-1);
			lastMonthBegin = thisMonthBegin.AddMonths(-1);
	
			// Fills builtBegin and builtEnd from the target; together with the month they select
			// which stored rows are removed.
			_tg.GetDataBuidStartAndEndTime(out builtBegin, out builtEnd);

			// Deleting first lets the month be recalculated without the earlier rows for the same
			// target and window remaining beside the new ones.
			StaticDataDB.DeleteStaticDataByTarget(_targetID, lastMonthBegin, 
				thisMonthEnd, builtBegin, builtEnd);
			this.doCalculate();
		}
		// calculate the result by given parameter list
		public float QueryResult(Hashtable parameterTable)
		{
			// The casts throw if a key is missing or holds another type, and int.Parse below
			// throws if In_Position_Type is not numeric.
			string unitCode = (string)parameterTable["ORG_UNIT"];
			string inPositionType = (string)parameterTable["In_Position_Type"];
			DateTime staticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime staticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime databuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime databuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

			// Both DataBuildTime bounds are exclusive, so a row built exactly at either bound is
			// not matched.
			string sql = 
				@"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";

			DataTable table;
			// The entries follow the order of the ? markers in the SQL above, so a reorder here
			// must match a reorder there.
			System.Data.IDbDataParameter[] parameterArray = new System.Data.IDbDataParameter[]  {
																	DbUtils.MakeVarCharInParam("u.code", unitCode, 80), 
																	DbUtils.MakeInt32InParam("s.InPositionType", int.Parse(inPositionType)),
																	DbUtils.MakeGuidInParam("Target_ID", this._targetID), 
																	DbUtils.MakeDateTimeInParam("s.StaticStartTime", staticStartTime), 
																	DbUtils.MakeDateTimeInParam("s.StaticEndTime", staticEndTime), 
																	DbUtils.MakeDateTimeInParam("s.DataBuildTime", databuildStartTime),
																	DbUtils.MakeDateTimeInParam("s.DataBuildTime", databuildEndTime)
																};

			DbUtils.RunSelectCommand(sql, out table, parameterArray);
			// No matching row gives 0; with several rows, only the first row's Result is parsed.
			if(table.Rows.Count <= 0)
				return (float)0.0;
			else
				return (float)(float.Parse(table.Rows[0][0].ToString()));
		}
	}
}
