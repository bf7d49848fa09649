/*
 * Manages scheduled tasks through ScheduleDB: adding and updating a schedule together with its
 * parameters, deleting, reading, and running one on demand. RunSchdule loads the schedule, picks a
 * service for its type from ScheduleServiceFactory, runs it, and then moves the stored execution
 * time forward by the schedule's period. One schedule type is also guarded by the FormulaCalc
 * business lock, which is held during the run.
 */
using System;
using System.Transactions;
using System.Data;
using System.Collections;

using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common;
using Kingdee.K3.PUBLIC;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 任务调度器设置业务层
    /// </summary>
    public class ScheduleSetting : MarshalByRefObject, IScheduleSetting
    {
        #region ISchduleSetting 成员

        /// <summary>
        /// 添加任务计划
        /// </summary>
        /// <param name="schedule">计划对象</param>
        /// <param name="parameter">Hashtable格式的参数集合，key为ScheduleParameter对应的属性名，value为具体值</param>
        public int Add(Schedule schedule, Hashtable parameter)
        {
            ScheduleDB db = new ScheduleDB();
            int ret = 0;
            using (TransactionScope ts = new TransactionScope())
            {
                // The new schedule's ID returned here keys its parameter rows, so the two inserts
                // must run in this order inside one transaction.
                ret = db.Add(schedule);
                db.AddScheduleParameter(ret, schedule.BusinessID, parameter);
                // Without Complete the scope rolls back on dispose, so a failure in either insert
                // leaves neither row behind.
                ts.Complete();
            }
            return ret;
        }

        /// <summary>
        /// 更新任务计划
        /// </summary>
        /// <param name="schedule">计划对象</param>
        /// <param name="parameter">Hashtable格式的参数集合，key为ScheduleParameter对应的属性名，value为具体值</param>
        public void Update(Schedule schedule, Hashtable parameter)
        {
            ScheduleDB db = new ScheduleDB();
            using (TransactionScope ts = new TransactionScope())
            {
                db.Update(schedule);
                // Parameters are written with the same call used on insert, inside the same
                // transaction as the schedule update.
                db.AddScheduleParameter(schedule.ScheduleID, schedule.BusinessID, parameter);
                ts.Complete();
            }
        }

        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="id">计划唯一编码</param>
        public void Delete(int[] id)
        {
            ScheduleDB db = new ScheduleDB();
            
            // Each delete runs on its own with no transaction, so an exception partway leaves the
            // earlier IDs deleted.
            for (int i = 0; i < id.Length; i++)
            {
                db.Delete(id[i]);
            }
        }

        /// <summary>
        /// 根据计划类型取得公式计划
        /// </summary>
        /// <param name="scheduleType">计划类型</param>
        /// <returns>公式计划数据</returns>
        public DataTable GetFormulaSchedule(Guid scheduleType)
        {
            ScheduleDB db = new ScheduleDB();
            return db.GetFormulaSchedule(scheduleType);
        }

        /// <summary>
        /// 取得计划对象
        /// </summary>
        /// <param name="scheduleID"></param>
        /// <returns></returns>
        public Schedule GetSchedule(int scheduleID)
        {
            ScheduleDB db = new ScheduleDB();
            return db.GetSchedule(scheduleID);
        }

        /// <summary>
        /// 调度器执行计划
        /// </summary>
        /// <param name="scheduleID">计划对象</param>
        public void RunSchdule(int scheduleID)
        {
            Schedule schedule = new Schedule();
            schedule = GetSchedule(scheduleID);

            // Resolved before the try block, so a failure here skips the unlock in the catch.
            IScheduleService scheduleService = ScheduleServiceFactory.GetScheduleService(schedule.Type);
            try
            {
                //这里公式计算需单独判断
                Guid Type = new Guid("8AE62FD1-C779-4802-B0B9-36884C4D1DB7");
                if (schedule.Type == Type)
                {
                    // If the lock is not available, the run is skipped silently and the execution
                    // time is not advanced.
                    if (FormulaCalcManager.CanExecute("FormulaCalc"))
                    {
                        FormulaCalcManager.LockBusiness("FormulaCalc");                                          
                        scheduleService.Run(schedule);
                        FormulaCalcManager.UnlockBusiness("FormulaCalc");
                        UpdateSchedule(schedule);
                    }
                }
                else
                {
                    scheduleService.Run(schedule);
                    UpdateSchedule(schedule);
                }
            }
            catch (Exception ex)
            {
                //异常处理
                FormulaCalcManager.UnlockBusiness("FormulaCalc");
                // The unlock above runs for any schedule type before the exception is rethrown.
                throw ex;
            }
        }

        //将该段逻辑拼接在此处，为自动计算公式功能调用。
        private bool UpdateSchedule(Schedule schedule)
        {
            bool updated = false;
            ScheduleDB scDB = new ScheduleDB();
            DateTime executeTime = schedule.ExecuteTime;
            // ExecuteType 1, 2 and 3 advance the time by one day, seven days and one calendar
            // month; any other value writes the current time back unchanged.
            switch (schedule.ExecuteType)
            {
                //每日，下次执行时间加一天
                case 1:
                    executeTime = schedule.ExecuteTime.AddDays(1);
                    break;
                //每周，下次执行时间加7天
                case 2:
                    executeTime = schedule.ExecuteTime.AddDays(7);
                    break;
                //每月，下次执行时间加一个月
                case 3:
                    // AddMonths keeps the day where it can and clamps otherwise, so a run on day
                    // 31 moves to the last day of a shorter next month.
                    executeTime = schedule.ExecuteTime.AddMonths(1);
                    break;
            }
            scDB.UpdateExecuteTime(schedule.ScheduleID, executeTime);
            updated = true;
            // Always true once UpdateExecuteTime returns.
            return updated;
        }
        /// <summary>
        /// 取得Job列表，为新建Schedule服务
        /// </summary>
        /// <returns></returns>
        public DataTable GetJobList()
        {
            ScheduleDB db = new ScheduleDB();
            return db.GetJobList();
        }
        #endregion
    }
}
