using System;
using System.Collections;
using System.Data;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 工作项（分配）管理器：创建、读取、列出 T_WF_RunAssignment 中的分配。
	/// 待办（未完成）的分配是状态为 Assigned 或 Accepted 的分配。
	/// </summary>
	public class WfAssignmentManager
	{
		private static readonly WfAssignmentManager _instance = new WfAssignmentManager();

		private static UtilCache _assignments = new UtilCache(typeof(WfAssignmentManager).FullName + ".assignments", 1000, TimeSpan.FromHours(1));

		private const string OpenStatusFilter = " (FStatus = 0 OR FStatus = 1) ";

		private WfAssignmentManager()
		{
		}

		public static WfAssignmentManager Instance
		{
			get { return _instance; }
		}

		#region 创建

		/// <summary>
		/// 为活动实例创建一个分配给 resource 的工作项；bSendTask 为 true 时把任务推送给处理人
		/// </summary>
		public WfAssignment CreateWfAssignment(string assignmentId, IDbTransaction transaction, WfActivity activity,
			WfResource resource, DateTime fromDate, bool bSendTask)
		{
			string url = null;
			string operate = null;
			string boName = null;
			string description = null;
			AtomicActivity atomic = activity.Definition as AtomicActivity;
			if (atomic != null && atomic.Tools != null)
			{
				WfFactory.GetAppInfo(activity, assignmentId, out url, out operate, out boName, out description);
			}
			WfAssignment assignment = Insert(transaction, assignmentId, activity, resource.Key, resource.Name,
				resource.ResourcePostionId, fromDate, url, operate, boName, description);
			if (bSendTask)
			{
				PushTask(assignment, activity);
			}
			return assignment;
		}

		/// <summary>
		/// 以给定的链接、操作与业务对象创建工作项，并把任务推送给处理人
		/// </summary>
		public WfAssignment CreateWfAssignment(IDbTransaction transaction, WfActivity activity, WfResource resource,
			DateTime fromDate, string newKey, string url, string operate, string BOName, string description)
		{
			string assignmentId = newKey == null || newKey.Length == 0 ? Guid.NewGuid().ToString() : newKey;
			WfAssignment assignment = Insert(transaction, assignmentId, activity, resource.Key, resource.Name,
				resource.ResourcePostionId, fromDate, url, operate, BOName, description);
			PushTask(assignment, activity);
			return assignment;
		}

		/// <summary>
		/// 以给定的处理人信息创建工作项（不推送任务）
		/// </summary>
		public WfAssignment CreateWfAssignment(string id, WfActivity activity, string resourceId, string resourceName,
			string userId, string userName, string resourcePosId)
		{
			string assignmentId = id == null || id.Length == 0 ? Guid.NewGuid().ToString() : id;
			return Insert(null, assignmentId, activity, resourceId, resourceName, resourcePosId, DateTime.Now,
				null, null, null, null);
		}

		private static WfAssignment Insert(IDbTransaction transaction, string assignmentId, WfActivity activity,
			string resourceId, string resourceName, string resourcePosId, DateTime fromDate,
			string url, string operate, string boName, string description)
		{
			Activity activityDef = activity.Definition;
			Process processDef = activityDef.Process;
			WfProcess process = activity.Container;
			string sql = @"
					INSERT INTO T_WF_RunAssignment
						(FID, FNodeInstID, FProcessInstID, FResourceId, FResourceName, FProcessDefId,
						FProcessDefName, FActivityDefId, FActivityDefName, FPackageId, FPackageName,
						FDocHashCode, FCreationDateTime, FFromDateTime, FStatus,
						FSubject, FUrl, FPriority, FSenderName, FSenderId, FReaded, FOperate, FBOName,
						FDescription, FResourcePositionID)
						VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
				";
			DbUtils.RunCommand(transaction, sql,
				DbUtils.MakeVarCharInParam("FID", assignmentId, 36),
				DbUtils.MakeVarCharInParam("FNodeInstID", activity.Key, 36),
				DbUtils.MakeVarCharInParam("FProcessInstID", process.Key, 36),
				DbUtils.MakeVarCharInParam("FResourceId", resourceId, 36),
				DbUtils.MakeNVarCharInParam("FResourceName", resourceName, 50),
				DbUtils.MakeVarCharInParam("FProcessDefId", processDef.Id, 36),
				DbUtils.MakeNVarCharInParam("FProcessDefName", processDef.Name, 50),
				DbUtils.MakeVarCharInParam("FActivityDefId", activityDef.Id, 36),
				DbUtils.MakeNVarCharInParam("FActivityDefName", activityDef.Name, 50),
				DbUtils.MakeVarCharInParam("FPackageId", processDef.Package.Id, 36),
				DbUtils.MakeNVarCharInParam("FPackageName", processDef.Package.Name, 50),
				DbUtils.MakeInt32InParam("FDocHashCode", processDef.DocumentHashCode),
				DbUtils.MakeDateTimeInParam("FCreationDateTime", DateTime.Now),
				DbUtils.MakeDateTimeInParam("FFromDateTime", fromDate),
				DbUtils.MakeInt32InParam("FStatus", (int)AssignmentStatus.Assigned),
				DbUtils.MakeNVarCharInParam("FSubject", activityDef.Name, 200),
				DbUtils.MakeNVarCharInParam("FUrl", url, 2000),
				DbUtils.MakeInt16InParam("FPriority", (short)activity.Priority),
				DbUtils.MakeNVarCharInParam("FSenderName", process.InitiatorName, 50),
				DbUtils.MakeVarCharInParam("FSenderId", process.InitiatorId, 36),
				DbUtils.MakeBitInParam("FReaded", false),
				DbUtils.MakeNVarCharInParam("FOperate", operate, 50),
				DbUtils.MakeNVarCharInParam("FBOName", boName, 100),
				DbUtils.MakeNVarCharInParam("FDescription", description, 500),
				DbUtils.MakeVarCharInParam("FResourcePositionID", resourcePosId, 36));
			return GetWfAssignment(assignmentId);
		}

		/// <summary>
		/// 把任务推送给处理人（发送人为流程发起人）
		/// </summary>
		private static void PushTask(WfAssignment assignment, WfActivity activity)
		{
			string senderId = activity.Container.InitiatorId;
			if (senderId == null)
			{
				senderId = WorkflowRuntime.FormatResourceString("工作流管理平台", "011002024240");
			}
			WorkflowRuntime.Adapter.PushMessage(assignment.Id, senderId, assignment.ResourceID, assignment.Priority,
				activity.Definition.Name, assignment.Url, assignment.Description, 0, DateTime.Now);
		}

		#endregion

		#region 读取

		public static WfAssignment GetWfAssignment(string assignmentId)
		{
			if (assignmentId == null || assignmentId.Length == 0)
			{
				return null;
			}
			lock (_assignments)
			{
				if (_assignments.ContainsKey(assignmentId))
				{
					return (WfAssignment)_assignments[assignmentId];
				}
			}
			DataRow row = _instance.GetAssignmentData(assignmentId);
			if (row == null)
			{
				return null;
			}
			WfAssignment assignment = new WfAssignment(row);
			lock (_assignments)
			{
				if (!_assignments.ContainsKey(assignmentId))
				{
					_assignments.Add(assignmentId, assignment);
				}
			}
			return assignment;
		}

		/// <summary>
		/// 活动实例中分配给某处理人的任务（有几条时取最近的一条）；没有时为 null
		/// </summary>
		public static WfAssignment GetWfAssignment(string activityInstId, string resourceId)
		{
			DataTable table = Select("FNodeInstID = ? AND FResourceId = ?", null,
				DbUtils.MakeVarCharInParam("", activityInstId, 36), DbUtils.MakeVarCharInParam("", resourceId, 36));
			return table == null || table.Rows.Count == 0 ? null : GetWfAssignment(DbUtils.GetStringValue(table.Rows[table.Rows.Count - 1]["FID"]));
		}

		public static void ClearAssignmentCache(string assignmentId)
		{
			lock (_assignments)
			{
				_assignments.Remove(assignmentId);
			}
		}

		/// <summary>活动实例的全部分配</summary>
		public static WfAssignmentCollection ListAssignment(WfActivity activity)
		{
			return ToCollection(Select("FNodeInstID = ?", null, DbUtils.MakeVarCharInParam("", activity.Key, 36)));
		}

		/// <summary>处理人的待办分配</summary>
		public static WfAssignmentCollection ListAssignment(WfResource resource)
		{
			return ToCollection(Select("FResourceId = ? AND" + OpenStatusFilter, null,
				DbUtils.MakeVarCharInParam("", resource.Key, 36)));
		}

		/// <summary>处理人在流程实例中的全部分配</summary>
		public static WfAssignmentCollection ListAssignment(WfProcess process, WfResource resource)
		{
			return ToCollection(Select("FProcessInstID = ? AND FResourceId = ?", null,
				DbUtils.MakeVarCharInParam("", process.Key, 36),
				DbUtils.MakeVarCharInParam("", resource.Key, 36)));
		}

		/// <summary>处理人在活动实例中的全部分配</summary>
		public static WfAssignmentCollection ListAssignment(WfActivity activity, WfResource resource)
		{
			return ToCollection(Select("FNodeInstID = ? AND FResourceId = ?", null,
				DbUtils.MakeVarCharInParam("", activity.Key, 36),
				DbUtils.MakeVarCharInParam("", resource.Key, 36)));
		}

		public int GetAssignmentsCount(WfActivity activity)
		{
			object assignmentCount = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM T_WF_RunAssignment WHERE (FNodeInstID = ?)",
				DbUtils.MakeVarCharInParam("", activity.Key, 36));
			return DbUtils.GetInt32Value(assignmentCount, 0);
		}

		private static WfAssignmentCollection ToCollection(DataTable table)
		{
			WfAssignmentCollection col = new WfAssignmentCollection();
			foreach (DataRow row in table.Rows)
			{
				string id = DbUtils.GetStringValue(row["FID"]);
				WfAssignment assignment;
				lock (_assignments)
				{
					if (_assignments.ContainsKey(id))
					{
						assignment = (WfAssignment)_assignments[id];
						assignment.Init(row);
					}
					else
					{
						assignment = new WfAssignment(row);
						_assignments.Add(id, assignment);
					}
				}
				col.Add(assignment);
			}
			return col;
		}

		#endregion

		#region 工作项数据

		private static DataTable Select(string where, string filter, params IDbDataParameter[] prams)
		{
			string sql = "SELECT * FROM T_WF_RunAssignment";
			string condition = where;
			if (filter != null && filter.Length > 0)
			{
				condition = condition == null ? "(" + filter + ")" : condition + " AND (" + filter + ")";
			}
			if (condition != null)
			{
				sql += " WHERE " + condition;
			}
			sql += " ORDER BY FCreationDateTime";
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		private static DataTable Page(DataTable table, int startIndex, int itemCount)
		{
			DataTable page = table.Clone();
			for (int index = startIndex; index < table.Rows.Count && index < startIndex + itemCount; index++)
			{
				page.ImportRow(table.Rows[index]);
			}
			return page;
		}

		public DataRow GetAssignmentData(string assignmentId)
		{
			DataTable table = Select("FID = ?", null, DbUtils.MakeVarCharInParam("", assignmentId, 36));
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		public DataTable GetAssignmentListData()
		{
			return Select(null, null);
		}

		public DataTable GetAssignmentListData(int startIndex, int itemCount)
		{
			return Page(GetAssignmentListData(), startIndex, itemCount);
		}

		/// <summary>这些处理人自 time 起收到的待办</summary>
		public DataTable GetAssignmentListData(string[] resourceIds, DateTime time)
		{
			DataTable result = null;
			foreach (string resourceId in resourceIds)
			{
				DataTable table = Select("FResourceId = ? AND FFromDateTime >= ? AND" + OpenStatusFilter, null,
					DbUtils.MakeVarCharInParam("", resourceId, 36),
					DbUtils.MakeDateTimeInParam("", time));
				if (result == null)
				{
					result = table;
				}
				else
				{
					result.Merge(table);
				}
			}
			return result ?? Select("1 = 0", null);
		}

		/// <summary>处理人在流程实例中的全部工作项</summary>
		public DataTable GetAssignmentListData(string procInstId, string resourceId)
		{
			return Select("FProcessInstID = ? AND FResourceId = ?", null,
				DbUtils.MakeVarCharInParam("", procInstId, 36),
				DbUtils.MakeVarCharInParam("", resourceId, 36));
		}

		/// <summary>处理人的待办</summary>
		public DataTable GetAssignmentListDataByResource(string resourceId)
		{
			return Select("FResourceId = ? AND" + OpenStatusFilter, null, DbUtils.MakeVarCharInParam("", resourceId, 36));
		}

		/// <summary>处理人某一状态的工作项</summary>
		public DataTable GetAssignmentListDataByResource(string resourceId, Enum status)
		{
			return Select("FResourceId = ? AND FStatus = ?", null,
				DbUtils.MakeVarCharInParam("", resourceId, 36),
				DbUtils.MakeInt32InParam("", Convert.ToInt32(status)));
		}

		/// <summary>按处理人名称取待办</summary>
		public DataTable GetAssignmentListDataByResourceName(string resourceName)
		{
			return Select("FResourceName = ? AND" + OpenStatusFilter, null, DbUtils.MakeNVarCharInParam("", resourceName, 50));
		}

		public DataTable GetAssignmentListDataByProcInst(string procInstId)
		{
			return Select("FProcessInstID = ?", null, DbUtils.MakeVarCharInParam("", procInstId, 36));
		}

		public DataTable GetAssignmentListDataByActivityInst(string activityInstId)
		{
			return Select("FNodeInstID = ?", null, DbUtils.MakeVarCharInParam("", activityInstId, 36));
		}

		public DataTable GetAssignmentListDataByFilter(string filter)
		{
			return Select(null, filter);
		}

		public DataTable GetAssignmentListDataByFilter(int startIndex, int itemCount, string filter)
		{
			return Page(Select(null, filter), startIndex, itemCount);
		}

		public int GetAssignmentListDataCount()
		{
			return GetAssignmentListDataCountByFilter(null);
		}

		public int GetAssignmentListDataCountByFilter(string filter)
		{
			string sql = "SELECT COUNT(*) FROM T_WF_RunAssignment";
			if (filter != null && filter.Length > 0)
			{
				sql += " WHERE " + filter;
			}
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql), 0);
		}

		#endregion
	}
}
