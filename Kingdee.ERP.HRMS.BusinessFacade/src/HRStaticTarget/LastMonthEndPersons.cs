/*
 * Computes and queries a statistics target that counts persons over the previous calendar month. A
 * run opens a transaction and clears the target's stored figures for that month and its build
 * window. It then calls one stored procedure three times with the same dates and target, passing
 * the flags 0, 1 and 2. QueryResult reads one stored figure back for a given organization unit,
 * position type and set of time windows.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    using System;
    using System.Collections;
    using System.Data;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

    public class LastMonthEndPersons : ICalculator
    {
        private Guid _targetID;
        private Target _tg;

        public LastMonthEndPersons(Target target)
        {
            this._targetID = target.Target_ID;
            this._tg = target;
        }

        /// <summary>
        /// Loads the target itself, which doHandCalculate needs to read its data-build window.
        /// </summary>
        public LastMonthEndPersons(Guid targetID)
        {
            this._targetID = targetID;
            this._tg = new Target(this._targetID);
        }

        public void Calculate()
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(this.doHandCalculate);
            transaction.Run(method);
            transaction.Dispose();
        }

        private void doCalculate()
        {
            DateTime startTime, endTime, now;
            now = DateTime.Today;
            // Worked example: in any month M, curMonthStart is day 1 of M, endTime is the last day
            // of M-1 and startTime is day 1 of M-1. In January, AddMonths(-1) moves back to
            // December of the prior year.
            DateTime curMonthStart = new DateTime(now.Year, DateTime.Today.Month, 1);
            endTime = curMonthStart.AddDays(-1);
            startTime = curMonthStart.AddMonths(-1);
            // The target ID is sent as a 36-character string, which is the length of a Guid in its
            // default hyphenated format.
            DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", new IDbDataParameter[] { 
                DbUtils.MakeDateTimeInParam("", startTime), DbUtils.MakeDateTimeInParam("", endTime), DbUtils.MakeInt32InParam("", 0),
                DbUtils.MakeCharInParam("", this._targetID.ToString(), 0x24) });

            DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", new IDbDataParameter[] { 
                DbUtils.MakeDateTimeInParam("", startTime), DbUtils.MakeDateTimeInParam("", endTime), DbUtils.MakeInt32InParam("", 1),
                DbUtils.MakeCharInParam("", this._targetID.ToString(), 0x24) });

            DbUtils.RunStoredProcedure("SP_HR_TS_StaticCount", new IDbDataParameter[] { 
                DbUtils.MakeDateTimeInParam("", startTime), DbUtils.MakeDateTimeInParam("", endTime), DbUtils.MakeInt32InParam("", 2),
                DbUtils.MakeCharInParam("", this._targetID.ToString(), 0x24) });
        }

        public void HandCalculate()
        {
            // RunInTransaction wraps the delete and all three procedure calls, so they run as one
            // unit.
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(this.doHandCalculate);
            transaction.Run(method);
            transaction.Dispose();
        }

        private void doHandCalculate()
        {
            DateTime startTime, endTime, now;
            now = DateTime.Today;
            DateTime curMonthStart = new DateTime(now.Year, DateTime.Today.Month, 1);
            endTime = curMonthStart.AddDays(-1);
            startTime = curMonthStart.AddMonths(-1);
            //创建时间段
            DateTime beginTime, overTime;
            // The target supplies the build window, which is used together with the month range to
            // select the rows to delete.
            this._tg.GetDataBuidStartAndEndTime(out beginTime, out overTime);

            //删除
            StaticDataDB.DeleteStaticDataByTarget(this._targetID, startTime, endTime, beginTime, overTime);
            // The recount runs only after the delete, using the same month range.
            this.doCalculate();
        }

        public float QueryResult(Hashtable parameterTable)
        {
            // Missing keys fail here: casting null to DateTime throws, and int.Parse throws on a
            // null or non-numeric In_Position_Type.
            string orgCode = (string)parameterTable["ORG_UNIT"];
            string inPositionType = (string)parameterTable["In_Position_Type"];
            DateTime statirStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
            DateTime statirEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
            DateTime dataBuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
            DateTime dataBuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];
            DataTable dt;
            string sql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
            // The ? placeholders are positional, so these parameters must stay in the same order
            // as the SQL. Both DataBuildTime bounds are exclusive.
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeVarCharInParam("u.code", orgCode, 80),
                DbUtils.MakeInt32InParam("s.InPositionType", int.Parse(inPositionType)),
                DbUtils.MakeGuidInParam("Target_ID", this._targetID),
                DbUtils.MakeDateTimeInParam("s.StaticStartTime", statirStartTime),
                DbUtils.MakeDateTimeInParam("s.StaticEndTime", statirEndTime),
                DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildStartTime),
                DbUtils.MakeDateTimeInParam("s.DataBuildTime", dataBuildEndTime));
            // No matching row gives 0; if several rows match, only the first row's Result is used.
            if (dt.Rows.Count <= 0)
            {
                return 0f;
            }
            return float.Parse(dt.Rows[0][0].ToString());
        }
    }
}
