/*
 * Stores a workflow process instance's context Hashtable as a binary blob in the FContextData
 * column of T_WF_RunObject, keyed by the instance id in FKey, and converts Hashtables and
 * DataTables to and from bytes with BinaryFormatter. Writing runs SetContext(Hashtable) →
 * SerializedData → SetContext(bytes) → UPDATE. Reading runs GetContext → GetContextData → SELECT →
 * DeserializedData, where a nested binder limits which types may be rebuilt. The nested
 * ProcessInstInfo and ActivityInstInfo classes wrap a WfProcess or WfActivity and expose read-only
 * facts about it, such as initiator, coordinator, performer and state flags, looking people and
 * organisations up through WorkflowRuntime.Adapter.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    /// <summary>
    /// 相关资料管理器。
    /// </summary>
    public class WfRelevantDataManager
    {       
        /// <summary>
        /// 初始化一个相关资料管理器实例。
        /// </summary>
        public WfRelevantDataManager()
        { }

        #region 操作数据相关

        /// <summary>
        /// Serializes the whole table and overwrites the stored blob, with nothing merged into the
        /// previous context. A caller that changes one key must read the table with GetContext,
        /// edit it and write the full table back. A null table throws ArgumentNullException before
        /// any database call.
        /// </summary>
        internal static void SetContext(string procInstId, Hashtable context)
        {
            // 序列化 Hashtable
            byte[] contextData = SerializedData(context);

            SetContext(procInstId, contextData);
        }

		/// <summary>
		/// 获取环境上下文数据。
		/// </summary>
		/// <param name="procInstId">流程实例ID</param>
		/// <returns>环境上下文数据</returns>
        public static Hashtable GetContext(string procInstId)
        {
            // Null here means that no context is stored, because a missing row and a NULL column
            // both come back as null. It does not stand for an empty table.
            byte[] contextData = GetContextData(procInstId);

            if (contextData == null)
                return null;

            Hashtable context;
            // Rebuilds through the restricted binder, and the out overload then casts the result.
            // A blob whose root is anything other than a Hashtable throws at that cast.
            DeserializedData(contextData, out context); // 还原 Hashtable

            return context;
        }

        internal static void SetContext(string procInstId, byte[] contextData)
        {
            // Only updates an existing row. If no row has this FKey, zero rows change and the
            // context is not stored, since nothing here inserts the row.
            string sql = @"
						UPDATE T_WF_RunObject
							SET FContextData = ?
								WHERE (FKey = ?)
						";
            // The ? placeholders are filled by position, so the blob parameter must stay before
            // the key parameter to match SET and then WHERE. The key is sent as a VARCHAR of size
            // 36, the same size GetContextData uses.
            DbUtils.RunCommand(sql,
                DbUtils.MakeLongVarBinaryInParam("", contextData),
                DbUtils.MakeVarCharInParam("", procInstId, 36));

        }

		/// <summary>
		/// 获取环境上下文的序列化数据。
		/// </summary>
		/// <param name="procInstId">流程实例ID</param>
		/// <returns>环境上下文的序列化数据</returns>
        public static byte[] GetContextData(string procInstId)
        {
            byte[] contextData;
            string sql = "SELECT FContextData FROM T_WF_RunObject WHERE (FKey = ?)";
            object value = DbUtils.RunScalarCommand(sql,
                DbUtils.MakeVarCharInParam("", procInstId, 36));

            // Two outcomes count as no data: null, which comes back when no row matched, and
            // DBNull.Value, which comes back when the column is NULL. Both return null instead of
            // an empty array.
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            // Converts the raw scalar returned by the provider into a byte array.
            contextData = DbUtils.GetBinaryValue(value);
            return contextData;
        }

        #endregion

        #region 序列化、还原
		/// <summary>
		/// 将DataTable序列化为 byte[].
		/// </summary>
		/// <param name="data">要序列化的DataTable</param>
		/// <returns>结果byte[]</returns>
        public static byte[] SerializedData(DataTable data)
        {
            return SerializedDataInternal(data);
        }

        /// <summary>
        /// 序列化Hashtable为 byte[]
        /// </summary>
        /// <param name="data">输入Hashtable</param>
        /// <returns>对应byte[]</returns>
        public static byte[] SerializedData(Hashtable data)
        {
            return SerializedDataInternal(data);
        }
        
        /// <summary>
        /// Shared by both typed overloads, so from outside only a Hashtable or a DataTable reaches
        /// it. The formatter writes the full object graph, so every object stored inside must be
        /// serializable or Serialize throws.
        /// </summary>
        private static byte[] SerializedDataInternal(object data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            #region 序列化过程
            byte[] datainByte;

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream mem = new MemoryStream();

            formatter.Serialize(mem, data);

            // ToArray copies only the bytes actually written and not the stream's spare capacity.
            // The array stays valid after the stream is closed.
            datainByte = mem.ToArray();
            mem.Close();
            #endregion

            return datainByte;
        }

        /// <summary>
        /// 序列化 Hashtable/DataTable 为 Stream
        /// </summary>
        /// <param name="data">Hashtable/DataTable</param>
        /// <param name="dataStream">Stream</param>
        public static void SerializedData(Object data, out Stream dataStream)
        {

            // Follows the same null rule as the byte[] path, but the stream is handed to the
            // caller still open. The caller owns it and must dispose it.
            if (data == null)
                throw new ArgumentNullException("data");

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream mem = new MemoryStream();

            formatter.Serialize(mem, data);
            // Rewinds after writing. Without this, a reader would start at the end of the stream
            // and see no data.
            mem.Position = 0;
            dataStream = mem;
        }

        /// <summary>
        /// 反序列化 byte[] 为对应对象
        /// </summary>
        /// <param name="value">byte[]</param>
        /// <returns>返回实际的对象</returns>
        public static object DeserializedData(byte[] value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder is asked about every type name in the stream, not just the root. The
            // whole graph must therefore consist of permitted types, and one disallowed type
            // anywhere makes Deserialize throw SerializationException.
            formatter.Binder = new ContextDataBinder();
            // A null array makes the MemoryStream constructor throw ArgumentNullException before
            // any deserializing starts.
            MemoryStream mem = new MemoryStream(value);

            return formatter.Deserialize(mem);
        }

        /// <summary>
        /// 只还原上下文数据所存的类型（基本类型、字符串、日期、Guid、DBNull、Hashtable、ArrayList 与本程序集的类型），其余类型拒绝还原
        /// </summary>
        private sealed class ContextDataBinder : System.Runtime.Serialization.SerializationBinder
        {
            // DBNull 经 UnitySerializationHolder 还原
            private static readonly Type[] _systemTypes = { typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan),
                typeof(Guid), Type.GetType("System.UnitySerializationHolder"), typeof(Hashtable), typeof(ArrayList) };

            /// <summary>
            /// Looks a type up only in the core library (assembly simple name mscorlib) or in this
            /// class's own assembly; any other assembly yields null and is rejected. A resolved
            /// type passes if it lives in the own assembly, is primitive or an interface, or
            /// appears in _systemTypes. For example, System.Int32 from mscorlib resolves to int,
            /// which is primitive and passes. System.Collections.Hashtable passes through the list.
            /// System.Collections.Queue resolves but matches none of these, so it throws.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // AssemblyName parses the full display name, so version, culture and public key
                // token are ignored. Only the simple name is compared.
                string name = new System.Reflection.AssemblyName(assemblyName).Name;
                System.Reflection.Assembly own = typeof(ContextDataBinder).Assembly;
                Type type = name == "mscorlib" ? typeof(object).Assembly.GetType(typeName) : name == own.GetName().Name ? own.GetType(typeName) : null;
                if (type == null || (type.Assembly != own && !type.IsPrimitive && !type.IsInterface && Array.IndexOf(_systemTypes, type) < 0))
                    throw new System.Runtime.Serialization.SerializationException("不允许还原的类型：" + typeName);
                return type;
            }
        }

        /// <summary>
        /// 反序列化 byte[] 为 Hashtable
        /// </summary>
        /// <param name="value">byte[]</param>
        /// <param name="targetValue">Hashtable</param>
        public static void DeserializedData(byte[] value, out Hashtable targetValue)
        {
            targetValue = (Hashtable)DeserializedData(value);
        }

        #endregion 
        
        #region 参与者有关的数据
        /// <summary>
        /// 流程实例信息。
        /// </summary>
        public class ProcessInstInfo
        {
            /// <summary>
            /// The wrapped process instance, set once in the constructor. Every property reads from
            /// it on demand, so values reflect the process at the time of the call.
            /// </summary>
            private WfProcess _procInst;

            internal ProcessInstInfo(WfProcess procInst)
            {
                _procInst = procInst;
            }   
            /// <summary>
            /// 是否已经超期。
            /// </summary>
            public bool IsExpired
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 总的可用时间。
			/// </summary>
            public double Duration
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 已用时间。
			/// </summary>
            public double ElapsedTime
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 优先级。
			/// </summary>
            public int Priority
            {
                get { return _procInst.Priority; }
            }
			/// <summary>
			/// 拥有者ID。
			/// </summary>
            public string OwnerID
            {
                get
                {
                    string value = _procInst.InitiatorId;

                    return (value != null) ? value : null;
                }
            }
			/// <summary>
			/// 拥有者名称。
			/// </summary>
            public string OwnerName
            {
                get
                {
                    string value = _procInst.InitiatorName;

                    return (value != null) ? value : null;
                }
            }
			/// <summary>
			/// 发起者ID。
			/// </summary>
            public string InitiatorID
            {
                get { return _procInst.InitiatorId; }
            }
			/// <summary>
			/// 发起者名称。
			/// </summary>
            public string InitiatorName
            {
                get { return _procInst.InitiatorName; }
            }
			/// <summary>
			/// 协调者ID。
			/// </summary>
            public string CoordinatorID
            {
                get
                {
                    // Returns the first responsible in the definition header that has a non-empty
                    // Id. When several are set, declaration order decides which one wins, and an
                    // empty list gives null.
                    foreach(Responsible rsp in _procInst.Definition.RedefinableHeader.Responsibles)
                    {
                        if(rsp.Id != null && rsp.Id.Length != 0)
                            return rsp.Id;
                    }

                    return null;
                }
            }
			/// <summary>
			/// 协调者名称。
			/// </summary>
            public string CoordinatorName
            {
                get
                {
                    // Walks the same list but skips any responsible whose id the adapter cannot
                    // resolve to a person. The name returned can therefore belong to a later
                    // responsible than the one CoordinatorID reports.
                    foreach(Responsible rsp in _procInst.Definition.RedefinableHeader.Responsibles)
                    {
                        if(rsp.Id != null && rsp.Id.Length != 0)
                        {
                            Person coor = WorkflowRuntime.Adapter.GetPerson(rsp.Id);
                            if(coor != null)
                                return coor.Name;
                        }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// 工作项信息。
        /// </summary>
        public class ActivityInstInfo
        {
            /// <summary>
            /// The wrapped activity instance. Each state property checks it for null first and
            /// answers false in that case.
            /// </summary>
            private WfActivity _activityInst;

            internal ActivityInstInfo(WfActivity activityInst)
            {
                _activityInst = activityInst;
            }

			/// <summary>
			/// 是否已经开始。
			/// </summary>
            public bool IsStarted
            {
                get 
                { 
                    if(_activityInst == null)
                        return false;

                    // Any state other than exactly open.not_running.not_started counts as started.
                    // That includes suspended, completed, aborted and terminated activities.
                    return (_activityInst.State != "open.not_running.not_started"); 
                }
            }
			/// <summary>
			/// 是否正在执行。
			/// </summary>
            public bool IsRunning
            {
                get 
                {
                    if(_activityInst == null)
                        return false;

                    // Uses a prefix match, so open.running and any deeper sub-state under it count
                    // as running.
                    return (_activityInst.State.StartsWith("open.running"));
                }
            }
			/// <summary>
			/// 是否暂时挂起。
			/// </summary>
            public bool IsSuspended
            {
                get 
                {
                    if(_activityInst == null)
                        return false;

                    // Exact comparison, so only this one suspended state matches and other
                    // not_running states answer false.
                    return (_activityInst.State == "open.not_running.suspended");
                }
            }
			/// <summary>
			/// 是否完成。
			/// </summary>
            public bool IsCompleted
            {
                get 
                {
                    if(_activityInst == null)
                        return false;

                    return (_activityInst.State == "closed.completed");  
                }
            }
			/// <summary>
			/// 是否已经被终止。
			/// </summary>
            public bool IsAborted
            {
                get 
                {
                    if(_activityInst == null)
                        return false;

                    return (_activityInst.State == "closed.aborted");
                }
            }
			/// <summary>
			/// 是否已经过早期终止而结束。
			/// </summary>
            public bool IsTerminated
            {
                get 
                {
                    if(_activityInst == null)
                        return false;

                    return (_activityInst.State == "closed.terminated");
                }
            }
			/// <summary>
			/// 等待状态：是否已经等待超时。
			/// </summary>
            public bool IsWaitTimeOut
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 等待状态：总的等待时间。
			/// </summary>
            public double WaitingTime
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 等待状态：已经等待的时间。
			/// </summary>
            public double WorkedTime
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 是否已经超期。
			/// </summary>
            public bool IsExpired
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 总的可用时间。
			/// </summary>
            public double Duration
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 已用时间。
			/// </summary>
            public double ElapsedTime
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 拥有者ID。
			/// </summary>
            public string OwnerID
            {
                get
                {
                    // 通常这里的“拥有者”并不是工作流实体中真正意思的“拥有者”
                    // 而是具有“执行的权限”或的“受让者”
                    return this.PerformerID;
                }
            }
			/// <summary>
			/// 拥有者名称。
			/// </summary>
            public string OwnerName
            {
                get
                {
                    // 通常这里的“拥有者”并不是工作流实体中真正意思的“拥有者”
                    // 而是具有“执行的权限”或的“受让者”
                    return this.PerformerName;
                }
            }
			/// <summary>
			/// 协调者ID。
			/// </summary>
            public string CoordinatorID
            {
                get
                {
                    // Applies the same first-non-empty-Id rule as the process version, reaching
                    // the definition through the activity's ProcessDefinition.
                    foreach(Responsible rsp in _activityInst.ProcessDefinition.RedefinableHeader.Responsibles)
                    {
                        if(rsp.Id != null && rsp.Id.Length != 0)
                            return rsp.Id;
                    }

                    return null;
                }
            }
			/// <summary>
			/// 协调者名称。
			/// </summary>
            public string CoordinatorName
            {
                get
                {
                    // Picks the first responsible with a non-empty Name straight from the
                    // definition, without the adapter lookup the process version does. Because it
                    // tests Name rather than Id, it can pick a different responsible than
                    // CoordinatorID.
                    foreach(Responsible rsp in _activityInst.ProcessDefinition.RedefinableHeader.Responsibles)
                    {
                        if(rsp.Name != null && rsp.Name.Length != 0)
                            return rsp.Name;
                    }

                    return null;
                }
            }
			/// <summary>
			/// 执行者ID。
			/// </summary>
            public string PerformerID
            {
                get
                {
                    // A missing activity gives an empty string, while an empty performer list
                    // gives null. Callers should test for both, as OrgIDOfPerformer and
                    // OrgNameOfPerformer do.
                    if (_activityInst == null)
                        return String.Empty;

                    // Only the first entry is reported when several performers are listed.
                    string[] values = _activityInst.GetPerformerList();

                    // Verify result array is populated
                    if (values.Length > 0)
                    {
                        return values[0];
                    }

                    return null;
                }
            }
			/// <summary>
			/// 执行者名称。
			/// </summary>
            public string PerformerName
            {
                get
                {
                    if (_activityInst == null)
                        return String.Empty;

                    // Reads the name list separately from the id list and returns its first entry.
                    string[] values = _activityInst.GetPerformerNameList();

                    // Verify result array is populated
                    if (values.Length > 0)
                    {
                        return values[0];
                    }

                    return null;
                }
            }
			/// <summary>
			/// 执行者角色。
			/// </summary>
            public string RoleOfPerformer
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 执行者组织ID。
			/// </summary>
            public string OrgIDOfPerformer
            {
                get
                {
                    // The null-or-empty test skips the adapter call for both "no performer" values
                    // that PerformerID can return. In those cases the result is null.
                    string value = this.PerformerID;

                    if(value != null && value.Length != 0)
                        return WorkflowRuntime.Adapter.GetOrgIdOfEmployee(this.PerformerID);

                    return null;
                }
            }
			/// <summary>
			/// 执行者组织名称。
			/// </summary>
            public string OrgNameOfPerformer
            {
                get
                {
                    string value = this.PerformerID;

                    // Uses the same guard as OrgIDOfPerformer, so the organisation name is looked
                    // up only for a non-empty performer id.
                    if (value != null && value.Length != 0)
                        return WorkflowRuntime.Adapter.GetOrgNameOfEmployee(this.PerformerID);

                    return null;
                }
            }
			/// <summary>
			/// 执行者组织类型。
			/// </summary>
            public int OrgTypeOfPerformer
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 资源ID。
			/// </summary>
            public string ResourceID
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 资源名称。
			/// </summary>
            public string ResourceName
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 特定资源的使用类型：占用或释放。
			/// </summary>
            public bool IsResOccupied
            {
                get { throw new Exception("TODO"); }
            }
			/// <summary>
			/// 特定资源的使用类型：占用或释放。
			/// </summary>
            public bool IsResReleased
            {
                get { throw new Exception("TODO"); }
            }
        }
        #endregion
    }
}
