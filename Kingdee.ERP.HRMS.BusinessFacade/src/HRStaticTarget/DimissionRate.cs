/*
 * Recounts a statistic for one target over the previous calendar month and reads stored results
 * back per org unit. Calculate and HandCalculate both pass doHandCalculate to
 * RunInTransaction.Run. That method deletes earlier rows for the period and the Target's
 * data-build window, then calls doCalculate to run SP_HR_TS_StaticCount. QueryResult only reads
 * rows already stored in HR_TS_StaticData.
 */
using System;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Data;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    public class DimissionRate : ICalculator
    {
        private Guid _targetID;

        /// <summary>
        /// Used only for its data-build start and end times; the Guid constructor loads a new
        /// Target from the ID to fill it.
        /// </summary>
        private Target _tg;

        public DimissionRate(Target target)
        {
            this._targetID = target.Target_ID;
            _tg = target;
        }
        public DimissionRate(Guid targetID)
        {
            this._targetID = targetID;
            _tg = new Target(_targetID);
        }
        #region ICalculator 成员
        /// <summary>
        /// 计算入下个计算月1号执行的方法
        /// </summary>
        public void Calculate()
        {
            // Runs doHandCalculate, the same delegate HandCalculate uses, so a scheduled run also
            // deletes before recounting.
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate rtd = new RunInTransactionDelegate(doHandCalculate);
            rt.Run(rtd);
            rt.Dispose();
        }
        /// <summary>
        /// 按上个月的期间执行统计存储过程
        /// </summary>
        private void doCalculate()
        {
            DateTime staticStartDate;
            DateTime staticEndDate;
            DateTime tempDate;
            //calculate static Period
            tempDate = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
            // The first of the current month minus one day is the last day of last month, and
            // minus one month is that month's first day. Run on any day of March, the period is 1
            // February to the end of February; run in January, it is December of the prior year.
            staticEndDate = tempDate.AddDays(-1);
            staticStartDate = tempDate.AddMonths(-1);


            string spName;
            spName = "SP_HR_TS_StaticCount";
            // The procedure runs three times with the same dates and target, differing only in the
            // integer 0, 1 or 2. The Guid goes in as its 36-character string form.
            IDbDataParameter[] paraArray = new IDbDataParameter[4];
            paraArray[0] = DbUtils.MakeDateTimeInParam("", staticStartDate);
            paraArray[1] = DbUtils.MakeDateTimeInParam("", staticEndDate);
            paraArray[2] = DbUtils.MakeInt32InParam("", 0);
            paraArray[3] = DbUtils.MakeCharInParam("", _targetID.ToString(), 36);
            DbUtils.RunStoredProcedure(spName, paraArray);

            spName = "SP_HR_TS_StaticCount";
            paraArray = new IDbDataParameter[4];
            paraArray[0] = DbUtils.MakeDateTimeInParam("", staticStartDate);
            paraArray[1] = DbUtils.MakeDateTimeInParam("", staticEndDate);
            paraArray[2] = DbUtils.MakeInt32InParam("", 1);
            paraArray[3] = DbUtils.MakeCharInParam("", _targetID.ToString(), 36);
            DbUtils.RunStoredProcedure(spName, paraArray);

            spName = "SP_HR_TS_StaticCount";
            paraArray = new IDbDataParameter[4];
            paraArray[0] = DbUtils.MakeDateTimeInParam("", staticStartDate);
            paraArray[1] = DbUtils.MakeDateTimeInParam("", staticEndDate);
            paraArray[2] = DbUtils.MakeInt32InParam("", 2);
            paraArray[3] = DbUtils.MakeCharInParam("", _targetID.ToString(), 36);
            DbUtils.RunStoredProcedure(spName, paraArray);
        }
        /// <summary>
        /// 手工计算时执行的方法
        /// </summary>
        public void HandCalculate()
        {
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate rtd = new RunInTransactionDelegate(doHandCalculate);
            rt.Run(rtd);
            rt.Dispose();
        }

        private void doHandCalculate()
        {
            DateTime staticEndDate;
            DateTime staticStartDate;
            DateTime tempDate;
            tempDate = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
            staticEndDate = tempDate.AddDays(-1);
            staticStartDate = tempDate.AddMonths(-1);

            DateTime databuildStartTime;
            DateTime databuildEndTime;
            // The delete gets the same previous-month period that doCalculate uses plus the
            // Target's build window, and it runs before any procedure call.
            _tg.GetDataBuidStartAndEndTime(out databuildStartTime, out databuildEndTime);
            //先删除此期间统计指标的人员数据
            StaticDataDB.DeleteStaticDataByTarget(_targetID, staticStartDate, staticEndDate, databuildStartTime, databuildEndTime);
            doCalculate();
        }
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="parameterTable">需要的参数字典</param>
        public float QueryResult(Hashtable parameterTable)
        {
            // A missing date key unboxes null and throws. In_Position_Type must be a numeric
            // string, since it is later passed to int.Parse.
            string orgUnitCode = (string)parameterTable["ORG_UNIT"];
            
            string inpositionType = (string)parameterTable["In_Position_Type"];
            DateTime staticStartTime = (DateTime)parameterTable["STATIC_START_TIME"];
            DateTime staticEndTime = (DateTime)parameterTable["STATIC_END_TIME"];
            DateTime databuildStartTime = (DateTime)parameterTable["DATABUILD_START_TIME"];
            DateTime databuildEndTime = (DateTime)parameterTable["DATABUILD_END_TIME"];

            DataTable dt;
            //查询统计结果
            string queryCondition = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";

            // Parameters bind by position to the ? marks and must stay in this order;
            // DataBuildTime must lie strictly between the two build times, excluding both ends.
            DbUtils.RunSelectCommand(queryCondition, out dt
                    , DbUtils.MakeVarCharInParam("u.code", orgUnitCode, 80)
                    , DbUtils.MakeInt32InParam("s.InPositionType", int.Parse(inpositionType))
                    , DbUtils.MakeGuidInParam("Target_ID", _targetID)
                    , DbUtils.MakeDateTimeInParam("s.StaticStartTime", staticStartTime)
                    , DbUtils.MakeDateTimeInParam("s.StaticEndTime", staticEndTime)
                    , DbUtils.MakeDateTimeInParam("s.DataBuildTime", databuildStartTime)
                    , DbUtils.MakeDateTimeInParam("s.DataBuildTime", databuildEndTime)
                );
            // Only the first row's Result is used, parsed from its string form; no matching row
            // gives 0, which looks the same as a stored 0.
            if (dt.Rows.Count > 0)
            {
                return float.Parse(dt.Rows[0][0].ToString());
            }
            else
            {
                return 0;
            }

        }
        #endregion
    }
}
