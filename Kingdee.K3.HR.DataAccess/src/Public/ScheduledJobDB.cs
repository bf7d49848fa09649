/*
 * Stores scheduled job entries in HRMS_JobSchedulers. The constructor ties the inherited BaseDB
 * methods to that table and its ID column, while Insert is static and writes one row independently
 * of any instance.
 */
using System;
using System.Data.SqlClient;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess.Public
{
    public class ScheduledJobDB : BaseDB
    {
        public ScheduledJobDB()
            : base("HRMS_JobSchedulers", "ID")
        {

        }

        /// <summary>
        /// 新增计划任务
        /// </summary>
        /// <param name="jobEntry"></param>
        public static void Insert(ScheduledJobEntry jobEntry)
        {
            string strSQL = @"INSERT INTO HRMS_JobSchedulers(ID, TaskName, StartAtTime,ConnectionString, Args, FCreateTime)
									VALUES(@ID,@TaskName,@StartAtTime,@ConnectionString,@Args, @FCreateTime)";

            // ConnectionString always receives the literal "0" rather than a value from the entry,
            // and FCreateTime is the local DateTime.Now of the running process.
            DbUtils.ExecuteNonQuery(strSQL,
                DbUtils.MakeGuidInParam("@ID", jobEntry.JobID),
                DbUtils.MakeNVarCharInParam("@TaskName", jobEntry.TaskName, 1000),
                DbUtils.MakeDateTimeInParam("@StartAtTime", jobEntry.StartAtTime),
                 DbUtils.MakeNVarCharInParam("@ConnectionString", "0", 200),
                DbUtils.MakeNTextInParam("@Args", jobEntry.ArgsString),
                DbUtils.MakeDateTimeInParam("@FCreateTime", DateTime.Now));
        }
    }
}
