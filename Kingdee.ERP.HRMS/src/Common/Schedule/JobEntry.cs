/*
 * Holds one scheduled job: an id, the task type's name, an argument string, a start time, a count
 * and a priority. Entries are built either from a type, which gets a fresh id, or from a database
 * row. Equality and hashing use only the id. Ordering through CompareTo uses only the start time.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
	/// <summary>
	/// 作业进入点
	/// </summary>
	public class JobEntry : IComparable
	{
		private Guid jobID;
		private string taskName;
		private int count;
		private string argsString;
		private DateTime startTime;
		private bool jobIsActive = false;
		/// <summary>
		/// Priority defaults to 3 unless a constructor sets it.
		/// </summary>
		private int _priority = 3;

		public JobEntry(DateTime startTime,Type type,string args)
			: this(startTime, type, args, 3)
		{
		}

		public JobEntry(DateTime startTime,Type type,string args, int priority)
		{
			// Each entry built this way gets a new id, so two entries with identical arguments are
			// still unequal.
			jobID=Guid.NewGuid();
			this.startTime=startTime;
			// Produces "Namespace.Type,AssemblyName", for example
			// "Kingdee.ERP.HRMS.Common.Schedule.SimpleJob,AssemblyName", without version or
			// culture.
			this.taskName = type.FullName + "," + type.Assembly.GetName().Name;
			this.argsString=args;
			this._priority = priority;
		}
        /// <summary>
        /// Row-built entries keep the stored id, and IsActive stays false until Active is set.
        /// </summary>
        public JobEntry(DataRow row)
        {
            DbUtils.GetValue(row, "Id", out this.jobID);
            DbUtils.GetValue(row, "TaskName", out this.taskName);
            DbUtils.GetValue(row, "StartAtTime", out this.startTime);
            DbUtils.GetValue(row, "Args", out this.argsString);
            try
            {
                // The count is read from the ConnectionString column; a DBNull or a non-numeric
                // value makes Convert.ToInt32 throw, and the catch turns that into 0.
                this.count = Convert.ToInt32(row["ConnectionString"]);
            }
            catch
            {
                this.count = 0;
            }
            DbUtils.GetValue(row, "FPriority", out this._priority);
        }

		public Guid JobID
		{
			get { return jobID; }
		}

		public string TaskName
		{ 
			get{ return taskName; }
			set{ taskName = value; }
		}

		public string ArgsString
		{ 
			get{ return argsString; }
			set{ argsString = value;}
		}

		/// <summary>
		/// StartAtTime
		/// </summary>
		public DateTime StartAtTime
		{
			get{ return startTime; }
			set{ startTime=value; }	
		}

		public int Count
		{
			get{ return count;}
			set{ count = value;}
		}

		/// <summary>
		/// Write-only; the value is read back through IsActive.
		/// </summary>
		public bool Active
		{
			set{ jobIsActive = value; }
		}

		public bool IsActive
		{
			get { return jobIsActive; }
		}

		[DefaultValue(3)]
		public int Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		public override string ToString()
		{
			StringBuilder result=new StringBuilder();
			result.Append("[(");
			result.Append(jobID.ToString());
			result.Append("),(");
			result.Append(taskName);
			result.Append("),(");
			result.Append(count);
			result.Append("),(");
			result.Append(argsString);
			result.Append("),(");
            result.Append(this.Priority);
            result.Append(")]");
			return result.ToString();
		}

		public override int GetHashCode()
		{
            return jobID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			JobEntry je=obj as JobEntry;
			return je!=null&&je.JobID==jobID;
		}

		/// <summary>
		/// Entries with equal start times compare as 0 even when their ids differ, so this order
		/// does not match Equals. Any non-JobEntry argument, including null, yields -1.
		/// </summary>
		public int CompareTo(object je)
		{
			int result=-1;
			if(je is JobEntry)
			{
				result=startTime.CompareTo((je as JobEntry).StartAtTime);
			}
			return result;
		}
	}
}
