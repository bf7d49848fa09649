/*
 * Static data access for the HRMS_JobSchedulers table, one row per JobEntry keyed by its JobID.
 * Every method runs through DbHelper against SimpleSchedulerService.Instance.ConnectionString,
 * with positional "?" parameters. Save picks Update or Insert by first calling Exist. GetJobEntry
 * and List turn rows back into JobEntry objects through its DataRow constructor.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public class JobEntryFactory
    {
        #region 构造函数

        /// <summary>
        /// Private, so the class cannot be instantiated; all members are static.
        /// </summary>
        private JobEntryFactory()
        {

        }
        #endregion
        #region 数据层静态方法
        /// <summary>
        /// Upsert keyed on JobID. Exist and the following write run as two separate commands.
        /// </summary>
        internal static void Save(JobEntry jobEntry)
        {
            if (JobEntryFactory.Exist(jobEntry.JobID))
            {
                JobEntryFactory.Update(jobEntry);
            }
            else
            {
                JobEntryFactory.Insert(jobEntry);
            }
        }

        internal static void Insert(JobEntry jobEntry)
        {
            // The placeholders are positional, so the parameter array must follow the column list
            // order exactly; the names given to the parameters do not bind them.
            string sqlCommand = @"
								INSERT INTO HRMS_JobSchedulers
									(ID, TaskName, StartAtTime,ConnectionString, Args,FCreateTime,FPriority)
								VALUES (?, ?, ?, ?, ?, ?, ?)
							";

            DbHelper.RunCommand(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand,
                new IDbDataParameter[] 
					{
                        DbUtils.MakeGuidInParam("ID", jobEntry.JobID),
						DbUtils.MakeNVarCharInParam("TaskName", jobEntry.TaskName,1000),
						DbUtils.MakeDateTimeInParam("StartAtTime", jobEntry.StartAtTime),
						DbUtils.MakeNVarCharInParam("ConnectionString", jobEntry.Count.ToString(),200),
						DbUtils.MakeLongVarWCharInParam("Args",jobEntry.ArgsString),
                        DbUtils.MakeDateTimeInParam("FCreateTime", DateTime.Now),
                        DbUtils.MakeInt32InParam("FPriority",jobEntry.Priority)
					});
        }

        internal static void Update(JobEntry jobEntry)
        {
            // Parameter order follows the SET clause, with ID last to match the WHERE clause.
            string sqlCommand = @"
							UPDATE HRMS_JobSchedulers
							SET TaskName = ?, StartAtTime =?, Args = ? , ConnectionString = ?,FPriority=?
							where Id = ?
							";

            DbHelper.RunCommand(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand,
                new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("TaskName", jobEntry.TaskName,1000),
						DbUtils.MakeDateTimeInParam("StartAtTime", jobEntry.StartAtTime),
						DbUtils.MakeLongVarWCharInParam("Args",jobEntry.ArgsString),
						DbUtils.MakeNVarCharInParam("ConnectionString", jobEntry.Count.ToString(),200),
                        DbUtils.MakeInt32InParam("FPriority",jobEntry.Priority),
                        DbUtils.MakeGuidInParam("ID", jobEntry.JobID)
					});
        }

        internal static bool Exist(Guid oid)
        {
            string sqlCommand = @"
					SELECT count(*) 
						FROM HRMS_JobSchedulers 
							WHERE Id = ?
				";

            // The unboxing cast needs the provider to return count(*) as Int32; any other numeric
            // type throws InvalidCastException.
            int count = (int)DbHelper.ExecuteScalar(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand,
                DbUtils.MakeGuidInParam("Id", oid));
            if (count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal static JobEntry GetJobEntry(Guid oid)
        {
            string sqlCommand = @"
					SELECT *
						FROM HRMS_JobSchedulers
							WHERE Id = ? 
				";

            DataTable dt = DbHelper.ExecuteDataTable(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand,
                DbUtils.MakeGuidInParam("Id", oid));
            // Only the first matching row is used. With no match the result is null, not an
            // exception.
            if (dt.Rows.Count != 0)
            {
                return new JobEntry(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        internal static void Delete(JobEntry jobEntry)
        {
            Delete(jobEntry.JobID);
        }
        internal static void Delete(Guid jobID)
        {
            string sqlCommand = @"
								delete from HRMS_JobSchedulers
									where Id = ?
							";

            DbHelper.RunCommand(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand,
                DbUtils.MakeGuidInParam("Id", jobID));
        }

        /// <summary>
        /// Sorted by FPriority ascending, then StartAtTime, then FCreateTime. An empty table
        /// returns null rather than an empty list, so callers must check for null.
        /// </summary>
        internal static ArrayList List()
        {
            string sqlCommand = @"
					SELECT *
					FROM HRMS_JobSchedulers
					order by FPriority,StartAtTime,FCreateTime
					
				";

            DataTable dt = DbHelper.ExecuteDataTable(
                SimpleSchedulerService.Instance.ConnectionString,
                CommandType.Text,
                sqlCommand);
            if (dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Capacity is preset to the row count, so the list does not grow while it is
                // filled.
                ArrayList entryList = new ArrayList(count);
                for (int i = 0; i < count; i++)
                {
                    JobEntry jobEntry = new JobEntry(dt.Rows[i]);
                    entryList.Add(jobEntry);
                }
                return entryList;
            }
            else
            {
                return null;
            }
        }
        #endregion

    }
}
