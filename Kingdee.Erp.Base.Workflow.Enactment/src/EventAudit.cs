/*
 * Two more audit record types follow the same pattern: the base class reads the common columns
 * from a DataRow, and the constructor then copies the type's own columns into fields that only
 * getters expose. One keeps an activity's old and new state as plain strings. The other keeps the
 * parent activity key, plus the key, name and manager name and version of the parent process, for
 * a process that another process created.
 */
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 流程活动状态变化事件历史
	/// </summary>
	public class WfStateEventAudit : WfEventAudit
	{
		private string _oldState;
		private string _newState;

		public WfStateEventAudit(DataRow data) :
			base(data)
		{
			// Both states are kept as raw column strings, with no parsing or checking.
			DbUtils.GetValue(data, "FOldState", out _oldState);
			DbUtils.GetValue(data, "FNewState", out _newState);
		}
		
		public string OldState
		{
			get
			{
				return _oldState;
			}
		}

		public string NewState
		{
			get
			{
				return _newState;
			}
		}
	}
	/// <summary>
	/// 创建流程信息的历史
	/// </summary>
	public class WfCreateProcessEventAudit : WfEventAudit
	{
		private string _parent_activity_key;
		private string _parent_process_key;
		private string _parent_process_name;
		private string _parent_process_mgr_name;
		private string _parent_process_mgr_version;
		
		/// <summary>
		/// 初始化一个新创建的CreateProcessEventAudit 示例
		/// </summary>
		public WfCreateProcessEventAudit(DataRow data) :
			base(data)
		{
			// The column names use a short "FP" form that differs from the property names, so a
			// rename on either side must be matched here.
			DbUtils.GetValue(data, "FPActivityKey", out _parent_activity_key);
			DbUtils.GetValue(data, "FPProcessKey", out _parent_process_key);
			DbUtils.GetValue(data, "FPProcessName", out _parent_process_name);
			DbUtils.GetValue(data, "FPProcMgrName", out _parent_process_mgr_name);
			DbUtils.GetValue(data, "FPProcMgrVersion", out _parent_process_mgr_version);
		}

		public string ParentActivityKey
		{
			get
			{
				return _parent_activity_key;
			}
		}

		public string ParentProcessKey
		{
			get
			{
				return _parent_process_key;
			}
		}

		public string ParentProcessName
		{
			get
			{
				return _parent_process_name;
			}
		}
		
		public string ParentProcessMgrName
		{
			get
			{
				return _parent_process_mgr_name;
			}
		}
		
		public string ParentProcessMgrVersion
		{
			get
			{
				return _parent_process_mgr_version;
			}
		}
	}
} 
