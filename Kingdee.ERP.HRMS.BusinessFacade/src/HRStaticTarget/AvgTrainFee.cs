/*
 * Computes the per-department average training cost indicator for the previous calendar month.
 * Calculate and HandCalculate both run doHandCalculate through RunInTransaction. That method first
 * deletes this target's stored results for last month and for the target's data-build window, then
 * calls doCalculate, which runs the SP_HR_TS_StaticAvg stored procedure for the same month.
 * QueryResult reads one stored result back for a unit, period and build window.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRTarget;
using Kingdee.ERP.HRMS.DataAccess.HRTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget {
    public class AvgTrainFee:ICalculator {
        /// <summary>
        /// The target's id is kept apart from _tg because the stored procedure and the queries need
        /// only the Guid.
        /// </summary>
        Guid _targetID;
        Target _tg;

        public AvgTrainFee(Target target) {
            _targetID = target.Target_ID;
            _tg = target;
        }

        /// <summary>
        /// Loads the Target from its id, which GetDataBuidStartAndEndTime needs during
        /// recalculation.
        /// </summary>
        public AvgTrainFee(Guid targetID) {
            _targetID = targetID;
            _tg = new Target(_targetID);
        }

        #region ICalculator Members

        /// <summary>
        /// 计算所在用人部门人均培训成本
        /// <remarks>
        /// 每月计算上个月的数据
        /// </remarks>
        /// </summary>
        public void Calculate() {
            RunInTransaction RIT = new RunInTransaction();
            RunInTransactionDelegate RITD = new RunInTransactionDelegate(this.doHandCalculate);

            // The delegate runs doHandCalculate, so a scheduled run also deletes old results
            // before recalculating.
            RIT.Run(RITD);
            RIT.Dispose();
        }
        private void doCalculate() {
            DateTime startTime, endTime,now;
            // Month window: now is the first day of the current month, endTime is the day before
            // it and startTime is one month earlier. So whatever the current day, the range runs
            // from the first to the last day of the previous month.
            now = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            //上月末
            endTime = now.AddDays(-1d);
            startTime = now.AddMonths(-1);
            string storedProcedure = "SP_HR_TS_StaticAvg";
            IDbDataParameter[] prams = new IDbDataParameter[3];
            prams[0] = DbUtils.MakeDateTimeInParam("", startTime);
            prams[1] = DbUtils.MakeDateTimeInParam("", endTime);
            // The target id is sent as a 36-character string, the length of a hyphenated Guid.
            prams[2] = DbUtils.MakeCharInParam("", _targetID.ToString(), 36);
            DbUtils.RunStoredProcedure(storedProcedure, prams);

        }
        #endregion

        /// <summary>
        /// 手动计算所在用人部门人均培训成本
        /// <remarks>
        /// 每月计算上个月的数据
        /// </remarks>
        /// </summary>
        public void HandCalculate() {
            RunInTransaction RIT = new RunInTransaction();
            RunInTransactionDelegate RITD = new RunInTransactionDelegate(this.doHandCalculate);
            RIT.Run(RITD);
            RIT.Dispose();
        }
        private void doHandCalculate() {
            DateTime startTime, endTime,now,startTimeForDel,endTimeForDel;
            now = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            //上月末
            endTime = now.AddDays(-1d);
            startTime = now.AddMonths(-1);

            _tg.GetDataBuidStartAndEndTime(out startTimeForDel, out endTimeForDel);
            // Old rows for both windows are removed first, so the stored procedure does not add a
            // second result for a period already computed.
            StaticDataDB.DeleteStaticDataByTarget(_targetID, startTime, endTime, startTimeForDel, endTimeForDel);
            doCalculate();
        }

        public float QueryResult(System.Collections.Hashtable parameterTable) {
            string emp = (string)parameterTable["ORG_UNIT"];
            DateTime staticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
            DateTime staticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
            DateTime dataBuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
            DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];
            System.Data.DataTable dt;
            // The ? placeholders are positional, so the parameter array must follow their order:
            // unit code, target, period start, period end, build-time lower bound, build-time
            // upper bound. Both build-time bounds are exclusive.
            string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
            IDbDataParameter[] prams = new IDbDataParameter[6];
            prams[0] = DbUtils.MakeVarCharInParam("u.code", emp,80);
            prams[1] = DbUtils.MakeGuidInParam("Target_ID", _targetID);
            prams[2] = DbUtils.MakeDateTimeInParam("s.StaticStartTime", staticStartTime);
            prams[3] = DbUtils.MakeDateTimeInParam("s.StaticEndTime", staticEndTime);
            prams[4] = DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildStartTime);
            prams[5] = DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildEndTime);
            DbUtils.RunSelectCommand(strSql, out dt, prams);
            // Returns 0 when no stored result exists; otherwise only the first row's Result is
            // parsed, via its string form.
            if (dt.Rows.Count <= 0)
                return 0.0f;
            return float.Parse(dt.Rows[0][0].ToString());
        }
    }
}
