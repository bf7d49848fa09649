/*
 * Defines an audit record for a work assignment that moved from one resource to another, and a
 * static runtime class for localized strings and manager singletons. The audit record lets its
 * base class read the common columns from a DataRow, then copies the old and new resource key and
 * name into read-only fields. The runtime class creates one shared ResourceManager on first use
 * and picks the culture again on every lookup.
 */
using System.Data;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;
using System.Security.Principal;
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 流程活动分派信息的历史
	/// </summary>
	public class WfAssignmentEventAudit : WfEventAudit
	{
		/// <summary>
		/// Set once in the constructor and never changed afterwards; the class exposes them only
		/// through getters.
		/// </summary>
		private string _old_resource_key;
		private string _old_resource_name;
		private string _new_resource_key;
		private string _new_resource_name;
	    /// <summary>
		/// 流程审计追踪记录
		/// </summary>
		public WfAssignmentEventAudit(DataRow data) :
			base(data)
		{
			// The base constructor has already read the same row, so this class only adds its four
			// resource columns, each into its own field.
			DbUtils.GetValue(data, "FOldResourceKey", out _old_resource_key);
			DbUtils.GetValue(data, "FNewResourceKey", out _new_resource_key);
			DbUtils.GetValue(data, "FOldResourceName", out _old_resource_name);
			DbUtils.GetValue(data, "FNewResourceName", out _new_resource_name);
		}

		public string OldResourceKey
		{
			get
			{
				return _old_resource_key;
			}
		}

		public string OldResourceName
		{
			get
			{
				return _old_resource_name;
			}
		}

		public string NewResourceKey
		{
			get
			{
				return _new_resource_key;
			}
		}

		public string NewResourceName
		{
			get
			{
				return _new_resource_name;
			}
		}

	}
	/// <summary>
	/// Static-only class: the private constructor blocks instances, and every member is reached
	/// through the type.
	/// </summary>
	public sealed class WfEnactmentRuntime
	{

		#region	Constructor

		private WfEnactmentRuntime()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Format resource string by key
		/// </summary>
		public static string FormatResourceString(string key)
		{
			// Returns the looked-up string as it is, with no placeholders filled in.
			return GetResourceString(key);
		}

		/// <summary>
		/// 获取资源文件本地化语言翻译中的值。
		/// </summary>
		private static string GetResourceString(string key)
		{

			// The outer check skips the lock once the manager exists. The inner check stops two
			// threads that both saw null from each creating a manager.
			if (resourceManager == null)
			{
				lock (typeof(WfEnactmentRuntime))
				{
					if (resourceManager == null)
					{
						resourceManager = new ResourceManager("Kingdee.Erp.Base.Workflow.Enactment.Resources.Enactment", typeof(WfEnactmentRuntime).Module.Assembly);
					} 
				}
			}
			
			// The culture in the database setting wins when it is set; otherwise the current
			// thread's UI culture is used.
			CultureInfo cultureInfo = WorkflowRuntime.DbSetting.CultureInfo;
			return (cultureInfo == null) ? resourceManager.GetString(key, System.Threading.Thread.CurrentThread.CurrentUICulture) : resourceManager.GetString(key, cultureInfo);
		}
		 
		#endregion

		/// <summary>
		/// Shared across all threads, and null until the first lookup.
		/// </summary>
		private static System.Resources.ResourceManager resourceManager;

		#region Properties

		/// <summary>
		/// Return the MessageManager instance
		/// </summary>
		public static MessageManager MessageManager
		{
			get
			{
				return Kingdee.Erp.Base.Workflow.Enactment.MessageManager.Instance;
			}
		}
		/// <summary>
		/// Return the WfAssignmentManager instance
		/// </summary>
		public static WfAssignmentManager AssignmentManager
		{
			get
			{
				return WfAssignmentManager.Instance;
			}
		}

		#endregion
	}
} 
