/*
 * Schedules and runs salary synchronization jobs after personnel affairs take effect, and appends
 * a log line for each run. AddSalaryJobAfterAffair checks a system profile named after the job's
 * operation type, unless IgnoreSystemProfile is set, and if allowed queues a JobEntry carrying the
 * job's start time and its ToString text. Execute hands the entry's argument text to
 * HRPay.SaveAutoMatchHrData and writes the result through Trace. Trace appends to the newest file
 * in a log folder beside the assembly and starts a new time-stamped file once that file reaches
 * MaxFileSize.
 */
using System;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Schedule;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using System.IO;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    //过生效任务自动生成工资变更调整信息任务
    public class SynchronizeSalaryAffair : IScheduledJob
    {
        //外部接口传入的调度服务使用的系统配置，会影响调度任务是否添加到调度服务
        private bool ignoreSystemProfile = false;
        public bool IgnoreSystemProfile
        {
            get
            {
                return ignoreSystemProfile;
            }
            set
            {
                ignoreSystemProfile = value;
            }
        }

        public SynchronizeSalaryAffair()
        {

        }

        //虽然是公共方法，但是一般不会由询界面调用
        public void AddSalaryJobAfterAffair(SalarySyncJob job)
        {
            // Setting IgnoreSystemProfile to true queues the job whatever the profile named by
            // job.OpType says.
            if (ignoreSystemProfile
                       || BaseInfo.IsSystemProfileSetTrue(job.OpType.ToString())
                       ) 
            {
                AddScheduleJob(job.StartTime, job.ToString());
            }
        }

        //添加调度任务
        private void AddScheduleJob(DateTime startTime, string args)
        {
            // The entry stores this class's type together with the start time and the argument
            // string. Execute passes the entry's ArgsString on to HRPay without parsing it.
            JobEntry job = new JobEntry(startTime, this.GetType(), args);
            SimpleSchedulerService.Instance.AddJob(job);
        }

        /// <summary>
        /// IScheduledJob 成员
        /// </summary>
        /// <param name="job"></param>
        public void Execute(JobEntry job)
        {
            string argStr = job.ArgsString;
            string ret = HRPay.SaveAutoMatchHrData(argStr);
            // Only the part of the connection string from 'Data Source=' onward is logged, and any
            // password in it is masked first.
            Trace(string.Format("运行时间：{0}{1}\t同步工资任务：{2}{1}\t同步结果：{3}{1}   帐套： {4}"
                            , DateTime.Now.ToString()
                            , Environment.NewLine
                            , argStr
                            , ret
                            , HidePassword(DbUtils.ConnectionString.Substring(DbUtils.ConnectionString.IndexOf("Data Source="))))
                       );
        }

        private static string HidePassword(string connectionInfo)
        {
            // Replaces any Password or Pwd value up to the next semicolon and keeps the key as
            // written. For example, 'Data Source=db;pwd=abc;' becomes 'Data
            // Source=db;pwd=******;'.
            return Regex.Replace(connectionInfo, @"(Password|Pwd)\s*=[^;]*", "$1=******", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="message"></param>
        public void Trace(string message)
        {
            try
            {
               
                // OpenOrCreate plus the seek to the end makes each message an appended line rather
                // than overwriting earlier ones. Any exception here, such as a locked file, is
                // caught, so a logging failure does not reach the caller.
                FileStream fs = new FileStream(GetFileName(), 
                                   FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs); 
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine(message);
                sw.Flush();
                sw.Close();
            }
            catch
            {}
        }

        /// <summary>
        /// 获取当前要记录到的日志文件
        /// </summary>
        /// <returns></returns>
        public string GetFileName()
        {
            Type t = typeof(SynchronizeSalaryAffair);
            string directory = Path.Combine(Path.GetDirectoryName(t.Assembly.Location),
                FileDirectory);

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            //获取日志文件
            string[] files = Directory.GetFiles(directory);
             
            if (files == null || files.Length == 0)
            {
                // With no files yet, the new log is named from the current time in
                // yyyyMMddHHmmss.txt form.
                return Path.Combine(directory, DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            }

            // File names in yyyyMMddHHmmss form sort in time order, so after sorting the last
            // entry is the most recent log.
            Array.Sort(files);
            string lastFile = files[files.Length - 1];

            FileInfo fileInfo = new FileInfo(lastFile);
            //日志文件是否已经超出大小
            if (fileInfo.Length >= MaxFileSize)
            {
                return Path.Combine(directory, DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            }

            // GetFiles returns full paths under an absolute directory, so Path.Combine yields
            // lastFile itself here.
            return Path.Combine(directory, lastFile);
        }

        string fileDirectory = null;
        /// <summary>
        /// 获取记录日志的目录。如果没有配置或目录不可用，默认使用TBlog
        /// </summary>
        public string FileDirectory
        {
            get
            {
                // The folder name is worked out once and cached in fileDirectory. With the fixed
                // value TBlog, every branch ends with TBlog.
                if (fileDirectory == null)
                {
                    try
                    {
                        string temp = "TBlog";
                        if (temp == null || temp.Length > 16)
                        {
                            fileDirectory = "TBlog";
                        }
                        else if (Path.GetFullPath(temp) != null)
                        {
                            fileDirectory = temp;
                        }
                        else
                        {
                            fileDirectory = "TBlog";
                        }
                    }
                    catch
                    {
                        fileDirectory = "TBlog";
                    }
                }
                return fileDirectory;
            }
        }

        /// <summary>
        /// 获取日志最大的大小
        /// </summary>
        public int MaxFileSize
        {
            get
            {
                const int defaultMaxFileSize = 1048576;
                const int maxMaxFileSize = 10485760;
                try
                {
                    int maxFileSize = 1073741824;
                    // The result is clamped between the default and a cap and is compared with
                    // file lengths in bytes. As written, 1073741824 exceeds maxMaxFileSize, so
                    // 10485760 is returned.
                    if (maxFileSize > maxMaxFileSize)
                    {
                        return maxMaxFileSize;
                    }
                    else if (maxFileSize <= 0)
                    {
                        return defaultMaxFileSize;
                    }
                    return maxFileSize;
                }
                catch
                {
                    return defaultMaxFileSize;
                }
            }
        }

    }
}
