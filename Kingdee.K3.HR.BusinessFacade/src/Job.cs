/*
 * Runs every scheduled HR job once for each account set returned by BaseSetting, and logs progress
 * through LogProxy. For each account set, the connection string is turned into a UserIdentity and
 * stored in CallContext under "userinfo" while that set's jobs run, then freed. Failures are
 * caught at two levels. A failing task is logged and the next task runs. A failure while listing
 * tasks is logged and the next account set runs. Connection strings are logged only after
 * HidePassword removes their password entries.
 */
using System;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;
using System.Runtime.Remoting.Messaging;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 后台定时任务
    /// </summary>
    internal static class Job
    {
        /// <summary>
        /// 枚举并执行任务
        /// </summary>
        /// <param name="defaultLanguage">默认语言</param>
        public static void EnumExcuteJob(string defaultLanguage)
        {
            BaseSetting baseSetting = new BaseSetting();
            DataSet ds = baseSetting.GetHRSerciveAcctList(defaultLanguage);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                //账套连接串
                string connectString = dr["FConnectString"].ToString();
                //去除连接串的Provider
                connectString = connectString.Replace("Provider=SQLOLEDB.1;", "");

                //创建用户标识
                UserIdentity userinfo = new UserIdentity(Guid.Empty, connectString, defaultLanguage);

                //设置当前线程数据
                CallContext.SetData("userinfo", userinfo);
                // The outer finally frees the "userinfo" slot even if the logging in the catch
                // throws, so one account set's identity is never left in the call context after
                // its pass of the loop.
                try
                {
                    try
                    {
                        //打印日志
                        LogProxy.Write(string.Format(ResManager.LoadKDString("   账套开始执行{0}","005036014875",ResourceProxy.Language,SubSystemType.HR), HidePassword(connectString)));

                        //遍历所有任务进行执行
                        ExcuteTasks();
                    }
                    catch (Exception ex)
                    {
                        //打印日志
                        LogProxy.Write(string.Format(ResManager.LoadKDString("   账套执行出错{0}","005036014876",ResourceProxy.Language,SubSystemType.HR), HidePassword(connectString)), ex);
                    }
                }
                finally
                {
                    CallContext.FreeNamedDataSlot("userinfo");
                }
            }
        }

        /// <summary>
        /// 去除连接串中的密码
        /// </summary>
        private static string HidePassword(string connectString)
        {
            StringBuilder b = new StringBuilder();
            // A segment is dropped when its key before '=' is password or pwd, in any case. Every
            // kept segment gets ';' appended again, so "Server=a;Pwd=x;" becomes "Server=a;;"
            // because the empty trailing segment is kept too.
            foreach (string part in connectString.Split(';'))
            {
                string key = part.Split('=')[0].Trim().ToLower();
                if (key == "password" || key == "pwd")
                {
                    continue;
                }
                b.Append(part).Append(';');
            }
            return b.ToString();
        }

        /// <summary>
        /// 遍历所有任务进行执行
        /// </summary>
        private static void ExcuteTasks()
        {
            ScheduleSetting setting = new ScheduleSetting();
            // Only the jobs returned by GetJobList are run, in row order, and each is passed to
            // DoTask by its FScheduleID.
            DataTable dt = setting.GetJobList();

            foreach (DataRow dr in dt.Rows)
            {
                //任务ID
                int taskId = Convert.ToInt32(dr["FScheduleID"]);

                //执行任务
                DoTask(taskId);
            }
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <param name="taskID"></param>
        private static void DoTask(int taskID)
        {
            // Exceptions from RunSchdule are logged with the task ID and not rethrown, so one
            // failing task does not stop ExcuteTasks from reaching the rest.
            ScheduleSetting setting = new ScheduleSetting();
            try
            {
                //记录信息
                LogProxy.Write(string.Format(ResManager.LoadKDString("      任务{0}开始执行","005036014877",ResourceProxy.Language,SubSystemType.HR), taskID));
                setting.RunSchdule(taskID);
                LogProxy.Write(string.Format(ResManager.LoadKDString("      任务{0}执行成功","005036014878",ResourceProxy.Language,SubSystemType.HR), taskID));
            }
            catch (Exception exp)
            {
                //记录日志
                LogProxy.Write(string.Format(ResManager.LoadKDString("      任务{0}执行异常","005036014879",ResourceProxy.Language,SubSystemType.HR), taskID), exp);
            }
        }
    }
}
