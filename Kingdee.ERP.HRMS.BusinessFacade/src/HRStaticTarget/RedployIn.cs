/*
 * Fills and reads monthly statistics for one target. Calculate and HandCalculate both run
 * doHandCalculate through RunInTransaction. That method first passes the previous calendar month
 * and the target's data-build window to StaticDataDB.DeleteStaticDataByTarget, then calls
 * doCalculate, which runs SP_HR_TS_StaticCount three times for the same month. QueryResult reads
 * one stored Result back from HR_TS_StaticData, selected by organization code, position type,
 * target, period and build time.
 */
using System;
using System.Collections;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// RedployIn 的摘要说明。
	/// </summary>
	public class RedployIn : ICalculator
	{
		/// <summary>
		/// _targetID feeds every query and procedure call, while _tg is read only for its
		/// data-build window.
		/// </summary>
		System.Guid _targetID;
		Target _tg;

		public RedployIn(Target target)
		{
			_targetID = target.Target_ID;
			_tg = target;
		}
		/// <summary>
		/// Builds the Target from the id, so doHandCalculate can later ask it for its data-build
		/// window.
		/// </summary>
		public RedployIn(System.Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}

		public void Calculate()
		{
			// Hands over doHandCalculate, so this entry point also runs the delete step before
			// recomputing, exactly as HandCalculate does.
			RunInTransaction rt = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(doHandCalculate);
			rt.Run(del);
			rt.Dispose();
		}

		private void doCalculate()
		{
			DateTime beginTime, endTime, nowTime;
			// The period is the previous calendar month. nowTime becomes day 1 of this month,
			// endTime the day before it, and beginTime one month earlier. In month 3 that gives
			// day 1 to the last day of month 2; in month 1 both AddDays and AddMonths roll back
			// into the prior year.
			nowTime = DateTime.Today;
			nowTime = new DateTime(nowTime.Year, DateTime.Today.Month, 1);
			endTime = nowTime.AddDays(-1);
			beginTime = nowTime.AddMonths(-1);
			string sql_0 = @"SP_HR_TS_StaticCount";					
			// The same procedure runs once with each integer argument 0, 1 and 2, always with the
			// same dates; the target id is sent as its 36-character Guid string.
			DbUtils.RunStoredProcedure(sql_0,					
				DbUtils.MakeDateTimeInParam("", beginTime),				
				DbUtils.MakeDateTimeInParam("", endTime),						
				DbUtils.MakeInt32InParam("", 0),				
				DbUtils.MakeCharInParam("", _targetID.ToString(), 36));
			string sql_1 = @"SP_HR_TS_StaticCount";					
			DbUtils.RunStoredProcedure(sql_1,					
				DbUtils.MakeDateTimeInParam("", beginTime),				
				DbUtils.MakeDateTimeInParam("", endTime),						
				DbUtils.MakeInt32InParam("", 1),				
				DbUtils.MakeCharInParam("", _targetID.ToString(), 36));
			string sql_2 = @"SP_HR_TS_StaticCount";					
			DbUtils.RunStoredProcedure(sql_2,					
				DbUtils.MakeDateTimeInParam("", beginTime),				
				DbUtils.MakeDateTimeInParam("", endTime),						
				DbUtils.MakeInt32InParam("", 2),				
				DbUtils.MakeCharInParam("", _targetID.ToString(), 36));
		}

		public void HandCalculate()
		{
			RunInTransaction rt = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(doHandCalculate);
			rt.Run(del);
			rt.Dispose();
		}

		private void doHandCalculate()
		{
			DateTime beginTime;
			DateTime endTime;
			DateTime nowTime;
			DateTime databuildStartTime, databuildEndTime;
			nowTime = DateTime.Today;
			nowTime = new DateTime(nowTime.Year, DateTime.Today.Month, 1);
			endTime = nowTime.AddDays(-1);
			beginTime = nowTime.AddMonths(-1);
			// The delete runs before doCalculate inside the same delegate that RunInTransaction
			// executes, using both the statistics month and the target's data-build window.
			_tg.GetDataBuidStartAndEndTime(out databuildStartTime,out databuildEndTime);
			StaticDataDB.DeleteStaticDataByTarget(_targetID,beginTime,endTime,databuildStartTime,databuildEndTime);
			doCalculate();
		}

		public float QueryResult(Hashtable parameterTable)
		{
			//项目	//组织代码//职位类型	//统计起始时间//统计结束时间//数据生成起始时间 //数据生成结束时间
			string unit = (string)parameterTable["ORG_UNIT"];
			// A missing key fails here or below: unboxing null into DateTime throws
			// NullReferenceException, and Int32.Parse throws for a null or non-numeric
			// In_Position_Type.
			string deployType = (string)parameterTable["In_Position_Type"];
			DateTime staticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime staticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime dataBuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];
	
			// Both DataBuildTime bounds are exclusive, and the parameters below are listed in the
			// order of the ? placeholders.
			string sql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";

            DataTable dt;
			DbUtils.RunSelectCommand(sql,				
                out dt,
					DbUtils.MakeVarCharInParam("u.code", unit, 80),				
					DbUtils.MakeInt32InParam("s.InPositionType", Int32.Parse(deployType)),				
					DbUtils.MakeGuidInParam("Target_ID", _targetID),				
					DbUtils.MakeDateTimeInParam("s.StaticStartTime",staticStartTime),				
					DbUtils.MakeDateTimeInParam("s.StaticEndTime", staticEndTime),				
					DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildStartTime),				
					DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildEndTime)
				);
			// Only the first row is read, with its Result parsed from text; no matching row gives
			// 0.
			if(dt.Rows.Count>0)
				return float.Parse(dt.Rows[0][0].ToString());
			return 0f;

		}
	}
}
