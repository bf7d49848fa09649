/*
 * Computes a monthly average statistic for one target and reads stored results back. Both public
 * entry points run the same work inside a RunInTransaction: delete the target's existing rows for
 * last month within the target's data-build window, then call the stored procedure
 * SP_HR_TS_StaticAvg. QueryResult reads one stored result for an org unit, period and build-time
 * range.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
// using Kingdee.ERP.HRMS.Object.HR.TS;  (no type of it is used; the namespace is not in the tree, and declared it would hide System.Object in Kingdee.ERP.HRMS)

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	public class AvgTrainClassHours : ICalculator
	{
		private Guid _targetID;
		private Target _tg;

		public AvgTrainClassHours(Target target)
		{
			_targetID = target.Target_ID;
			_tg = target;
		}

		public AvgTrainClassHours(Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}

		/// <summary>
		/// Runs doHandCalculate, not doCalculate, so it deletes before recomputing, exactly like
		/// HandCalculate.
		/// </summary>
		public void Calculate()
		{
			RunInTransaction runInTransaction = new RunInTransaction();
			runInTransaction.Run(new RunInTransactionDelegate(doHandCalculate));
			runInTransaction.Dispose();
		}

		private void doCalculate()
		{
			DateTime beginTime;
			DateTime endTime;

			DateTime now = System.DateTime.Today; 
			// Gives last month as a whole: today in March gives begin 1 March minus one month, so
			// 1 February, and end the last day of February; in January the end date moves back to
			// 31 December of the previous year.
			DateTime monthFirstDay = new DateTime(now.Year, DateTime.Today.Month, 1); //获取当月第一天
			endTime = monthFirstDay.AddDays(-1); //获取上个月的最后一天
			beginTime = monthFirstDay.AddMonths(-1);// //获取上个月的第一天

            string procedureName = "SP_HR_TS_StaticAvg";
            // These parameters have no names and go to the procedure by position, so the order
            // begin, end, target must stay; a Guid's default string is 36 characters.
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
			_tg.GetDataBuidStartAndEndTime(out dataBuidStart, out dataBuidEnd);
			
			// The delete covers the same month as the following doCalculate call, and both run in
			// the caller's transaction.
			StaticDataDB.DeleteStaticDataByTarget(_targetID, beginTime, endTime, dataBuidStart, dataBuidEnd);

			doCalculate();
		}

		public float QueryResult(Hashtable parameterTable)
		{
			string unitOrg = (string)parameterTable["ORG_UNIT"];
			DateTime beginTime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime endTime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime dataBuildBeginTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

			DataTable table;

			string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";

			// The ? placeholders bind by position, so these six parameters must stay in the SQL's
			// order; the build-time bounds are exclusive. A missing date key fails when it is cast
			// to DateTime.
			DbUtils.RunSelectCommand(strSql, out table, 
				DbUtils.MakeVarCharInParam("u.code", unitOrg, 80),
				DbUtils.MakeGuidInParam("Target_ID", _targetID),
				DbUtils.MakeDateTimeInParam("s.StaticStartTime", beginTime),
				DbUtils.MakeDateTimeInParam("s.StaticEndTime", endTime),
				DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildBeginTime),
				DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildEndTime));

			// No matching row gives 0; with several rows, only the first is read.
			if (table.Rows.Count <= 0)
				return 0;

			return float.Parse(table.Rows[0][0].ToString());
		}
	}
}
