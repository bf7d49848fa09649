/*
 * Represents a workflow resource, built either from a database row or from a Person, and exposes
 * its read-only identity and contact fields. Its work-item queries pass the resource itself to
 * WfAssignmentManager, optionally narrowed to a process or an activity. Nothing is cached, so each
 * access runs the lookup again.
 */
using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Model;

using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Derives from MarshalByRefObject, so callers in another application domain reach an instance
	/// through a proxy rather than a copy.
	/// </summary>
	public class WfResource : MarshalByRefObject
	{
		public static readonly string ModuleName = typeof(WfResource).FullName;

		private string _resouceKey;
		private string _resourceName;
		private string _desc;
		private string _type;
		private string _status;
		private string _email;
		private string _mobile;
		private string _resourcePostionId;

		/// <summary>
		/// Reads each column through DbUtils.GetStringValue; the row must contain all eight named
		/// columns, or the DataRow indexer throws.
		/// </summary>
		internal WfResource(DataRow data)
		{
			_resouceKey = DbUtils.GetStringValue(data["FKey"]);
			_resourcePostionId = DbUtils.GetStringValue(data["FResourcePositionID"]);
			_resourceName = DbUtils.GetStringValue(data["FName"]);
			_desc = DbUtils.GetStringValue(data["FDescription"]);
			_type = DbUtils.GetStringValue(data["FType"]);
			_status = DbUtils.GetStringValue(data["FStatus"]);
			_email = DbUtils.GetStringValue(data["FEmail"]);
			_mobile = DbUtils.GetStringValue(data["FMobile"]);
		}

		/// <summary>
		/// A resource built from a Person always gets type HUMAN and status Available, and its
		/// description stays null.
		/// </summary>
		public WfResource	(Person person)
		{
			_resouceKey = person.Id;
			_resourceName = person.Name;
			_resourcePostionId = person.ResourcePositionID;
			_mobile = person.Mobile;
			_email = person.Email;
			_type = "HUMAN";
			_status = "Available";
		}

		/// <summary>
		/// Fetches the whole assignment list only to count it, so each read costs a full lookup.
		/// </summary>
		public int HowManyWorkItems
		{
			get
			{
				return WorkItems.Count;
			}
		}

		public WfAssignmentCollection WorkItems
		{
			get
			{
				//我的待办任务列表
				return WfAssignmentManager.ListAssignment(this);
			}
		}

		/// <summary>
		/// 在流程实施过程中获取当前任务
		/// </summary>
		/// <returns></returns>
		public WfAssignmentCollection ListWorkItem()
		{
			return WfAssignmentManager.ListAssignment(this);
		}

		/// <summary>
		/// 在流程实施过程中获取当前任务
		/// </summary>
		/// <returns></returns>
		public WfAssignmentCollection ListWorkItem(WfProcess process)
		{
			return WfAssignmentManager.ListAssignment(process,this);
		}

		/// <summary>
		/// 在流程实施过程中获取当前任务
		/// </summary>
		/// <returns></returns>
		public WfAssignmentCollection ListWorkItem(WfActivity activity)
		{
			return WfAssignmentManager.ListAssignment(activity,this);
		}

		public string Key
		{
			get
			{
				return _resouceKey;
			}
		}

		public string ResourcePostionId
		{
			get
			{
				//这个属性也算是资源人员的共有的属性
				return _resourcePostionId;
			}
		}

		public string Name
		{
			get 
			{   
				return _resourceName;
			}
		}

		public string Description
		{
			get
			{
				return _desc;
			}
		}

		public string Status
		{
			get
			{
				return _status;
			}
		}

		public string Email
		{
			get
			{
				return _email;
			}
		}

		public string Mobile
		{
			get
			{
				return _mobile;
			}
		}

		public void	Release(WfAssignment fromAssignment,string	releaseInfo)
		{
			// Only an assignment currently listed for this resource may be released; otherwise
			// NotAssignedException is thrown.
			if	(!WorkItems.Contains(fromAssignment))
			{
				throw	new	NotAssignedException();
			}
			WorkItems.Remove(fromAssignment);
			throw   new WfException("TODO");
		}
	}
}
