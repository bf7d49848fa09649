/*
 * Registers and removes runtime event handlers for workflow process definitions by inserting rows
 * into, and deleting rows from, T_WF_RunEventHanlder. A registration first checks its arguments,
 * then confirms through DefinitionManager that the process definition (and the activity, when
 * given) exists. Next it checks that the handler location resolves to a type implementing
 * IWfEventHandler, and only then inserts a row under a new Guid. The caller keeps that Guid and
 * passes it to UnRegisteEventHandler to delete the row.
 */
using System;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;
using System.Reflection;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 事件处理注册功能设计
	/// </summary>
	public sealed class WfEventHandlerRegister
	{
		public WfEventHandlerRegister()
		{
		}
		
		/// <summary>
		/// 应用程序运行的过程中注册事件处理实例
		/// </summary>
		/// <param name="processDefId">流程定义内部标识符</param>
		/// <param name="eventType">事件类型</param>
		/// <param name="eventHandlerLocatoin">事件处理类型完整名称</param>
		/// <returns>事件处理实例内部标识符</returns>
		public Guid RegisteEventHandler(string processDefId,
			EventType eventType, string eventHandlerLocatoin)
		{
			// Null checks run before the length checks, so a null argument fails with
			// ArgumentNullException rather than a NullReferenceException from Length.
			if (processDefId == null)
				throw new ArgumentNullException("processDefId");
			if (eventHandlerLocatoin == null)
				throw new ArgumentNullException("eventHandlerLocatoin");
			if (processDefId.Length == 0)
				throw new ArgumentException("processDefId");
			if (eventHandlerLocatoin.Length == 0)
				throw new ArgumentException("eventHandlerLocatoin");

			// An unknown definition is reported before the handler location is looked at, so no
			// assembly is loaded for it.
			if (VerifyProcessDef(processDefId) == false)
				throw new InvalidProcessDefinition();
			
			// A false result and the ArgumentException that VerifyEvenHandler throws for more than
			// one comma both end as the same ArgumentException naming eventHandlerLocatoin. Other
			// exception types, such as those Assembly.LoadFrom raises for a missing file, are not
			// caught.
			try
			{				
				if (VerifyEvenHandler(eventHandlerLocatoin) == false)
					throw new ArgumentException("eventHandlerLocatoin");
			}
			catch (ArgumentException)
			{
				throw new ArgumentException("eventHandlerLocatoin");
			}

			// A null activityDefId stores a process-level registration with no activity.
			return StoreEventHanlderInfoToDB(processDefId, null, eventHandlerLocatoin, eventType.ToString());
		}
		
		/// <summary>
		/// 在应用程序运行的过程中注册事件处理实例 
		/// </summary>
		/// <param name="processDefId">流程定义内部标识符</param>
		/// <param name="activityDefId">活动定义内部标识符</param>
		/// <param name="eventType">事件类型</param>
		/// <param name="eventHandlerLocatoin">事件处理类型完整名称</param>
		/// <returns>事件处理实例内部标识符</returns>
		public Guid RegisteEventHandler(string processDefId, string activityDefId, 
			EventType eventType, string eventHandlerLocatoin)
		{
			// Only a null activityDefId falls back to the process-level overload; an empty string
			// is treated as an activity id and checked against the definition.
			if (activityDefId == null)
				return RegisteEventHandler(processDefId, eventType, eventHandlerLocatoin);
			if (processDefId == null)
				throw new ArgumentNullException("processDefId");
			if (eventHandlerLocatoin == null)
				throw new ArgumentNullException("eventHandlerLocatoin");
			if (processDefId.Length == 0)
				throw new ArgumentException("processDefId");
			if (eventHandlerLocatoin.Length == 0)
				throw new ArgumentException("eventHandlerLocatoin");

			// Fails when either the process definition or the named activity within it cannot be
			// found.
			if (VerifyProcessDefAndActivityDef(processDefId, activityDefId) == false)
				throw new InvalidProcessDefinition();
			
			try
			{				
				if (VerifyEvenHandler(eventHandlerLocatoin) == false)
					throw new ArgumentException("eventHandlerLocatoin");
			}
			catch (ArgumentException)
			{
				throw new ArgumentException("eventHandlerLocatoin");
			}

			return StoreEventHanlderInfoToDB(processDefId, activityDefId, eventHandlerLocatoin, eventType.ToString());
		}
		
		/// <summary>
		/// 在应用程序运行的过程中解除事件处理实例
		/// </summary>
		/// <param name="eventHanlderId">事件处理实例内部标识符</param>
		public void UnRegisteEventHandler(Guid eventHanlderId)
		{
			RemoveEventHanlderFromDB(eventHanlderId);
		}
		
		/// <summary>
		/// 将注册的事件处理实例存放到数据库表中
		/// </summary>
		/// <param name="processDefId">流程定义内部标识符</param>
		/// <param name="activityDefId">活动定义内部标识符</param>
		/// <param name="eventHandlerLocatoin">事件处理类型完整名称</param>
		/// <param name="eventType">事件类型</param>
		/// <returns>事件处理实例内部标识符</returns>
		private Guid StoreEventHanlderInfoToDB(string processDefId,
			string activityDefId, string eventHandlerLocatoin, string eventType)
		{
			// Every call makes a new id and no duplicate check is made, so registering the same
			// handler twice stores two rows, each removed on its own.
			Guid id = Guid.NewGuid();
			string typeFullName;
			string assemblyName;
			// The location is read as "assembly,type", with the assembly first. This is the
			// reverse of the "type, assembly" order that Type.GetType expects. For
			// "Handlers.dll,My.Handler", assemblyName is "Handlers.dll" and typeFullName is
			// "My.Handler". Without a comma, or when Type.GetType resolves the whole string, the
			// whole string is the type name and the assembly column stays null.
			if (eventHandlerLocatoin.IndexOf(",") >= 0 && Type.GetType(eventHandlerLocatoin) == null)
			{
			    // VerifyEvenHandler has already thrown for this same location when it has more
			    // than two comma-separated parts, so parts holds exactly two entries here.
			    string[] parts = eventHandlerLocatoin.Split(',');
				assemblyName = parts[0];
				typeFullName = parts[1];
			}
			else
			{
				assemblyName = null;
				typeFullName = eventHandlerLocatoin;
			}


			string sql = "\r\n\t\t\t\t\tINSERT INTO T_WF_RunEventHanlder\r\n\t\t\t\t\t\t(FId, FFullName, FAssemblyName, FProcessDefHashCode, FProcessDefId, \r\n\t\t\t\t\t\tFActivityDefId, FEventType, FCreationTime)\r\n\t\t\t\t\t\t\tVALUES (@FId, @FFullName, @FAssemblyName, @FProcessDefHashCode, \r\n\t\t\t\t\t\t\t@FProcessDefId, @FActivityDefId, @FEventType, @FCreationTime)\r\n\t\t\t\t\t";
			// The Guid is stored as its 36-character hyphenated string, matching the varchar size
			// given.
			DbUtils.RunCommand(sql,
				DbUtils.MakeVarCharInParam("FId", id.ToString(), 36),
				DbUtils.MakeNVarCharInParam("FFullName", typeFullName, 500),
				DbUtils.MakeNVarCharInParam("FAssemblyName", assemblyName, 100),
				DbUtils.MakeInt32InParam("FProcessDefHashCode", -1),
				DbUtils.MakeVarCharInParam("FProcessDefId", processDefId, 36),
				DbUtils.MakeVarCharInParam("FActivityDefId", activityDefId, 36),
				DbUtils.MakeNVarCharInParam("FEventType", eventType, 500),
				DbUtils.MakeDateTimeInParam("FCreationTime", DateTime.Now));
			return id;
		}
		/// <summary>
		/// 从数据库表中删除事件处理实例
		/// </summary>
		/// <param name="eventHanlderId">事件处理实例内部标识符</param>
		private void RemoveEventHanlderFromDB(Guid eventHanlderId)
		{
			// Rows are matched only on FId, the id returned at registration.
			string sql = "\r\n\t\t\t\t\tDELETE FROM T_WF_RunEventHanlder\r\n\t\t\t\t\t\tWHERE FId = ?\r\n\t\t\t\t\t";
			DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("FId", eventHanlderId.ToString(), 36));
		}

		#region Verify

		/// <summary>
		/// 检查传入流程定义内部标识符是否有效
		/// </summary>
		/// <param name="processDefId">流程定义内部标识符</param>
		/// <returns>有效则为true，否则为false</returns>
		private bool VerifyProcessDef(string processDefId)
		{
			// Valid means only that DefinitionManager returns a definition for the id; nothing
			// more is checked.
			Process processDef = DefinitionManager.GetProcessDefinition(processDefId);
			return (processDef != null);
		}

		/// <summary>
		/// 检查传入流程定义内部标识符和活动内部标识符是否有效
		/// </summary>
		/// <param name="processDefId">流程定义内部标识符</param>
		/// <param name="activityDefId">活动定义内部标识符</param>
		/// <returns>有效则为true，否则为false</returns>
		private bool VerifyProcessDefAndActivityDef(string processDefId, string activityDefId)
		{
			Process processDef = DefinitionManager.GetProcessDefinition(processDefId);
			if (processDef != null)
			{
				Activity activity = processDef.GetActivity(activityDefId);
				return (activity != null);
			}
			return false;
		}

		/// <summary>
		/// 检查传入事件处理类型完整名称是否有效
		/// </summary>
		/// <param name="assemblyName">事件处理类型完整名称</param>
		/// <returns>有效则为true，否则为false</returns>
		public bool VerifyEvenHandler(string assemblyName)
		{
		    // The whole string is first tried as a name Type.GetType can resolve, such as
		    // "Namespace.Type, AssemblyName". Only when that fails and a comma is present is it
		    // read as "assemblyPath,typeName". For "Handlers.dll,My.Handler", LoadFrom loads
		    // Handlers.dll and GetType looks up My.Handler.
		    Type type = Type.GetType(assemblyName);
			if (type == null && assemblyName.IndexOf(",") >= 0)
			{
				string[] parts = assemblyName.Split(',');
				if (parts.Length != 2)
					throw new ArgumentException("location");
				
				Assembly asm = Assembly.LoadFrom(parts[0]);
				type = asm.GetType(parts[1]);
			}
		    // A location that resolves to no type, or to a type without IWfEventHandler among its
		    // interfaces (matched by full name), gives false.
		    return (type != null && type.GetInterface(typeof (IWfEventHandler).FullName) != null);
		}
		#endregion
	} 
}
