/*
 * Inserts, changes and removes rows of HRMS_JobSchedulers, each holding a job id, task name, start
 * time and serialized arguments. The class is a COM+ serviced component marked
 * TransactionOption.Required, and each method is AutoComplete. A call therefore joins the caller's
 * COM+ transaction or starts one, votes to commit on normal return, and votes to abort when an
 * exception escapes.
 */
using System;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    /// <summary>
    /// 该类实现执行调度计划时的数据库操作
    /// </summary>
    [ Transaction(TransactionOption.Required)]
    public class JobSchedulerRuleService : ServicedComponent 
    {
        /// <summary>
        /// 写入一条调度任务
        /// </summary>
        /// <param name="jobId">任务Id，唯一标识</param>
        /// <param name="taskName">任务类型</param>
        /// <param name="startAtTime">任务开始时间</param>
        /// <param name="args">参数</param>
        [AutoComplete]
        public void Insert(Guid jobId, string taskName, DateTime startAtTime, string args)
        {
            string strSql = @"
								INSERT INTO HRMS_JobSchedulers
									(ID, TaskName, StartAtTime, Args)
								VALUES (?, ?, ?, ?)
							";

            // The ? markers are positional, so the parameters are passed in column order: ID,
            // TaskName, StartAtTime, Args. TaskName is sized to 50 characters and Args is sent as
            // long text.
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql,
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", jobId),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("TaskName", taskName, 50),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("StartAtTime", startAtTime),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeLongVarWCharInParam("Args", args));
        }

        /// <summary>
        /// 修改指定作业的启动参数
        /// </summary>
        /// <param name="jobId">任务Id，唯一标识</param>
        /// <param name="taskName">任务类型</param>
        /// <param name="startAtTime">任务开始时间</param>
        /// <param name="args">参数</param>
        [AutoComplete]
        public void Update(Guid jobId, string taskName, DateTime startAtTime, string args)
        {
            string strSql = @"
							UPDATE HRMS_JobSchedulers
							SET TaskName = ?, StartAtTime =?, Args = ?
							where Id = ?
							";

            // The ID parameter comes last because its ? sits in the WHERE clause, after the three
            // SET values.
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql,
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("TaskName", taskName, 50),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("StartAtTime", startAtTime),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeLongVarWCharInParam("Args", args),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", jobId));
        }

        /// <summary>
        /// 删除指定作业
        /// </summary>
        /// <param name="jobId">任务Id，唯一标识</param>
        [AutoComplete]
        public void Delete(Guid jobId)
        {
            string strSql = @"
								delete from HRMS_JobSchedulers
									where Id = ?
							";

            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql,
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("Id", jobId));
        }
    }
}
