/*
 * Computes and reads monthly staff-count statistics for one statistic target, covering the
 * calendar month before today. Calculate and HandCalculate both run doHandCalculate through
 * RunInTransaction. doHandCalculate clears the target's stored results for last month inside its
 * data-build window, then doCalculate calls the SP_HR_TS_StaticCount procedure three times, once
 * for each staff category code 0, 1 and 2. QueryResult later reads one stored result back from
 * HR_TS_StaticData, filtered by org unit code, category, statistic period and build-time window.
 * Both constructors leave _targetID and _tg describing the same target.
 */
using System;
using System.Data;
using System.Collections;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Summary description for InnerRedploy.
	/// </summary>
	public class InnerRedploy:ICalculator	
	{
		/// <summary>
		/// Id of the target that every computation and query is scoped to; it goes to the procedure
		/// as a 36-character string and to QueryResult's filter as a Guid.
		/// </summary>
		private System.Guid _targetID;
		/// <summary>
		/// Target object used only to supply the data-build time window when old results are
		/// deleted.
		/// </summary>
		private Target _tg;
		/// <summary>
		/// Reuses the caller's Target object as it is.
		/// </summary>
		public InnerRedploy(Target target)
		{
			_targetID=target.Target_ID;
			_tg=target;
		}
		/// <summary>
		/// Builds the Target from its id, so this constructor relies on the Target constructor to
		/// load it.
		/// </summary>
		public InnerRedploy(System.Guid targetID)
		{
			_targetID=targetID;
			_tg=new Target(_targetID);
		}
        #region----自动-----
        //调度服务调用的计算方法
        public void Calculate()
        {
            //计算最近一个月的统计数据，并插入数据库，供以后查询
            RunInTransaction run = new RunInTransaction();
            // The delegate points at doHandCalculate, not doCalculate, so scheduled runs also
            // delete last month's results before recomputing them.
            RunInTransactionDelegate rd = new RunInTransactionDelegate(this.doHandCalculate);
            run.Run(rd);
            run.Dispose();
        }

        /// <summary>
        /// Expects last month's rows to be gone already; doHandCalculate is the caller here and
        /// deletes them first.
        /// </summary>
        private void doCalculate()
        {
            //调用一个存储过程，进行计算，并生成数据
            System.DateTime tEndTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);//当月开始时间
            // For any day in month M, tEndTime is the first of M, tStartTime is the last day of
            // M-1 and sbTime is the first of M-1, so the statistic period is all of the previous
            // month.
            System.DateTime tStartTime = tEndTime.AddDays(-1);//上月结束时间
            System.DateTime sbTime = tEndTime.AddMonths(-1);//上月

            //在职人员
            string sp = "SP_HR_TS_StaticCount";
            // Parameters have empty names and are passed in order (period start, period end,
            // category, target id), which must match the procedure's signature; the three calls
            // differ only in the category integer.
            DbUtils.RunStoredProcedure(sp, new IDbDataParameter[]{
			DbUtils.MakeDateTimeInParam("",sbTime),
			DbUtils.MakeDateTimeInParam("",tStartTime),
            DbUtils.MakeInt32InParam("",0),
                                                                 DbUtils.MakeCharInParam("",this._targetID.ToString(),36)});

            //试用人员
            string sp1 = "SP_HR_TS_StaticCount";
            DbUtils.RunStoredProcedure(sp1, new IDbDataParameter[]{
			DbUtils.MakeDateTimeInParam("",sbTime),
			DbUtils.MakeDateTimeInParam("",tStartTime),
																 DbUtils.MakeInt32InParam("",1),
																 DbUtils.MakeCharInParam("",this._targetID.ToString(),36)});

            //返聘人员
            string sp2 = "SP_HR_TS_StaticCount";
            DbUtils.RunStoredProcedure(sp2, new IDbDataParameter[]{
			DbUtils.MakeDateTimeInParam("",sbTime),
			DbUtils.MakeDateTimeInParam("",tStartTime),
																 DbUtils.MakeInt32InParam("",2),
																 DbUtils.MakeCharInParam("",this._targetID.ToString(),36)});
        }
        #endregion


        #region----手工--------
        //手工计算的统计数据
        public void HandCalculate()
		{
			RunInTransaction run=new RunInTransaction();
			RunInTransactionDelegate rd=new RunInTransactionDelegate(this.doHandCalculate);
			run.Run(rd);
			run.Dispose();
		}
		
		/// <summary>
		/// Uses the same period arithmetic as doCalculate, so the rows it deletes are the ones
		/// doCalculate is about to regenerate.
		/// </summary>
		private void doHandCalculate()
		{
			//先删除上个月的数据，再重新计算
            System.DateTime tEndTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);//当月开始时间
            System.DateTime tStartTime = tEndTime.AddDays(-1);//上月结束时间
			System.DateTime sbTime=tEndTime.AddMonths(-1);//上月
			System.DateTime dbs,dbe;
			// The target returns its data-build window through out parameters, and only rows
			// inside both that window and last month's period are deleted.
			_tg.GetDataBuidStartAndEndTime(out dbs,out dbe);
			StaticDataDB.DeleteStaticDataByTarget(_targetID,sbTime,tStartTime,dbs,dbe);
			//调用计算方法计算
			doCalculate();
		}
		#endregion
		/// <summary>
		/// Every key listed below must be present: the four DateTime entries are unboxed and throw
		/// on a missing key, and In_Position_Type must be a numeric string for int.Parse.
		/// </summary>
		public float QueryResult(System.Collections.Hashtable parameterTable)
		{
			//返回("STATIC_START_TIME",统计期间开始时间),(STATIC_END_TIME,统计期间结束时间),
			//	("DATABUILD_START_TIME",统计数据产生期间开始时间),("DATABUILD_END_TIME",统计数据产生期间结束时间),
			//	("ORG_UNIT",统计对象id0)("In_Position_Type",类型)
			string orgUnit=(string)parameterTable["ORG_UNIT"];
			string inPositionType=(string)parameterTable["In_Position_Type"];
			DateTime staticStartTime=(DateTime)parameterTable["STATIC_START_TIME"];
			DateTime staticEndTime=(DateTime)parameterTable["STATIC_END_TIME"];
			DateTime dbStartTime=(DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime dbEndTime=(DateTime)parameterTable["DATABUILD_END_TIME"];

			DataTable tbl;
			string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
			// The SQL uses positional '?' markers, so this parameter list must follow the order of
			// the conditions. Both DataBuildTime bounds are exclusive.
			DbUtils.RunSelectCommand(strSql,out tbl, new IDbDataParameter[]{
													DbUtils.MakeVarCharInParam("u.code",orgUnit,80),
													 DbUtils.MakeInt32InParam("s.InPositionType",int.Parse(inPositionType)),
													 DbUtils.MakeGuidInParam("Target_ID",this._targetID),
													 DbUtils.MakeDateTimeInParam("s.StaticStartTime",staticStartTime),
													 DbUtils.MakeDateTimeInParam("s.StaticEndTime",staticEndTime),
													 DbUtils.MakeDateTimeInParam("s.DataBuildTime",dbStartTime),
													 DbUtils.MakeDateTimeInParam("s.DataBuildTime",dbEndTime)
													 });
			// No matching row gives 0 rather than an error; when several rows match, only the
			// first one returned is read.
			if(tbl.Rows.Count<=0)
			{
				return 0f;
			}
			else
			{
				return float.Parse(tbl.Rows[0][0].ToString());
			}
		}
	}
}
