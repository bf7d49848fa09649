/*
 * Builds and reads stored total-person statistics for one target. An instance is bound to a target
 * either by a Target object or by its id. Calculate and HandCalculate both hand doHandCalculate to
 * RunInTransaction.Run. That method first deletes the target's existing rows for today within the
 * target's data-build window, then calls the stored procedure SP_HR_TS_StaticCount three times,
 * with the integers 0, 1 and 2. QueryResult reads one stored Result back from
 * HR_TS_TotalPersonsStaticData, matched on unit code, position type, target, statistic period and
 * a data-build time range.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    
    public class CurrentTotalPersons : ICalculator
    {
        /// <summary>
        /// _targetID always equals the id of _tg: the Target constructor copies it from
        /// target.Target_ID, and the Guid constructor passes it to new Target.
        /// </summary>
        private Guid _targetID;
        private Target _tg;
        public CurrentTotalPersons(Target target)
        {
            _targetID = target.Target_ID;
            _tg = target;
        }
        public CurrentTotalPersons(Guid targetID)
        {
            _targetID = targetID;
            _tg = new Target(_targetID);
        }
        #region ICalculator 成员
        /// <summary>
        /// 计算结果并写入统计数据表
        /// </summary>
        public void Calculate()
        {
            // Hands doHandCalculate to RunInTransaction.Run, so Calculate does the same
            // delete-then-recompute work as HandCalculate.
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionDelegate currentHandle = new RunInTransactionDelegate(doHandCalculate);
            RunInTran.Run(currentHandle);
            RunInTran.Dispose();
        }

        private void doCalculate()
        {
            // st and et are both today's date at midnight, so every procedure call covers a
            // one-day period; a run at 15:30 gives st = et = that day at 00:00.
            DateTime st = new DateTime(DateTime.Today.Year,DateTime.Today.Month,DateTime.Today.Day);
            DateTime et = new DateTime(DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day);
      
            string strSQL = "SP_HR_TS_StaticCount";
            // Parameters are positional with empty names: start, end, an integer selector, and the
            // target id as a 36-character string (the default hyphenated Guid text is exactly 36
            // characters). The three calls differ only in the selector 0, 1, 2 and run in that
            // order.
            IDbDataParameter[] parms = new IDbDataParameter[]{
                DbUtils.MakeDateTimeInParam("",st),
                DbUtils.MakeDateTimeInParam("",et),
                DbUtils.MakeInt32InParam("",0),
                DbUtils.MakeCharInParam("",_targetID.ToString(),36)
            };
            DbUtils.RunStoredProcedure(strSQL, parms);
            strSQL = "SP_HR_TS_StaticCount";
            parms = new IDbDataParameter[]{
                DbUtils.MakeDateTimeInParam("",st),
                DbUtils.MakeDateTimeInParam("",et),
                DbUtils.MakeInt32InParam("",1),
                DbUtils.MakeCharInParam("",_targetID.ToString(),36)
            };
            DbUtils.RunStoredProcedure(strSQL, parms);
            strSQL = "SP_HR_TS_StaticCount";
            parms = new IDbDataParameter[]{
                DbUtils.MakeDateTimeInParam("",st),
                DbUtils.MakeDateTimeInParam("",et),
                DbUtils.MakeInt32InParam("",2),
                DbUtils.MakeCharInParam("",_targetID.ToString(),36)
            };
            DbUtils.RunStoredProcedure(strSQL, parms);
        }
        /// <summary>
        /// 手工计算当日的统计数据
        /// </summary>
        public void HandCalculate()
        {
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionDelegate currentHandle = new RunInTransactionDelegate(doHandCalculate);
            RunInTran.Run(currentHandle);
            RunInTran.Dispose();
        }
        private void doHandCalculate()
        {
            DateTime st = new DateTime(DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day);
            DateTime et = new DateTime(DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day);
            DateTime statisticStartTime, statisticEndTime;
            // The target supplies the data-build window; together with today's st and et it bounds
            // the rows the delete removes before doCalculate runs the procedure again.
            _tg.GetDataBuidStartAndEndTime(out statisticStartTime,out statisticEndTime);
            StaticDataForTotalPersonDB.DeleteStaticDataByTarget(_targetID, st, et, statisticStartTime,statisticEndTime);
            doCalculate();
        }
        /// <summary>
        /// 根据条件查询统计的结果
        /// </summary>
        /// <param name="parameterTable"></param>
        /// <returns></returns>
        public float QueryResult(Hashtable parameterTable)
        {
            // Every key must be present: unboxing a missing DateTime entry throws
            // NullReferenceException, and int.Parse throws on a null or non-numeric
            // In_Position_Type.
            string orgUnitCode = (string)parameterTable["ORG_UNIT"];
            string InPositionType = (string)parameterTable["In_Position_Type"];
            DateTime staticStartDate = (DateTime)parameterTable["STATIC_START_TIME"];
            DateTime staticEndDate = (DateTime)parameterTable["STATIC_END_TIME"];
            DateTime dataBuildStartDay = (DateTime)parameterTable["DATABUILD_START_TIME"];
            DateTime dataBuildEndDay = (DateTime)parameterTable["DATABUILD_END_TIME"];
            DataTable dt;
            // The ? placeholders are positional, so the parms array must keep the same order as
            // the conditions in this SQL.
            string strSQL = @"select Result from HR_TS_TotalPersonsStaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
            IDbDataParameter[] parms = new IDbDataParameter[]{
                DbUtils.MakeVarCharInParam("u.code",orgUnitCode,80),
                DbUtils.MakeInt32InParam("s.InPositionType",int.Parse(InPositionType)),
                DbUtils.MakeGuidInParam("Target_ID",_targetID),
                DbUtils.MakeDateTimeInParam("s.StaticStartTime",staticStartDate),
                DbUtils.MakeDateTimeInParam("s.StaticEndTime",staticEndDate),
                DbUtils.MakeDateTimeInParam("s.DataBuildTime",dataBuildStartDay),
                DbUtils.MakeDateTimeInParam("s.DataBuildTime",dataBuildEndDay)
            }; 
            // DataBuildTime must lie strictly between the two build bounds. With no matching row
            // the result is 0; otherwise only the first row's Result is parsed and any further
            // matches are ignored.
            DbUtils.RunSelectCommand(strSQL,out dt, parms);
            if (dt.Rows.Count <= 0)
                return 0;
            return float.Parse(dt.Rows[0][0].ToString());
        }
        #endregion

    }
}
