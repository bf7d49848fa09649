/*
 * A scheduled job that only records a trace line with the job's id and start time. Trace appends a
 * timestamped entry to a fixed log file, opening and closing the file on every call.
 */
using System;
using System.IO;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public class SimpleJob : IScheduledJob
    {
        public SimpleJob()
            : base()
        {
        }
        public void Execute(JobEntry job)
        {
            Trace(string.Format("SimpleJob : JobEntry.ID = {0} StartAtTime ={1} ", job.JobID, job.StartAtTime));
        }

        public static void Trace(string input)
        {
            // OpenOrCreate keeps existing content, and the seek to the end below makes each write
            // append to it rather than overwrite.
            FileStream fs = new FileStream(@"e:\log.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            sw.BaseStream.Seek(0, SeekOrigin.End);
            sw.Write("\n日志项 : ");
            sw.Write("{0} {1} \n\n", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            sw.Write(input + "\n");
            sw.Write("------------------------------------\n");
            sw.Flush();
            // Closing the writer also closes the underlying FileStream.
            sw.Close();
        }
    }
}
