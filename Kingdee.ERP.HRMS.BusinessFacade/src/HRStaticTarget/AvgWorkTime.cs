/*
 * Computes and reads the stored result of one statistical target in HR_TS_StaticData. Calculate
 * and HandCalculate each run the same routine inside a RunInTransaction transaction. The routine
 * first deletes the target's stored rows for last month within the target's data-build window. It
 * then calls the SP_HR_TS_StaticAvg stored procedure for the first to the last day of last month.
 * QueryResult later reads one stored result for an org unit and period; both constructors leave
 * _targetID and _tg describing the same target.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    /// <summary>
    /// AvgWorkTime 的摘要说明。
    /// </summary>
    public class AvgWorkTime : ICalculator
    {
        /// <summary>
        /// Holds the same value as _tg.Target_ID, so SQL parameters can use it directly.
        /// </summary>
        private Guid _targetID;
        private Target _tg;
        public AvgWorkTime(Target target)
        {
            _targetID = target.Target_ID;
            _tg=target;
        }
        /// <summary>
        /// Builds the Target from the id, because doHandCalculate asks it for the data-build
        /// window.
        /// </summary>
        public AvgWorkTime(Guid targetID)
        {
            _targetID = targetID;
            _tg = new Target(_targetID);
        }
        #region ICalculator 成员

        /// <summary>
        /// 执行计算
        /// </summary>
        public void Calculate()
        {
            // Runs doHandCalculate, the same delete-then-calculate routine HandCalculate uses, not
            // doCalculate on its own.
            Common.RunInTransaction RTR = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate rtd = new Common.RunInTransactionDelegate(doHandCalculate);
            RTR.Run(rtd);
            RTR.Dispose();
        }
        private void doCalculate()
        {
            DateTime starttime;
            DateTime endtime;
            DateTime today = System.DateTime.Today;
            // Example: a run on any day of a month whose previous month has 30 days gives
            // firstdayofthismon = day 1 of the current month, endtime = day 30 of the previous
            // month and starttime = day 1 of the previous month.
            DateTime firstdayofthismon = new DateTime(today.Year, System.DateTime.Today.Month, 1);
            endtime = firstdayofthismon.AddDays(-1);//上个月最后一天
            starttime = firstdayofthismon.AddMonths(-1);//上个月第一天
            string Proc = "SP_HR_TS_StaticAvg";
            // The parameters have empty names and are bound by position, so their order must match
            // the procedure: start, end, then the target id as its 36-character Guid string.
            IDbDataParameter[] ps = { DbUtils.MakeDateTimeInParam("", starttime),
                                      DbUtils.MakeDateTimeInParam("", endtime),
                                      DbUtils.MakeCharInParam("",_targetID.ToString(),36)};
            DbUtils.RunStoredProcedure(Proc, ps);
        }
        /// <summary>
        /// 执行重新计算
        /// </summary>
        public void HandCalculate()
        {
            Common.RunInTransaction RTR = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate rtd = new Common.RunInTransactionDelegate(doHandCalculate);
            RTR.Run(rtd);
            RTR.Dispose();
        }
        private void doHandCalculate()
        {
            //为了避免再次计算产生重复数据，因此，需要删除再插入，删除之前的一段时间，本为是上个月第一天开始删除
            DateTime starttime;
            DateTime endtime;
            DateTime DataBuildStart;
            DateTime DataBuildEnd;
            DateTime firstdayofthismon = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
            endtime = firstdayofthismon.AddDays(-1);//上个月最后一天
            starttime = firstdayofthismon.AddMonths(-1);//上个月第一天
            // Fills the data-build window from the target; together with the statistic period, it
            // limits which stored rows are removed.
            _tg.GetDataBuidStartAndEndTime(out DataBuildStart, out DataBuildEnd);
            // The delete has to run before doCalculate, inside the same transaction, so the rows
            // the procedure writes are the only ones left for this period.
            StaticDataDB.DeleteStaticDataByTarget(_targetID, starttime, endtime, DataBuildStart, DataBuildEnd);
            this.doCalculate();

        }
        /// <summary>
        /// 根据所查询的条件去作查询
        /// </summary>
        /// <param name="parameterTable">条件表</param>
        /// <returns>查询结果</returns>
        public float QueryResult(Hashtable parameterTable)
        {
            // All five keys have to be present: a missing date key unboxes null into DateTime and
            // throws.
            string orgUnit = (string)parameterTable["ORG_UNIT"];
            DateTime staticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
            DateTime staticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
            DateTime dateBuildStart = (DateTime)parameterTable["DATABUILD_START_TIME"];
            DateTime dateBuildEnd = (DateTime)parameterTable["DATABUILD_END_TIME"];

            DataTable dt;
            // The DataBuildTime bounds are exclusive (> and <), so a row built exactly at either
            // bound is not returned.
            string szPstSql = "select Result from HR_TS_StaticData s\r\n" +

                "					inner join org_unit u on s.unit_id = u.id \r\n" +

                "					where u.code = ? and s.Target_ID = ? and StaticStartTime = ?\r\n" +

                "					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
            // The ? markers are bound by position, so this array has to follow the order of the
            // SQL text.
            IDbDataParameter[] ps = { DbUtils.MakeVarCharInParam("u.code", orgUnit, 80),
                                    DbUtils.MakeGuidInParam("Target_ID", _targetID),
                                    DbUtils.MakeDateTimeInParam("s.StaticStartTime", staticStartTime),
                                    DbUtils.MakeDateTimeInParam("s.StaticEndTime", staticEndTime),
                                    DbUtils.MakeDateTimeInParam("s.DataBuildTime", dateBuildStart),
                                    DbUtils.MakeDateTimeInParam("s.DataBuildTime", dateBuildEnd)};
            DbUtils.RunSelectCommand(szPstSql, out dt, ps);
            if (dt.Rows.Count > 0)
            {
                // When several rows match, only the first row's Result is used; its text form is
                // parsed into a float.
                return (float.Parse(dt.Rows[0][0].ToString()));
            }
            else
            {
                // When nothing is stored, 0 is returned, which looks the same as a computed zero.
                return 0;
            }
        }

        #endregion
    }
}
