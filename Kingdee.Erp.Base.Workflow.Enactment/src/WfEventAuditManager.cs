/*
 * Writes workflow run events as rows of T_WF_RunEventLog and reads them back. Each Generate method
 * takes identity fields from a process or activity instance (an activity's process fields come
 * from its container process). It then inserts one row under a new GUID stamped with the current
 * local time, and selects that row again by the GUID to build the matching audit object. The read
 * methods return single rows or DataTables, mostly left-joined to T_WF_RunObject for process
 * creation time and initiator columns; one overload pages in memory over the filtered list.
 * ReceiveEvent sends an event to loaded process handlers, or messages an activity's error
 * subscribers.
 */
using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// WfEventAudit的处理类
	/// </summary>
	public class WfEventAuditManager
	{
		/// <summary>
		/// Every other member is static, so an instance carries no state.
		/// </summary>
		public WfEventAuditManager()
		{
		}

		/// <summary>
		/// 创建一个新的WfEventAudit对象
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="eventType"></param>
		/// <returns></returns>
		internal static WfEventAudit GenerateWfEventAudit(WfExecutionObject obj, EventType eventType)
		{
			// Activity fields stay null for a process, so process-level rows can be told apart by
			// a null FActivityKey.
			string activityKey, activityName, processName, processKey, procMgrName, procMgrVersion;
			// Guid.ToString() gives the 36-character hyphenated form, which fits the 36-length FId
			// parameter used on insert and on every lookup.
			string strId = Guid.NewGuid().ToString();
			if (obj is WfProcess)
			{
				WfProcess process = (WfProcess)obj;
				activityKey = null;
				activityName = null;
				processName = obj.Name;
				processKey = obj.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
			}
			else //instance of Activity
			{
				// Anything that is not a WfProcess is cast to WfActivity; another
				// WfExecutionObject subtype would throw InvalidCastException here.
				WfActivity activity = (WfActivity)obj;
				WfProcess process = activity.Container;
				activityKey = obj.Key;
				activityName = obj.Name;
				processName = process.Name;
				processKey = process.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
			}

			// The ? placeholders bind by position, so the parameter list below must follow this
			// column order exactly.
			string cmdText = @"
						INSERT INTO T_WF_RunEventLog
								(FId, FTimeStamp, FEventType, FActivityKey, FActivityName, 
									FProcessKey, FprocessName, FprocMgrName, FprocMgrVersion)
								VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)
						";

			DbUtils.RunCommand(cmdText,
				DbUtils.MakeVarCharInParam("",strId,36),
				DbUtils.MakeDateTimeInParam("",DateTime.Now),
				DbUtils.MakeNVarCharInParam("",eventType.ToString(),50),
				DbUtils.MakeVarCharInParam("",activityKey,36),
				DbUtils.MakeNVarCharInParam("",activityName,50),
				DbUtils.MakeVarCharInParam("",processKey,36),
				DbUtils.MakeNVarCharInParam("",processName,50),
				DbUtils.MakeNVarCharInParam("",procMgrName,50),
				DbUtils.MakeNVarCharInParam("",procMgrVersion,50));
							
			// The returned object is built from a second query on the stored row; it is null if
			// that row cannot be read back.
			return WfEventAuditManager.GetWfEventAudit(strId);
		}

		/// <summary>
		/// 根据EventAuditId获得一个WfEventAudit对象
		/// </summary>
		/// <param name="eventAuditId"></param>
		/// <returns></returns>
		public static WfEventAudit GetWfEventAudit(string eventAuditId)
		{
			string cmdText = @"
					SELECT * FROM T_WF_RunEventLog
						WHERE FId = ?
				";

			// Only the first row is used, so a missing id yields null rather than an exception.
			DataTable dt;
			DbUtils.RunSelectCommand(cmdText,out dt,
				DbUtils.MakeVarCharInParam("",eventAuditId,36));
			
			if (dt.Rows.Count>0) 
			{
				WfEventAudit result = new WfEventAudit(dt.Rows[0]);
				return result;
			}
			else
			{
				return null;
			}
		}

		
		/// <summary>
		/// 根据EventAuditId获得一条EventAunt的WfDataRow
		/// </summary>
		/// <param name="eventAuditId"></param>
		/// <returns></returns>
		public static DataRow GetWfEventAuditData(string eventAuditId)
		{
			// The outer join keeps an event whose process key has no T_WF_RunObject row; its
			// creation time and initiator columns then come back as DBNull.
			string cmdText = @"
				SELECT A.*, B.FCreationTime AS FProcessCreationTime, FInitiatorId, FInitiatorName
					FROM T_WF_RunEventLog A LEFT OUTER JOIN
							T_WF_RunObject B ON A.FProcessKey = B.FKey
						WHERE A.FId = ?
				";
			DataTable dt;
			DbUtils.RunSelectCommand(cmdText,out dt,
				DbUtils.MakeVarCharInParam("",eventAuditId,36));
			
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0];
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 获取系统中的Event个数
		/// </summary>
		/// <returns></returns>
		public static int GetWfEventAuditListDataCount()
		{
			// This counts every row with no exclusion list and no filter, so it can exceed the row
			// count of GetWfEventAuditListData(filter).
			string cmdText = @"
				SELECT COUNT(*)
					FROM T_WF_RunEventLog
				";
			object count = DbUtils.RunScalarCommand(cmdText);
			return DbUtils.GetInt32Value(count);
		}

		/// <summary>
		/// 根据条件，查找满足条件的记录
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		public static DataTable GetWfEventAuditListData(string filter)
		{
			DataTable dt;
			// Under SQL NULL rules, an event with no matching T_WF_RunObject row has a null
			// FProcessDefId, so NOT IN is not true for it and the row is dropped despite the outer
			// join.
			string cmdText = 
				@"
				SELECT A.*, B.FCreationTime AS FProcessCreationTime, FInitiatorId, FInitiatorName
					FROM T_WF_RunEventLog A 
					LEFT OUTER JOIN	T_WF_RunObject B ON A.FProcessKey = B.FKey
				WHERE B.FProcessDefId NOT IN
					('1D01AB7B-A7CE-4C7E-909C-F72F3987660C',	--离退休一步流程
					'3A533EBB-AAB7-4246-A6C8-120A0FA2F434',		--工辞退一步流程
					'6D93CDFD-2847-4A24-A659-906D85D09EE8',		--返聘一步流程
					'78B8FC89-AA99-40DB-9136-B410CAEAA78A',		--在职转不在职
					'8412217E-BE71-4060-8CBA-3E7C3ECC54F3',		--员工异动一步流程
					'8422B345-52AF-4269-ADA9-60CABEBCAC4F',		--员工辞职一步流程
					'8EF57434-511E-45CB-8C4E-449D89520A00',		--职级变动内置流程
					'962925A7-6243-47DF-82A6-F2A0B82062E6',		--不在职转在职
					'98EB6E50-F6AF-4199-BEAE-EAEA989B29F7',		--借调调出
					'A0676B5B-69F3-44DF-BE8E-AF6409F14254',		--销假一步流程
					'A464FDA9-E10B-4622-8146-A6D3633EB7CE',		--借调调回
					'C6CC3A83-A5B2-4A1D-854C-3E7066E08E47',		--请假一步流程
					'DAD5B618-11E1-4723-A5E9-25CB81397A6C'		--转正一步流程
					)
				";
			// The filter is appended verbatim as SQL after AND; null or empty adds nothing.
			// Example: "A.FEventType = 'ProcessCreated'" yields "...) AND A.FEventType =
			// 'ProcessCreated' ORDER BY A.FTimeStamp DESC".
			if (filter != null && filter.Length > 0)
			{
				cmdText += " AND " + filter;
			}
			// The ORDER BY must come after the filter text, so newest events come first and paging
			// callers see a stable newest-first order.
			cmdText += " ORDER BY A.FTimeStamp DESC";
			DbUtils.RunSelectCommand(cmdText,out dt);
			return dt;
		}
		
		
		
		/// <summary>
		/// 获取最前面的若干个数据
		/// </summary>
		/// <param name="maxReturn">返回结果集合最大值</param>
		/// <returns>最新的若干条审计记录</returns>
		public static DataTable GetWfEventAuditListData(int maxReturn)
		{
			DataTable dt;
			string cmdText = @"
				SELECT TOP @MaxReturn A.*, B.FCreationTime AS FProcessCreationTime, FInitiatorId, FInitiatorName
					FROM T_WF_RunEventLog A LEFT OUTER JOIN
							T_WF_RunObject B ON A.FProcessKey = B.FKey
						ORDER BY A.FTimeStamp DESC
				";
			// maxReturn is an int, so the replacement is always numeric text; for example 20 turns
			// the query into SELECT TOP 20 ..., newest first.
			cmdText = cmdText.Replace("@MaxReturn",maxReturn.ToString());

			DbUtils.RunSelectCommand(cmdText,out dt);
			return dt;
		}

		/// <summary>
		/// 根据条件，查找满足条件的记录
		/// </summary>
		/// <param name="filter">过滤条件</param>
		/// <returns></returns>
		public static DataTable GetWfEventAuditListData(int startIndex,int itemCount, string filter)
		{
			// The whole filtered, newest-first list is loaded, and one page is then copied out of
			// it in memory.
			DataTable dt = GetWfEventAuditListData(filter);

			// Clone copies the columns and constraints but no rows, so an empty page still has the
			// full schema.
			DataTable theRestDt = dt.Clone();

			// Example: startIndex 10 and itemCount 5 give end 15 and copy rows 10 to 14; if only
			// 12 rows exist, rows 10 and 11 are copied, and a start at or past the count returns
			// an empty table.
			int end = startIndex + itemCount;
			for (int i=startIndex;i<dt.Rows.Count &&i < end;i++ )
			{
				DataRow row = theRestDt.NewRow();
				// A DataRow belongs to one table, so values are copied into a new row of theRestDt
				// instead of adding the source row.
				row.ItemArray = dt.Rows[i].ItemArray;
				theRestDt.Rows.Add(row);
			}
			return theRestDt;

		}
	

		/// <summary>
		/// 获取指定流程实例下所有的审计记录
		/// </summary>
		/// <param name="procInstKey">流程实例键</param>
		/// <returns></returns>
		public static DataTable GetWfEventAuditListDataByProcInst(string procInstKey)
		{
			// There is no exclusion list and no ORDER BY here, so row order is whatever the
			// database returns.
			DataTable dt;
			string cmdText = @"
				SELECT A.*, B.FCreationTime AS FProcessCreationTime, FInitiatorId, FInitiatorName
					FROM T_WF_RunEventLog A LEFT OUTER JOIN
							T_WF_RunObject B ON A.FProcessKey = B.FKey
							WHERE FProcessKey = ?
				";
			DbUtils.RunSelectCommand(cmdText,out dt,
				DbUtils.MakeVarCharInParam("FProcessKey",procInstKey,36));
			return dt;

		}

		/// <summary>
		/// 获取指定活动实例下所有的审计记录
		/// </summary>
		/// <param name="procInstKey">活动实例键</param>
		/// <returns></returns>
		public static DataTable GetWfEventAuditListDataByActivityInst(string procInstKey)
		{
			// Despite its name, procInstKey is matched against FActivityKey, returning every event
			// logged for that activity instance.
			DataTable dt;
			string cmdText = @"
				SELECT A.*, B.FCreationTime AS FProcessCreationTime, FInitiatorId, FInitiatorName
					FROM T_WF_RunEventLog A LEFT OUTER JOIN
							T_WF_RunObject B ON A.FProcessKey = B.FKey
							WHERE FActivityKey = ?
				";
			DbUtils.RunSelectCommand(cmdText,out dt,
				DbUtils.MakeVarCharInParam("FActivityKey",procInstKey,36));
			return dt;
		}

		/// <summary>
		/// 创建一个新的WfEventAudit对象
		/// </summary>
		/// <param name="parentActivity"></param>
		/// <param name="process"></param>
		/// <returns></returns>
		internal static WfCreateProcessEventAudit GenerateProcessCreateEventAudit(WfActivity parentActivity,WfProcess process)
		{
			// Only process is required; parentActivity may be null for a top-level process.
			if(process == null)
				throw new ArgumentNullException("process");
			string activityKey, activityName, processName, processKey, procMgrName, procMgrVersion;
			string pActivityKey,pProcessName,pProcessKey,pProcMgrName,pProcMgrVersion;
			string strId = Guid.NewGuid().ToString();
			// The timestamp is taken once and reused for the insert.
			DateTime timeStamp = DateTime.Now;
			// A creation event is process-level, so the activity columns are always null.
			activityKey = null;
			activityName = null;
			processName = process.Name;
			processKey = process.Key;
			procMgrName = process.Manager.Name;
			procMgrVersion = process.Manager.Version;
			// With a parent, the FP columns record the parent activity and its container process,
			// linking a subprocess to the activity that started it.
			if(parentActivity != null)
			{
				WfProcess pProcess = parentActivity.Container;
				pActivityKey = parentActivity.Key;
				pProcessKey = pProcess.Key;
				pProcessName = pProcess.Name;
				pProcMgrName = pProcess.Manager.Name;
				pProcMgrVersion = pProcess.Manager.Version;
			}
			else
			{
				pActivityKey = null;
				pProcessKey = null;
				pProcessName = null;
				pProcMgrName = null;
				pProcMgrVersion = null;
			}

			string cmdText = @"
						INSERT INTO T_WF_RunEventLog
								(FId, FTimeStamp, FEventType, FActivityKey, FActivityName, 
									FProcessKey, FprocessName, FprocMgrName, FprocMgrVersion, 
									FPActivityKey, FPProcessKey, FPProcessName, FPProcMgrName, 
									FPProcMgrVersion)
								VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
						";
			
			// The event type is fixed to ProcessCreated; values bind by position to the fourteen
			// placeholders in column order.
			DbUtils.RunCommand(cmdText,
				DbUtils.MakeVarCharInParam("",strId,36),
				DbUtils.MakeDateTimeInParam("",timeStamp),
				DbUtils.MakeNVarCharInParam("",EventType.ProcessCreated.ToString(),50),
				DbUtils.MakeVarCharInParam("",activityKey,36),
				DbUtils.MakeNVarCharInParam("",activityName,50),
				DbUtils.MakeVarCharInParam("",processKey,36),
				DbUtils.MakeNVarCharInParam("",processName,50),
				DbUtils.MakeNVarCharInParam("",procMgrName,50),
				DbUtils.MakeNVarCharInParam("",procMgrVersion,50),
				DbUtils.MakeNVarCharInParam("",pActivityKey,36),
				DbUtils.MakeNVarCharInParam("",pProcessKey,36),
				DbUtils.MakeNVarCharInParam("",pProcessName,50),
				DbUtils.MakeNVarCharInParam("",pProcMgrName,50),
				DbUtils.MakeNVarCharInParam("",pProcMgrVersion,50));

			// An explicit column list is read back, not SELECT *, and WfCreateProcessEventAudit is
			// built from these columns.
			string cmd = @"
					SELECT FId,FEventType,FTimeStamp,FActivityKey,FActivityName,FProcessKey,FprocessName,
                           FprocMgrName,FprocMgrVersion,FPActivityKey,FActivityName,FPProcessKey,
                           FPProcessName,FPProcMgrName,FPProcMgrVersion
                        FROM T_WF_RunEventLog
						  WHERE FId = ?
				";

			DataTable dt;
			DbUtils.RunSelectCommand(cmd,out dt,
				DbUtils.MakeVarCharInParam("",strId,36));
			
			if(dt.Rows.Count > 0)
			{
				WfCreateProcessEventAudit audit =  new WfCreateProcessEventAudit(dt.Rows[0]);
				// The table is disposed once the audit object has been built from its row.
				dt.Dispose();
				dt = null;
				return audit;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// The event type follows from the object kind: ProcessStateChanged for a process,
		/// ActivityStateChanged for an activity. oldState and newState are stored as given in
		/// FOldState and FNewState.
		/// </summary>
		internal static WfStateEventAudit GenerateStateEventAudit(WfExecutionObject obj,string oldState,string newState)
		{
			string activityKey;
			string activityName;
			string processName;
			string processKey;
			string procMgrName;
			string procMgrVersion;
			EventType eventType;
			string strId = Guid.NewGuid().ToString();
			if (obj is WfProcess) 
			{
				WfProcess process = (WfProcess)obj;
				activityKey = null;
				activityName = null;
				processName = obj.Name;
				processKey = obj.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
				eventType = EventType.ProcessStateChanged;
			}
			else //instance of Activity
			{
				WfActivity activity = (WfActivity)obj;
				WfProcess process = activity.Container;
				activityKey = obj.Key;
				activityName = obj.Name;
				processName = process.Name;
				processKey = process.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
				eventType = EventType.ActivityStateChanged;
			}

			string cmdText = @"
						INSERT INTO T_WF_RunEventLog
								(FId, FTimeStamp, FEventType, FActivityKey, FActivityName, 
									FProcessKey, FprocessName, FprocMgrName, FprocMgrVersion, 
									FOldState, FNewState)
								VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
						";
			// Values bind by position, following the column list above.
			DbUtils.RunCommand(cmdText,
				DbUtils.MakeVarCharInParam("FId",strId,36),
				DbUtils.MakeDateTimeInParam("FTimeStamp",DateTime.Now),
				DbUtils.MakeNVarCharInParam("FEventType",eventType.ToString(),50),
				DbUtils.MakeVarCharInParam("FActivityKey",activityKey,36),
				DbUtils.MakeNVarCharInParam("",activityName,50),
				DbUtils.MakeVarCharInParam("",processKey,36),
				DbUtils.MakeNVarCharInParam("",processName,50),
				DbUtils.MakeNVarCharInParam("",procMgrName,50),
				DbUtils.MakeNVarCharInParam("",procMgrVersion,50),
				DbUtils.MakeNVarCharInParam("",oldState,50),
				DbUtils.MakeNVarCharInParam("",newState,50));

			string cmd = @"
					SELECT * FROM T_WF_RunEventLog
						WHERE FId = ?
				";
			DataTable dt;
			DbUtils.RunSelectCommand(cmd,out dt,
				DbUtils.MakeVarCharInParam("",strId,36));
			
			if (dt.Rows.Count>0) 
			{
				WfStateEventAudit result =  new WfStateEventAudit(dt.Rows[0]);
				return result;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 生成上下文数据修改事件的审计记录
		/// </summary>
		/// <param name="obj">流程实例或活动实例</param>
		/// <param name="oldData">操作前相关数据</param>
		/// <param name="newData">操作后相关数据</param>
		/// <param name="eventType"></param>
		/// <returns></returns>
		public static WfDataEventAudit GenerateDataEventAudit(WfExecutionObject obj,System.Collections.Hashtable oldData,
							System.Collections.Hashtable newData,EventType eventType)
		{
			// Only the three context or result change event types are accepted; any other value
			// throws before anything is written.
			if(obj == null)
				throw new ArgumentNullException("obj");
			if(eventType != EventType.ActivityContextChanged
				&& eventType != EventType.ActivityResultChanged
				&& eventType != EventType.ProcessContextChanged)
				throw new ArgumentOutOfRangeException("eventType",eventType,"eventType must is one of follow: ActivityContextChanged, ActivityResultChanged, ProcessContextChanged.");
			string activityKey;
			string activityName;
			string processName;
			string processKey;
			string procMgrName;
			string procMgrVersion;
			string strId = Guid.NewGuid().ToString();
			if (obj is WfProcess) 
			{
				WfProcess process = (WfProcess)obj;
				activityKey = null;
				activityName = null;
				processName = obj.Name;
				processKey = obj.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
			}
			else //instance of Activity
			{
				WfActivity activity = (WfActivity)obj;
				WfProcess process = activity.Container;
				activityKey = obj.Key;
				activityName = obj.Name;
				processName = process.Name;
				processKey = process.Key;
				procMgrName = process.Manager.Name;
				procMgrVersion = process.Manager.Version;
			}

			// Both hashtables are turned into byte arrays by WfRelevantDataManager and stored as
			// long binary in FOldData and FNewData, so reading them back needs that same
			// serialization.
			byte[] oldBytes = WfRelevantDataManager.SerializedData(oldData);
			byte[] newBytes = WfRelevantDataManager.SerializedData(newData);
			string cmdText = @"
						INSERT INTO T_WF_RunEventLog
								(FId, FTimeStamp, FEventType, FActivityKey, FActivityName, 
									FProcessKey, FprocessName, FprocMgrName, FprocMgrVersion, 
									FOldData, FNewData)
								VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
						";
			// Values bind by position, ending with the two binary parameters for FOldData and
			// FNewData.
			DbUtils.RunCommand(cmdText,
				DbUtils.MakeVarCharInParam("FId",strId,36),
				DbUtils.MakeDateTimeInParam("",DateTime.Now),
				DbUtils.MakeNVarCharInParam("",eventType.ToString(),50),
				DbUtils.MakeVarCharInParam("",activityKey,36),
				DbUtils.MakeNVarCharInParam("",activityName,50),
				DbUtils.MakeVarCharInParam("",processKey,36),
				DbUtils.MakeNVarCharInParam("",processName,50),
				DbUtils.MakeNVarCharInParam("",procMgrName,50),
				DbUtils.MakeNVarCharInParam("",procMgrVersion,50),
				DbUtils.MakeLongVarBinaryInParam("",oldBytes),
				DbUtils.MakeLongVarBinaryInParam("",newBytes));

			string cmd = @"
					SELECT * FROM T_WF_RunEventLog
						WHERE FId = ?
				";
			DataTable dt;
			DbUtils.RunSelectCommand(cmd,out dt,
				DbUtils.MakeVarCharInParam("",strId,36));
			
			if (dt.Rows.Count>0) 
			{
				WfDataEventAudit result = new WfDataEventAudit(dt.Rows[0]);
				return result;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// activity, oldResource and newResource must all be non-null, because their Key, Name and
		/// Container members are read with no checks.
		/// </summary>
		public static WfAssignmentEventAudit GenerateAssignmentEventAudit(WfActivity activity,WfResource oldResource,WfResource newResource)
		{
			string activityKey;
			string activityName;
			string processName;
			string processKey;
			string procMgrName;
			string procMgrVersion;
			EventType eventType;
			string strId = Guid.NewGuid().ToString();
			string oldResourceKey;
			string oldResourceName;
			string newResourceKey;
			string newResourceName;
			string cmdText = @"
						INSERT INTO T_WF_RunEventLog
								(FId, FTimeStamp, FEventType, FActivityKey, FActivityName, 
									FProcessKey, FprocessName, FprocMgrName, FprocMgrVersion, 
									FOldResourceKey, FNewResourceKey, FOldResourceName, 
									FNewResourceName)
								VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
						";
			// The event type is always ActivityAssigmentChanged; the old and new resource keys and
			// names are stored side by side for the reassignment.
			eventType = EventType.ActivityAssigmentChanged;
			WfProcess process = activity.Container;
			activityKey = activity.Key;
			activityName = activity.Name;
			processName = process.Name;
			processKey = process.Key;
			procMgrName = process.Manager.Name;
			procMgrVersion = process.Manager.Version;
			oldResourceKey = oldResource.Key;
			oldResourceName = oldResource.Name;
			newResourceKey = newResource.Key;
			newResourceName = newResource.Name;

			// Names are given to each parameter, but the ? placeholders still bind by position, so
			// the order must match the column list.
			DbUtils.RunCommand(cmdText,
				DbUtils.MakeVarCharInParam("FId",strId,36),
				DbUtils.MakeDateTimeInParam("FTimeStamp",DateTime.Now),
				DbUtils.MakeNVarCharInParam("FEventType",eventType.ToString(),50),
				DbUtils.MakeVarCharInParam("FActivityKey",activityKey,36),
				DbUtils.MakeNVarCharInParam("FActivityName",activityName,50),
				DbUtils.MakeVarCharInParam("FProcessKey",processKey,36),
				DbUtils.MakeNVarCharInParam("FprocessName",processName,50),
				DbUtils.MakeNVarCharInParam("FprocMgrName",procMgrName,50),
				DbUtils.MakeNVarCharInParam("FprocMgrVersion",procMgrVersion,50),
				DbUtils.MakeVarCharInParam("FOldResourceKey",oldResourceKey,36),
				DbUtils.MakeVarCharInParam("FNewResourceKey",newResourceKey,36),
				DbUtils.MakeNVarCharInParam("FOldResourceName",oldResourceName,50),
				DbUtils.MakeNVarCharInParam("FNewResourceName",newResourceName,50));

			string cmd = @"
					SELECT * FROM T_WF_RunEventLog
						WHERE FId = ?
				";
			DataTable dt;
			DbUtils.RunSelectCommand(cmd,out dt,
				DbUtils.MakeVarCharInParam("",strId,36));
			
			if (dt.Rows.Count>0) 
			{
				WfAssignmentEventAudit result = new WfAssignmentEventAudit(dt.Rows[0]);
				return result;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// With no activity instance in the context, this dispatches to the process handlers.
		/// Otherwise it acts only on ProcessException, sending messages to the activity's error
		/// subscribers; every other event type does nothing for an activity.
		/// </summary>
		public static void ReceiveEvent(EventType eventType,WfContext context, string errMsg)
		{
			// A new loader is created on each call, so handlers are looked up again for every
			// event.
			WfEventHandlerLoader loader= new WfEventHandlerLoader();
			if (context.ActivityInstance == null)
			{
				WfProcess processInstance = context.ProcessInstance;
				// Handlers are looked up by the process definition id and the event type together.
				IWfEventHandler[] handlers = loader.GetEventHandlerArray(processInstance._processDefId,eventType);
				foreach (IWfEventHandler handler in handlers)
				{
					// Each handler gets a fresh WfContext built from the process instance alone,
					// not the caller's context, and errMsg is not passed in this branch.
					handler.ReceiveEvent(new WfContext(processInstance));
				}
			}
			else
			{
               if(eventType == EventType.ProcessException) 
				{
					//发送消息给指定人员
					Activity activityDef = context.ActivityInstance.Definition;
					foreach(EventSubscriberInfo subscriberInfo in activityDef.ErrorEventSubscribers ) 
					{
						// Each subscriber gets a resource-formatted string, its own description
						// joined to errMsg with an HTML line break, and the activity instance's
						// priority.
						WorkflowRuntime.Adapter.SendMessage(subscriberInfo.EmployeeId,
							WorkflowRuntime.FormatResourceString("活动发生异常","011002024251"),
							subscriberInfo.Description + "<br>" + errMsg,
							context.ActivityInstance.Priority);
					
					}
				}
			}
		}
	}
}
