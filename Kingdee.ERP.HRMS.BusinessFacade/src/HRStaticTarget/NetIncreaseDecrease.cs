/*
 * Recomputes and reads back a statistics target's results for the previous calendar month.
 * Calculate and HandCalculate both run doHandCalculate inside a RunInTransaction. doHandCalculate
 * first deletes the target's stored static data for that month and the target's data-build window.
 * It then has doCalculate run the SP_HR_TS_StaticCount procedure three times, with mode values 0,
 * 1 and 2. QueryResult reads one stored result from HR_TS_StaticData by unit code, position type,
 * target and time ranges.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	using System;
	using System.Collections;
	using System.Data;
	using System.EnterpriseServices;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// 计算净增
	/// </summary>
	public class NetIncreaseDecrease : ICalculator
	{
		/// <summary>
		/// 指标id
		/// </summary>
		private Guid _targetID;
		/// <summary>
		/// Target whose data-build start and end times bound the delete in doHandCalculate.
		/// </summary>
		private Target _tg;

		public NetIncreaseDecrease(Target target)
		{
			this._targetID = target.Target_ID;
			this._tg = target;
		}

		public NetIncreaseDecrease(Guid targetID)
		{
			this._targetID = targetID;
			// Builds the Target from the id alone, so both constructors leave _tg set for
			// doHandCalculate.
			this._tg = new Target(_targetID);
		}

		#region ICalculator 成员

		public void Calculate()
		{
			RunInTransaction tr = new RunInTransaction();
			RunInTransactionDelegate rtrd = new RunInTransactionDelegate(doHandCalculate);
			// Runs doHandCalculate, not doCalculate, so old rows are deleted before the recount,
			// the same as in HandCalculate.
			tr.Run(rtrd);
			tr.Dispose();
		}

		/// <summary>
		/// 计算
		/// </summary>
		private void doCalculate()
		{			
			DateTime staticStartTime;
			DateTime staticEndTime;
			DateTime dbs = DateTime.Today;
			// This is the first day of the current month. One day earlier is the last day of the
			// previous month, and one month earlier is that month's first day. So on any day in
			// March, the window runs from February 1 to the last day of February.
			DateTime dateTime = new DateTime(dbs.Year, DateTime.Today.Month, 1);
			staticEndTime = dateTime.AddDays(-1);
			staticStartTime = dateTime.AddMonths(-1);

			string spName = "SP_HR_TS_StaticCount";
			IDbDataParameter[] parameterValues = new IDbDataParameter[4];
			parameterValues[0] = DbUtils.MakeDateTimeInParam("", staticStartTime);
			parameterValues[1] = DbUtils.MakeDateTimeInParam("", staticEndTime);
			parameterValues[2] = DbUtils.MakeInt32InParam("", 0);
			// A Guid's default string form is 36 characters, which matches the char length given
			// here.
			parameterValues[3] = DbUtils.MakeCharInParam("", this._targetID.ToString(), 36);
			DbUtils.RunStoredProcedure(spName, parameterValues);
			  
			spName = "SP_HR_TS_StaticCount";
			parameterValues = new IDbDataParameter[4];
			parameterValues[0] = DbUtils.MakeDateTimeInParam("", staticStartTime);
			parameterValues[1] = DbUtils.MakeDateTimeInParam("", staticEndTime);
			parameterValues[2] = DbUtils.MakeInt32InParam("", 1);
			parameterValues[3] = DbUtils.MakeCharInParam("", this._targetID.ToString(), 36);
			DbUtils.RunStoredProcedure(spName, parameterValues);

			spName = "SP_HR_TS_StaticCount";
			parameterValues = new IDbDataParameter[4];
			parameterValues[0] = DbUtils.MakeDateTimeInParam("", staticStartTime);
			parameterValues[1] = DbUtils.MakeDateTimeInParam("", staticEndTime);
			parameterValues[2] = DbUtils.MakeInt32InParam("", 2);
			parameterValues[3] = DbUtils.MakeCharInParam("", this._targetID.ToString(), 36);
			DbUtils.RunStoredProcedure(spName, parameterValues);
		}

		public void HandCalculate()
		{
			RunInTransaction tr = new RunInTransaction();
			RunInTransactionDelegate rtrd = new RunInTransactionDelegate(doHandCalculate);
			tr.Run(rtrd);
			tr.Dispose();
		}

		private void doHandCalculate()
		{
			DateTime staticStartTime;
			DateTime staticEndTime;
			DateTime dateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			staticEndTime = dateTime.AddDays(-1);
			staticStartTime = dateTime.AddMonths(-1);
			DateTime startDateTime, endDateTime;
			this._tg.GetDataBuidStartAndEndTime(out startDateTime, out endDateTime);

			// Removes the target's rows for this window before doCalculate recomputes them inside
			// the same transaction.
			DataAccess.HRStaticTargetDB.StaticDataDB.DeleteStaticDataByTarget(this._targetID,staticStartTime,staticEndTime,startDateTime,endDateTime);
			this.doCalculate();
		}

		public float QueryResult(Hashtable parameterTable)
		{
			// Missing or null keys fail here: the DateTime casts throw on null, and int.Parse
			// below throws on a null or non-numeric position type.
			string unitCode = (string)parameterTable["ORG_UNIT"];
			string positionType = (string)parameterTable["In_Position_Type"];
			DateTime stime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime etime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime Dstime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime Detime = (DateTime)parameterTable["DATABUILD_END_TIME"];
			DataTable dt;
			string selectSQL = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
			// The parameters are filled in the order of the ? placeholders, and both DataBuildTime
			// bounds are exclusive.
			IDbDataParameter[] parameterValues = new IDbDataParameter[7];
			parameterValues[0] = DbUtils.MakeVarCharInParam("u.code", unitCode, 80);
			parameterValues[1] = DbUtils.MakeInt32InParam("s.InPositionType", int.Parse(positionType));
			parameterValues[2] = DbUtils.MakeGuidInParam("Target_ID", this._targetID);
			parameterValues[3] = DbUtils.MakeDateTimeInParam("s.StaticStartTime", stime);
			parameterValues[4] = DbUtils.MakeDateTimeInParam("s.StaticEndTime", etime);
			parameterValues[5] = DbUtils.MakeDateTimeInParam("s.DataBuildTime", Dstime);
			parameterValues[6] = DbUtils.MakeDateTimeInParam("s.DataBuildTime", Detime);
			DbUtils.RunSelectCommand(selectSQL, out dt, parameterValues);
			// When no row matches, the result is 0; otherwise only the first row's Result is
			// parsed.
			if (dt.Rows.Count <= 0)
				return 0;
			return float.Parse(dt.Rows[0][0].ToString());
		}

		#endregion
	}
}
