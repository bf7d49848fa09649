/*
 * Runs a periodic background job through one shared instance: Instance returns it, StartTask arms
 * a thread-pool timer, and each tick raises PreJob, runs Job.EnumExcuteJob with the configured
 * default language, then raises PostJob. The timer is paused while a run is in progress and
 * re-armed with a full interval once it ends. StopTask or Dispose release the timer. Exceptions
 * from the handlers or the job are logged, so they never escape the timer thread.
 */
using System;
using System.Threading;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 后台定时执行任务类
    /// </summary>
    public class BackgroundJob : IDisposable
    {
        /// <summary>
        /// 构造
        /// </summary>
        private BackgroundJob() { 
            //设置时间间隔（分钟）
            this.interval = Convert.ToInt64(AppConfiguration.GetAppSettingValue("JobInterval")) * 60 * 1000;

            //设置默认语言
            this.defaultLanguage = AppConfiguration.GetAppSettingValue("JobDefaultLanguage");
        }


        #region 时间间隔设置

        /// <summary>
        /// 定时器
        /// </summary>
        private System.Threading.Timer timer;

        /// <summary>
        /// 是否已经释放资源
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 时间间隔
        /// </summary>
        private long interval = 0;

        /// <summary>
        /// 默认语言
        /// </summary>
        private string defaultLanguage;

        #endregion

        #region 单件相关设置

        /// <summary>
        /// Created during type initialization, so the configuration is read on first use of the
        /// type, and a failure in the constructor surfaces as a TypeInitializationException.
        /// </summary>
        private static readonly BackgroundJob backJob = new BackgroundJob();

        #endregion

        #region 事件定义

        /// <summary>
        /// 执行前预处理事件
        /// </summary>
        public event EventHandler PreJob;

        /// <summary>
        /// 执行后预处理事件
        /// </summary>
        public event EventHandler PostJob;
        #endregion

        #region 启动关闭定时任务

        #region 实例方法
        public static BackgroundJob Instance()
        {
            return backJob;
        }
        #endregion

        /// <summary>
        /// 开始任务
        /// </summary>
        public void StartTask()
        {
            // A zero or negative interval leaves the timer unset, so no job ever runs; otherwise
            // the first tick comes after 60000 ms (one minute) and later ticks come every
            // interval.
            if (this.interval > 0)
            {
                this.timer = new System.Threading.Timer(
                    new TimerCallback(this.Timer_Callback), null, 60000, this.interval);
            }
        }

        /// <summary>
        /// 终止任务
        /// </summary>
        public void StopTask()
        {
            if (this.timer != null)
            {
                // Disposing stops further callbacks, and clearing the field lets a callback
                // already running see null or get ObjectDisposedException.
                this.timer.Dispose();
                this.timer = null;
            }
        }

        /// <summary>
        /// 定时器事件
        /// </summary>
        /// <param name="state"></param>
        private void Timer_Callback(object state)
        {
            // Copied to a local so a concurrent StopTask that nulls the field cannot cause a null
            // reference partway through.
            System.Threading.Timer currentTimer = this.timer;
            if (currentTimer == null)
            {
                return;
            }

            try
            {
                // Passing -1 for both arguments (Timeout.Infinite) suspends the timer so the next
                // period is measured from the end of this run.
                currentTimer.Change(-1, -1);

                //执行所有的任务
                this.ExcuteJob();

                //继续下一个计时
                currentTimer.Change(this.interval, this.interval);
            }
            catch (ObjectDisposedException)
            {
                //定时器已停止
            }
        }
        #endregion

        /// <summary>
        /// 执行任务
        /// </summary>
        private void ExcuteJob()
        {
            // Catches every exception so the callback always reaches the re-arm call; an exception
            // in a PreJob handler skips both the job and PostJob for that tick.
            try
            {
                //触发执行前预处理事件
                this.OnPreJob();

                //执行所有的任务
                Job.EnumExcuteJob(this.defaultLanguage);

                //触发执行后预处理事件
                this.OnPostJob();
            }
            catch (Exception ex)
            {
                //记录日志
                LogProxy.Write("BackgroundJob.ExcuteJob", ex);
            }
        }

        #region 事件触发方法

        /// <summary>
        /// 执行前预处理事件
        /// </summary>
        private void OnPreJob()
        {
            if (this.PreJob != null)
            {
                // Handlers run synchronously on the timer's thread-pool thread, before the job
                // starts.
                this.PreJob(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 执行后预处理事件
        /// </summary>
        private void OnPostJob()
        {
            if (this.PostJob != null)
            {
                this.PostJob(this, EventArgs.Empty);
            }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The disposed flag makes repeat calls no-ops; after StopTask the timer is already
            // null, so this does nothing.
            if (this.timer != null && !this.disposed)
            {
                lock (this)
                {
                    this.timer.Dispose();
                    this.timer = null;
                    this.disposed = true;
                }
            }
        }

        #endregion
    }
}
