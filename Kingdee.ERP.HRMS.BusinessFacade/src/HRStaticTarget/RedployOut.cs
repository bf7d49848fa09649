/*
 * Handles the redeployed-outside statistic for one target, in the same way as the other target
 * calculators. Calculate and HandCalculate wrap doHandCalculate in a RunInTransaction. That method
 * asks the target for its data-build window, deletes the stored figures for the previous month in
 * that window, and calls SP_HR_TS_StaticCount once for each mode 0, 1 and 2. QueryResult returns
 * the stored Result for a given unit code, position type, period and build window, or 0.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Redeployed outside Calculator.
	/// </summary>
	public class RedployOut : ICalculator
	{
		private Guid _targetID;
		private Target _tg;

		public RedployOut(Target target)
		{
			// The target passed in is kept as is; the Guid overload constructs its own Target.
			_targetID = target.Target_ID;
			_tg = target;
		}

		public RedployOut(Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}
        #region ICalculator 成员
       
		public void Calculate()
		{
			//Run in transaction.
			RunInTransaction myTransaction = new RunInTransaction();
			// doHandCalculate is bound here as well as in HandCalculate, so both entry points
			// clear and recount.
			RunInTransactionDelegate myDelegate = new RunInTransactionDelegate(doHandCalculate);
			myTransaction.Run(myDelegate);
			myTransaction.Dispose();
		}
		
		/// <summary>
		/// Covers the full month before the current one: the first day of this month minus one
		/// month, through the day before this month's first day; for a run in January, both dates
		/// land in December of the year before. Mode values 0, 1 and 2 select the three counts, and
		/// the ID is passed as 36-character Guid text.
		/// </summary>
		private void doCalculate()
		{

			//First day of this month.
			DateTime ThisMonthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

			//StaticStartTime.
			DateTime StaticStartTime = ThisMonthStart.AddMonths(-1);
			
			//StaticEndTime.
			DateTime StaticEndTime = ThisMonthStart.AddDays(-1);

			//Count by Propertion.
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount",
				DbUtils.MakeDateTimeInParam("", StaticStartTime),
				DbUtils.MakeDateTimeInParam("", StaticEndTime),
				DbUtils.MakeInt32InParam("",0),
				DbUtils.MakeCharInParam("",_targetID.ToString(),36));

			//Count by Position.
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount",
				DbUtils.MakeDateTimeInParam("", StaticStartTime),
				DbUtils.MakeDateTimeInParam("", StaticEndTime),
				DbUtils.MakeInt32InParam("",1),   
				DbUtils.MakeCharInParam("",_targetID.ToString(),36));

			//Count by Job.
			DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount",
				DbUtils.MakeDateTimeInParam("", StaticStartTime),
				DbUtils.MakeDateTimeInParam("", StaticEndTime),
				DbUtils.MakeInt32InParam("",2),
				DbUtils.MakeCharInParam("",_targetID.ToString(),36));

		}

		public void HandCalculate()
		{
			//Run in transaction.
			RunInTransaction myTransaction = new RunInTransaction();
			RunInTransactionDelegate myDelegate = new RunInTransactionDelegate(doHandCalculate);
			myTransaction.Run(myDelegate);
			myTransaction.Dispose();
		}

		/// <summary>
		/// The data-build window is read from _tg before the delete, so only this target's rows for
		/// last month inside that window are removed before doCalculate recounts.
		/// </summary>
		private void doHandCalculate()
		{

			//First day of this month.
			DateTime ThisMonthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

			//StaticStartTime.
			DateTime StaticStartTime = ThisMonthStart.AddMonths(-1);
			
			//StaticEndTime.
			DateTime StaticEndTime = ThisMonthStart.AddDays(-1);

			//DataBuildStart.
			DateTime DataStartTime;

			//DataBuildEnd.
			DateTime DataEndTime;

			//Get DataBuild Start & End time.
			_tg.GetDataBuidStartAndEndTime(out DataStartTime,out DataEndTime);

			//DeleteExceptStaticData.
			StaticDataDB.DeleteStaticDataByTarget(_targetID,StaticStartTime,StaticEndTime,DataStartTime,DataEndTime);

			//Recalculate.
			doCalculate();

		}

		/// <summary>
		/// QueryResult.
		/// </summary>
		/// <param name="parameterTable"></param>
		/// <returns></returns>
		public float QueryResult(Hashtable parameterTable)
		{
			//Unitcode.
			string ORG_UNIT = (string)parameterTable["ORG_UNIT"];

			//InPositionType.
			string In_Position_Type = (string)parameterTable["In_Position_Type"];

			//StaticStartTime.
			DateTime StaticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];

			//StaticEndTime.
			DateTime StaticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];

			//DataBuildStartTime.
			DateTime DataBuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];

			//DataBuildEndTime.
			DateTime DataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

			//Query StaticResult.
			DataTable ResultTable;

			//Query Sql.
			string SQL;
			// The ? markers are bound by position from the parameters that follow. Both
			// DataBuildTime comparisons are strict, so rows built exactly at a bound are excluded.
			SQL = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
			
			// The position type is parsed with int.Parse and fails on non-numeric text, and the
			// earlier casts fail if a key is absent.
			DbUtils.RunSelectCommand(SQL,out ResultTable,DbUtils.MakeVarCharInParam("u.code",ORG_UNIT,80),
										DbUtils.MakeInt32InParam("s.InPositionType",int.Parse(In_Position_Type)),
										DbUtils.MakeGuidInParam("Target_ID",_targetID),
										DbUtils.MakeDateTimeInParam("s.StaticStartTime",StaticStartTime),
										DbUtils.MakeDateTimeInParam("s.StaticEndTime",StaticEndTime),
										DbUtils.MakeDateTimeInParam("s.DataBuildTime",DataBuildStartTime),
										DbUtils.MakeDateTimeInParam("s.DataBuildTime",DataBuildEndTime));

			// With no matching row the result is 0; otherwise the first row's Result text is
			// parsed as a float.
			if(ResultTable.Rows.Count > 0){
				return float.Parse(ResultTable.Rows[0][0].ToString());
			}else{
				return 0f;
			}
		}

        #endregion

    }
}
