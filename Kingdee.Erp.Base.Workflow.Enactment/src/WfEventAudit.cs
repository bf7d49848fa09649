/*
 * Read-only view of one audit event row: the constructor copies each value from the DataRow, and
 * getters expose them.
 */
using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Implements entity WfEventAudit.
	/// </summary>
	public class WfEventAudit
	{
		private string _id;
		private EventType _eventType;
		private DateTime _timeStamp;
		private string _activityKey;
		private string _activityName;
		private string _processKey;
		private string _processName;
		private string _processMgrName;
		private string _processMgrVersion;

		/// <summary>
		/// Each column is read by name through DbUtils.GetValue, so the row must contain every
		/// column named here.
		/// </summary>
		public WfEventAudit(DataRow data)
		{
			DbUtils.GetValue(data, "FId", out this._id);
			
			string eventType ;
			DbUtils.GetValue(data, "FEventType", out eventType);
			// FEventType holds text that Enum.Parse turns into EventType, matching names by case;
			// a value that is neither a member name nor a number throws.
			this._eventType = (EventType)Enum.Parse(typeof(EventType), eventType);

			DbUtils.GetValue(data, "FTimeStamp", out this._timeStamp);
			DbUtils.GetValue(data, "FActivityKey", out this._activityKey);
			DbUtils.GetValue(data, "FActivityName", out this._activityName);
			DbUtils.GetValue(data, "FProcessKey", out this._processKey);
			DbUtils.GetValue(data, "FprocessName", out this._processName);
			DbUtils.GetValue(data, "FprocMgrName", out this._processMgrName);
			DbUtils.GetValue(data, "FprocMgrVersion", out this._processMgrVersion);
		}


		public DateTime TimeStamp
		{
			get
			{
				return this._timeStamp;
			}
		}

		public EventType EventType
		{
			get
			{
				return this._eventType;
			}
		}

		public string ActivityKey
		{
			get
			{
				return this._activityKey;
			}
		}

		public string ActivityName
		{
			get
			{
				return this._activityName;
			}
		}

		public string ProcessKey
		{
			get
			{
				return this._processKey;
			}
		}

		public string ProcessName
		{
			get
			{
				return this._processName;
			}
		}

		public string ProcessMgrName
		{
			get
			{
				return this._processMgrName;
			}
		}


		public string ProcessMgrVersion
		{
			get
			{
				return this._processMgrVersion;
			}
		}

		internal static readonly string module = typeof(WfEventAudit).FullName;
	}
}
