/*
 * Acts as the workflow engine's adapter to the HR business layer. Organization queries are passed
 * straight to OrgManager. Employee ids are translated to user ids through HRMS_Users before
 * messages and tasks are sent, and reminder messages can be pruned for the current user. Business
 * objects registered in T_WF_BusinessObject are loaded from their assembly and constructed by
 * reflection, then called or read; field values can also be read with SQL against the table and
 * primary key recorded in the HRMS metadata tables. Other members run the service handlers when a
 * process is passed, rejected or terminated, evaluate condition expressions, and keep the
 * batch-message tables that merge several assignments into one message.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Reflection;
using Kingdee.BOS;
using Kingdee.BOS.SystemFramework;
using Kingdee.BOS.SystemFramework.CSharpShell;


using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Human;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Database;
using Kingdee.Erp.Base.Workflow.WfMessage;


using Kingdee.ERP.HRMS.SystemFrameworks;

using FieldInfo = Kingdee.Erp.Base.Workflow.Common.FieldInfo;


namespace Kingdee.Erp.Base.Workflow.WfAdapter
{
	/// <summary>
	/// Overrides BOSAdapter members. The organization lookups are one-line forwards, while
	/// messaging, reflection and service handling query the database directly through DbUtils.
	/// Several methods read the connection info from the current HTTP session, so they need a
	/// request context.
	/// </summary>
	internal class BOSAssemblyAdapter : BOSAdapter
	{
		#region public method
		public BOSAssemblyAdapter()
		{
		}

		/// <summary>
		/// Like the other organization lookups below, this returns whatever OrgManager returns,
		/// including its handling of unknown or null ids.
		/// </summary>
		public override Person GetPerson(string resourceId)
		{
            return OrgManager.GetPerson(resourceId);
		}

		public override Person[] GetRelationTargetPersonList(string refEmployeeId,string relationType)
		{
            return OrgManager.GetRelationTargetPersonList(refEmployeeId, relationType);
		}

        public override Person[] GetRelationTargetPersonListByPos(string refPosId, string relationType)
        {
            return OrgManager.GetRelationTargetPersonListByPos(refPosId, relationType);
        }
		public override Person[] GetPositionHolders(string positionId)
		{
            return OrgManager.GetPositionHolders(positionId);
		}

		public override Person[] GetOrgMembers(string orgUnitId,bool includeSubMember)
		{
            return OrgManager.GetOrgMembers(orgUnitId, includeSubMember);
		}

		public override Person[] GetOrgPrincipal(string orgUnitId)
		{
            return OrgManager.GetOrgPrincipal(orgUnitId);
		}

        /// <summary>
        /// 得到职员所属部门ID。
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public override string GetOrgIdOfEmployee(string employeeId)
        {
            return OrgManager.GetOrgIdOfEmployee(employeeId);
        }

        public override Person[] GetPersonByJob(string jobId)
        {
            return OrgManager.GetPersonByJob(jobId);
        }



        /// <summary>
        /// 得到职员所属部门名。
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public override string GetOrgNameOfEmployee(string employeeId)
        {
            return OrgManager.GetOrgNameOfEmployee(employeeId);
        }

        /// <summary>
		/// send message by agent adapter.
		/// </summary>
		/// <param name="receiverId"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <param name="priority"></param>
		public override void SendMessage(string receiverId,string subject,string content,int priority)
		{
            // A null or empty receiver is rejected before any query, so a missing activity
            // participant surfaces as a WfException rather than as a message that is silently
            // never sent.
            if (receiverId == null || receiverId.Length == 0)
            {
                throw new WfException("工作流错误：找不到活动参与人");
            }

           

            // convert emloyee id to user id
            string sqlString = @"SELECT ID
								FROM HRMS_Users
								WHERE FEmpID = '" + EscapeSqlValue(receiverId) + "'";

            // The receiver arrives as an employee id and HRMS_Users maps it to user ids through
            // FEmpID. EscapeSqlValue doubles apostrophes so the id stays inside its quoted
            // literal.
            DataTable dataTable = null;
            DbUtils.RunSelectCommand(sqlString, out dataTable);

            if (dataTable != null)
            {
                // Each matching user row gets its own message, so an employee linked to two user
                // accounts receives two copies; no matching row means nothing is sent and no error
                // is raised. receiverId is overwritten on each pass, so the Guid constructor
                // throws if a stored user id is not a Guid.
                foreach (DataRow dr in dataTable.Rows)
                {
                    receiverId = dr[0].ToString();
                    // Send Message 
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessageForSingle(new Guid(receiverId), Guid.Empty, subject, content);
                }
            }

		}

		/// <summary>
		/// create assignment by message.
		/// </summary>
		public override void PushMessage(string messageId,string senderId,string receiverId,int priority,string subject,string url,string desc,int sourceStatus, System.DateTime receiveDate)
		{
            // Same participant check as SendMessage; it runs before the sender lookup, so a
            // missing receiver fails without touching the database.
            if (receiverId == null || receiverId.Length == 0)
            {
                throw new WfException("工作流错误：找不到活动参与人");
            }

            DataTable dataTable;
            string sqlString;
            // convert emloyee id to user id to send messages
            if (senderId != null && senderId.Length != 0)
            {
                // The sender's employee id is replaced by the first matching user id. If no row
                // matches, senderId keeps the employee id, which must still parse as a Guid when
                // the task is sent below.
                sqlString = @"SELECT ID
								FROM HRMS_Users
								WHERE FEmpID = '" + EscapeSqlValue(senderId) + "'";

                DbUtils.RunSelectCommand(sqlString, out dataTable);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    senderId = dataTable.Rows[0][0].ToString();
                }
            }
            else
            {
                // An empty or null sender becomes the text of Guid.Empty, so the new
                // Guid(senderId) call below can parse it instead of throwing.
                Guid empId=Guid.Empty;
                senderId = empId.ToString();
            }

            // convert emloyee id to user id to receive messages
            sqlString = @"SELECT ID
								FROM HRMS_Users
								WHERE FEmpID = '" + EscapeSqlValue(receiverId) + "'";

            // Same employee-to-user translation for the receiver. One task goes to every matching
            // user row, all tagged with messageId, which must therefore be a Guid string.
            DbUtils.RunSelectCommand(sqlString, out dataTable);

            if (dataTable != null)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    receiverId = dr[0].ToString();
                    // Send Message 
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(new Guid(receiverId), new Guid(senderId), subject, desc, url, new Guid(messageId));
                }
            }
		}
		            /// <summary>
    /// 删除消息
    /// </summary>
    /// <param name="sourceIds"></param>
            public override void DeleteMessages(string sourceIds)
            {
                // sourceIds is a '|'-separated list of message source ids. For example "a|b"
                // becomes the IN list 'a','b', with each id's apostrophes doubled.
                if (sourceIds != "")
                {
                    string[] ids = sourceIds.Split('|');
                    string inList = "";
                    for (int i = 0; i < ids.Length; i++)
                    {
                        if (i == 0)
                            inList = inList + "'" + EscapeSqlValue(ids[i]) + "'";
                        else
                            inList = inList + ",'" + EscapeSqlValue(ids[i]) + "'";
                    }
                    if (inList == "")
                        return;
                    System.Data.DataTable dt=null;
                    // The current user comes from the session's ConnectionInfo; every later query
                    // is limited to messages involving this user.
                    string userId = ((KDConnectionInfo)HttpContext.Current.Session["ConnectionInfo"]).UserID; 
                   // Picks one sender among the current user's messages for the given sources.
                   // That sender then scopes both the node check and the delete.
                   string sql = "select top 1 SenderID from ms_message  where RecieverID='" + EscapeSqlValue(userId) + "' and SourceID in (" + inList + ")";
                    Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string senderId = dt.Rows[0]["SenderID"].ToString();
                        string wherestr = " where SenderID='" + EscapeSqlValue(senderId) + "' and SourceID in (" + inList + ")";
                        // The test below counts distinct node instances, not messages: three
                        // messages that all belong to one node still give a single row and end the
                        // method without deleting anything.
                        sql = "select distinct FNodeInstID from T_WF_RunAssignment WHERE FId in (select SourceID from ms_message " + wherestr + ")";
                       
                        Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);

                        //不允许删除最近节点的消息
                        if (dt == null || dt.Rows.Count < 2)
                            return;

                        //只能删除自己催办的未处理的人力资源节点消息
                        wherestr = " where IsDeal=0 and SenderID='" + EscapeSqlValue(senderId) + "' and RecieverID <> '"+EscapeSqlValue(userId)+"' and SourceID in (" + inList + ")";
                        // The delete set is narrower than the check above. It excludes messages
                        // the current user received and assignments whose FStatus is 4, and only
                        // node instances found under this filter are cleared.
                        sql = "select distinct FNodeInstID from T_WF_RunAssignment WHERE  FStatus<>4 and FId in (select SourceID from ms_message " + wherestr + ")";
                        Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Both statements run in one batch, with assignments first because
                            // their subquery reads ms_message through the same filter. Deleting
                            // the messages first would leave that subquery empty and the
                            // assignments in place.
                            sql = "delete from T_WF_RunAssignment WHERE FId in (select SourceID from ms_message " + wherestr + ") delete from ms_message " + wherestr;
                            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql);

                            // inList is reused here to list the affected node instance ids, whose
                            // WfActivity run objects are removed next.
                            inList = "";
                            // dt still holds the node instance ids read before the delete. The run
                            // objects are therefore removed for exactly the nodes whose
                            // assignments and messages were just deleted.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (i == 0)
                                    inList = inList + "'" + EscapeSqlValue(dt.Rows[i][0].ToString()) + "'";
                                else
                                    inList = inList + ",'" + EscapeSqlValue(dt.Rows[i][0].ToString()) + "'";
                            }
                            if (inList == "")
                                return;
                            // Only rows of type WfActivity keyed by those node instance ids are
                            // removed; other run object types for the same keys stay.
                            sql = "DELETE FROM T_WF_RunObject WHERE FObjectType = N'WfActivity' and FKey in (" + inList + ")";
                            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql);
                        }
                    }
                }
    }

		public override void OnChangeAssignmentStatus(string assignmentId,int assignmentStatus)
		{
            // Acts only when the assignment moves to Accepted and is the one the current WfProxy
            // covers. Every other status change, or an absent proxy, leaves the data unchanged.
            if (assignmentStatus == (int)Kingdee.Erp.Base.Workflow.Enactment.AssignmentStatus.Accepted &&
                WorkflowRuntime.WfProxy != null && WorkflowRuntime.WfProxy.AssignmentID == assignmentId)
            {
                string currentUserId; 

                // Inside a web request the user comes from the session; otherwise it comes from
                // the runtime's DbSetting. The direct cast there throws InvalidCastException if
                // DbSetting is not a DefaultDbSetting.
                if (HttpContext.Current != null)
                {
                    currentUserId = (string)(HttpContext.Current.Session["ConnectionInfo"] as KDConnectionInfo).UserID;
                }
                else
                {
                    currentUserId = (string)((DefaultDbSetting)WorkflowRuntime.DbSetting).KDConnectionInfo.UserID;
                }


                //判断当前用户是否是代理人。如果是，则认为该代理人进行了代理工作。否则，不做任何改动。
                if (currentUserId == WorkflowRuntime.WfProxy.AgentUserID)
                {
                    // 添加对代理人的识别
                    string strSql = @"UPDATE T_WF_RunAssignment SET FAgentID = ? WHERE (FID = ? AND FResourceID <> ?)";

                    // The '?' markers bind by position: the agent id as a Guid for FAgentID, then
                    // the assignment id and the agent id as 36-character strings. The FResourceID
                    // condition means an assignment whose own resource is the agent is never
                    // marked as agent work.
                    IDbDataParameter[] dbParams = new IDbDataParameter[3];

                    dbParams[0] = DbUtils.MakeGuidInParam("", new Guid(WorkflowRuntime.WfProxy.AgentID));
                    dbParams[1] = DbUtils.MakeVarCharInParam("", assignmentId, 36);
                    dbParams[2] = DbUtils.MakeVarCharInParam("", WorkflowRuntime.WfProxy.AgentID, 36);

                    DbUtils.RunCommand(strSql, dbParams);
                }
            }
		}

	    public override object[] InvokeBusinessObjMethod(InvokedBussinessObjectInfo businessInfo)
	    {
            // Returns null when no method name is given, before any object is built.
            if (businessInfo == null || businessInfo.InvokedMethodName == null ||
                businessInfo.InvokedMethodName.Length == 0)
            {
                return null;
            }

            object target;
            // The "WorkflowMessage" object and static calls are built with a public parameterless
            // constructor. Any other call builds an instance from the connection info and
            // ObjectInstId, so that type needs a (KDConnectionInfo, string) constructor.
            if (businessInfo.ObjectName == "WorkflowMessage")
            {
                target = CreateObject("WorkflowMessage");
            }
            else if (businessInfo.InvokeType.ToLower() == "static")
            {
                target = CreateObject(businessInfo.ObjectName);
            }
            else
            {
                target = CreateObjectById(businessInfo.ObjectName, businessInfo.ObjectInstId);
            }
            Type objectType = target.GetType();
            
            // A null MethodParams skips this loop and is replaced with an empty array below.
            for (int i = 0; businessInfo.MethodParams != null && i < ((object[])businessInfo.MethodParams).Length; i++)
            {
                // Each non-null, non-Guid argument whose text is exactly 36 characters is tried as
                // a Guid and replaced in place, so the caller's array sees the conversion. A
                // 36-character string that does not parse stays a string because the parse
                // exception is swallowed.
                if (((object[])businessInfo.MethodParams)[i] != null)
                {
                    if (!(((object[])businessInfo.MethodParams)[i] is Guid) &&
                        ((object[])businessInfo.MethodParams)[i].ToString().Length == 36)
                    {
                        try
                        {
                            ((object[])businessInfo.MethodParams)[i] = new Guid(((object[])businessInfo.MethodParams)[i].ToString());
                        }
                        catch
                        
                        {
                        }
                    }
                }
            }
            
            // Both null and an empty array end up as a fresh empty array, so InvokeMember always
            // receives a non-null argument list.
            if ((object[])businessInfo.MethodParams == null || ((object[])businessInfo.MethodParams).Length == 0)
            {
                businessInfo.MethodParams = new object[0];
            }

            // The method's return value is discarded. Reflection copies values written to ref or
            // out parameters back into the argument array, and that array is what the caller gets
            // back.
            objectType.InvokeMember(businessInfo.InvokedMethodName,BindingFlags.InvokeMethod,null,target,((object[])businessInfo.MethodParams));
            return (businessInfo.MethodParams);
	    }

        private object CreateObject(string objectName)
        {
            // Empty type and argument arrays select the public parameterless constructor.
            Type objectType = GetObjectType(objectName);

            Type[] paramTypes = new Type[]{};
            object[] parameters = new object[]{};

            return InnerCreateObject(objectType, paramTypes, parameters);
        }

        private object CreateObjectById(string objectName, string id)
        {
            Type objectType = GetObjectType(objectName);

            // ConnectionInfo is the inherited connection property, and it is passed to the
            // constructor together with the instance id string.
            Type[] paramTypes = new Type[] { typeof(KDConnectionInfo), typeof(string) };
            object[] parameters = new object[] { ConnectionInfo, id};

            return InnerCreateObject(objectType, paramTypes, parameters);
        }

        public Type GetObjectType(string objectName)
        {
            // T_WF_BusinessObject maps a registered name to an assembly file and a full class
            // name. If several rows match, the first row wins; no row throws.
            string strSql = @"SELECT FAssemblyName, FFullClassName
								FROM T_WF_BusinessObject
								WHERE FName = '" + EscapeSqlValue(objectName) + "'";
            DataTable dataTable;
            DbUtils.RunSelectCommand(strSql, out dataTable);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new Exception("can't get the type of " + objectName);
            }
            // The load path is ConnectionInfo.OrgID joined directly to FAssemblyName with no
            // separator added, so any directory separator must already be part of one of the two
            // values. Every failure in this method throws the same message naming objectName.
            Assembly assembly = Assembly.LoadFrom(ConnectionInfo.OrgID + dataTable.Rows[0]["FAssemblyName"].ToString());
            if (assembly == null)
            {
                throw new Exception("can't get the type of " + objectName);
            }

            Type objectType = assembly.GetType(dataTable.Rows[0]["FFullClassName"].ToString());
            if (objectType == null)
            {
                throw new Exception("can't get the type of " + objectName);
            }
            return objectType;
        }

        private object InnerCreateObject(Type objectType, Type[] paramTypes, object[] parameters)
        {
            //获得BO类型的构造函数信息
            ConstructorInfo objectConstructor = null;
            // Only public instance constructors whose parameters match paramTypes are considered;
            // no match throws instead of falling back to another constructor.
            objectConstructor = objectType.GetConstructor(BindingFlags.Public | BindingFlags.Instance,null, paramTypes, null);
            if (objectConstructor == null)
            {
                throw new Exception("can't get the constructor of this type:" + objectType.ToString());
            }

            //调用构造函数创建BO实例
            object instance = null;
            // An exception thrown inside the constructor reaches the caller wrapped in a
            // TargetInvocationException by reflection.
            instance = objectConstructor.Invoke(parameters);
            
            if (instance == null)
            {
                throw new Exception("can't get the instance of this type:" + objectType.ToString());
            }

            return instance;
        }
        
        public override string GetOCMFieldsXmlStringByName(string objectName)
        {
            return BOSFunctionAdapter.GetOCMFieldsXmlStringByName(ConnectionInfo, objectName);
        }
        
        public override object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo)
        {
            // Returns null if there is no connection, no request or no field list. Otherwise the
            // object is built by id and each name is read with GetBusinessObjProperty, so dotted
            // paths work and a name that matches no property yields the object itself.
            if (ConnectionInfo == null || businessInfo == null ||
                businessInfo.InvokedFieldNames == null || businessInfo.InvokedFieldNames.Length == 0)
            {
                return null;
            }
            object businessObject = CreateObjectById(businessInfo.ObjectName, businessInfo.ObjectInstId);

            object[] fieldValues = new object[businessInfo.InvokedFieldNames.Length];
    
            for (int i = 0; i < businessInfo.InvokedFieldNames.Length; i++)
            {
                fieldValues[i] = GetBusinessObjProperty(businessObject, businessInfo.InvokedFieldNames[i]);
            }
    
            return fieldValues;
        }

        public override object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, object businessObject)
        {
            if (ConnectionInfo == null || businessInfo == null || businessObject == null ||
                businessInfo.InvokedFieldNames == null || businessInfo.InvokedFieldNames.Length == 0)
            {
                return null;
            }

            object obj = businessObject;
            object[] fieldValues;

            // The table is found from the object's own ObjectName property and the row from its ID
            // property, not from businessInfo. The values come from the database row rather than
            // from the in-memory object.
            string bizName = (string)GetBusinessObjProperty(businessObject, "ObjectName");
            string tableName = GetBizObjTableName(bizName);
            // GetBizObjTableName and GetTablePrimaryKey return "" when their metadata lookup finds
            // nothing, and this method turns that into an exception.
            if (tableName == "")
            {
                throw new Exception("获取业务对象属性值出错，请检查业务对象注册的数据库表名是否存在！");
            }

            string primaryKey = GetTablePrimaryKey(tableName);
            if (primaryKey == "")
            {
                throw new Exception("获取业务对象属性值出错，请检查业务对象注册的数据库表名是否存在唯一主键字段！");
            }

            string id = GetBusinessObjProperty(obj, "ID").ToString();
            fieldValues = new object[businessInfo.InvokedFieldNames.Length];

            // Field names are bracket-quoted and comma-joined. For {"Name","Age"}, table T and key
            // K this gives "select [Name], [Age] from T where K='id'". The table and key names are
            // inserted as stored in the metadata.
            string sql = "select ";
            for (int i = 0; i < businessInfo.InvokedFieldNames.Length - 1; i ++)
            {
                sql = sql + QuoteSqlIdentifier(businessInfo.InvokedFieldNames[i]) + ", ";
            }
            sql = sql + QuoteSqlIdentifier(businessInfo.InvokedFieldNames[businessInfo.InvokedFieldNames.Length - 1]) +
                " from " + tableName + " where " + primaryKey + "='" + EscapeSqlValue(id) + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt );

            // When no row matches, the method returns null rather than an array of nulls.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < businessInfo.InvokedFieldNames.Length; i ++)
            {
                // Values are read by the plain field name. Database nulls come back as
                // DBNull.Value, not as null.
                fieldValues[i] = dt.Rows[0][businessInfo.InvokedFieldNames[i]];
            }

            return fieldValues;
        }

        public override object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, string bizObjName, string bizObjId, out string tabName, out string primaryId)
        {
            // The out values are cleared first so every early return leaves them null. After the
            // two lookups succeed they carry the table and key names to the caller, even when no
            // row is found.
            tabName = null;
            primaryId = null;
            if (ConnectionInfo == null || businessInfo == null ||
                bizObjName == null || bizObjId == null ||
                businessInfo.InvokedFieldNames == null || businessInfo.InvokedFieldNames.Length == 0)
            {
                return null;
            }

            // Unlike the overload above, the table is resolved from the bizObjName argument, and
            // bizObjId is used directly as the key value.
            tabName = GetBizObjTableName(bizObjName);
            if (tabName == "")
            {
                throw new Exception("获取业务对象属性值出错，请检查业务对象注册的数据库表名是否存在！");
            }

            primaryId = GetTablePrimaryKey(tabName);
            if (primaryId == "")
            {
                throw new Exception("获取业务对象属性值出错，请检查业务对象注册的数据库表名是否存在唯一主键字段！");
            }

            object[] fieldValues = new object[businessInfo.InvokedFieldNames.Length];

            string sql = "select ";
            for (int i = 0; i < businessInfo.InvokedFieldNames.Length - 1; i++)
            {
                sql = sql + QuoteSqlIdentifier(businessInfo.InvokedFieldNames[i]) + ", ";
            }
            sql = sql + QuoteSqlIdentifier(businessInfo.InvokedFieldNames[businessInfo.InvokedFieldNames.Length - 1]) +
                " from " + tabName + " where " + primaryId + "='" + EscapeSqlValue(bizObjId) + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);

            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < businessInfo.InvokedFieldNames.Length; i++)
            {
                fieldValues[i] = dt.Rows[0][businessInfo.InvokedFieldNames[i]];
            }

            return fieldValues;
        }

        private string GetBizObjTableName(string bizName)
        {
            // Matches either the registered business object name or the FRelativeTable id itself,
            // so callers may pass either one; the first matching row wins.
            string sqll = @"select a.sys_table_name from HRMS_Tables a
							inner join T_WF_BusinessObject b on a.ID=b.FRelativeTable 
							where b.FName='" + EscapeSqlValue(bizName) + "' or b.FRelativeTable='" + EscapeSqlValue(bizName) + "'";
            DataTable tableNames;
            DbUtils.RunSelectCommand(sqll, out tableNames);
            if (tableNames != null && tableNames.Rows.Count > 0)
            {
                return tableNames.Rows[0][0].ToString();
            }
            return "";
        }

        private string GetTablePrimaryKey(string tableName)
        {
            // The key is the HRMS_Fields row whose ID equals the table's PrimaryKeyID. A table
            // with no such field yields no row, and therefore "".
            string sqll = @"SELECT sys_field_name_
								FROM HRMS_Fields a inner join HRMS_Tables b on a.ID = b.PrimaryKeyID
									WHERE b.sys_table_name = '" + EscapeSqlValue(tableName) + "'";

            DataTable keyFields;
            DbUtils.RunSelectCommand(sqll, out keyFields);
            if (keyFields != null && keyFields.Rows.Count > 0)
            {
                return keyFields.Rows[0][0].ToString();
            }
            return "";
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles every apostrophe, so O'Neil becomes O''Neil for use inside a single-quoted
            // literal. Null stays null, which concatenates into the SQL as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteSqlIdentifier(string name)
        {
            // Wraps the name in brackets and doubles any closing bracket, so a]b becomes [a]]b].
            // Null becomes [].
            return "[" + (name == null ? "" : name.Replace("]", "]]")) + "]";
        }

        public override FieldInfo[] GetBusinessObjFieldListById(string objectId)
        {
            throw new Exception("TODO");
        }

        public override FieldInfo[] GetBusinessObjFieldListByName(string objectName, string cultrueName)
        {
            // Culture "en" selects name_en and "zh-cht" selects name_cht; any other value,
            // including null, falls back to name. Only these exact strings match.
            string tmpN="name";
            if (cultrueName=="en")
                tmpN="name_en";
            else if (cultrueName == "zh-cht")
                tmpN="name_cht";
            // Lists the fields of the table related to the business object, in sequence_ order.
            // The column is chosen from a fixed set of three names, and only the object name comes
            // from input.
            string strSqlGetProcessInfo = @"select a.id,a."+tmpN+@" as name,a.sys_field_name_ as alias,a.datatype
							from HRMS_fields a 
							inner join t_wf_businessobject c on a.tableId=c.frelativetable  
							where c.fname='" + EscapeSqlValue(objectName) +
							@"'
							order by a.sequence_";
            DataTable dtFields;
            DbUtils.RunSelectCommand(strSqlGetProcessInfo, out dtFields);

            ArrayList alFields = new ArrayList();
            // Each row becomes a FieldInfo with sys_field_name_ first, the localized name second,
            // two empty strings, and the data type last.
            foreach (DataRow dr in dtFields.Rows)
            {
                alFields.Add(new FieldInfo(dr["alias"].ToString(), dr["name"].ToString(), "", "", dr["datatype"].ToString()));
            }

            // The untyped ArrayList is copied into a typed array; no matching fields gives an
            // empty array.
            FieldInfo[] fields = new FieldInfo[alFields.Count];
            alFields.CopyTo(fields);
            return fields;
        }

        public override string GetPackagesXmlString(bool bCache)
        {
            // Both XML lookups are forwarded to BOSFunctionAdapter, which decides what bCache
            // does.
            return BOSFunctionAdapter.GetPackagesXmlString(bCache);
        }

        public override string GetOperateXmlStringById(string operateId, bool bCache)
        {
            return BOSFunctionAdapter.GetOperateXmlStringById(operateId, bCache);
        }

        public override object GetBusinessObjProperty(object businessObject, string propName)
        {
            // Only a null object is rejected here; a null propName fails later when its methods
            // are called.
            if (businessObject == null)
            {
                throw new ArgumentNullException();
            }

            object current = businessObject;
            Type objType = current.GetType();
            
            PropertyInfo[] objProps = objType.GetProperties();

            // IndexOf(".") > 0 sends a name with a leading dot, such as ".Name", down the
            // single-level branch.
            if (propName.IndexOf(".") > 0)
            {
                string[] levels = propName.Split('.');
                // Each level is matched case-insensitively against the current value's public
                // properties, and a null at any level returns null. A level with no match is
                // skipped, so "Owner.X.Name" with no X property returns Owner.Name.
                for (int i = 0; i < levels.Length; i ++)
                {
                    for (int j = 0; j < objProps.Length; j ++)
                    {
                        if (objProps[j].Name.ToLower() == levels[i].ToLower())
                        {
                            current = objProps[j].GetValue(current, null);
                        
                            if (current == null)
                            {
                                return null;
                            }
                        
                            objType = current.GetType();
                            objProps = objType.GetProperties();
                            break;
                        }
                    }
                }
            }
            else
            {
                // A single name with no match leaves current unchanged, and the object itself is
                // returned.
                for (int j = 0; j < objProps.Length; j++)
                {
                    if (objProps[j].Name.ToLower() == propName.ToLower())
                    {
                        current = objProps[j].GetValue(current, null);
                        break;
                    }
                }
            }

            return current;
        }

	    public override void HandleServiceData(string processId, string bizObjId,bool bPassed,string initiatorId)
	    {
            
            // One fixed process id, compared case-insensitively, bypasses the service logic
            // entirely. The session value "k3conninfo" is split on its literal separator, and only
            // exactly four parts, the fourth parsed as an int, are passed on with bizObjId. The
            // method returns for this id in every case.
            if (processId.ToLower() == "0bdb0a31-3b5f-477d-82ec-7baa85ae31a6")
			{
				if (HttpContext.Current.Session["k3conninfo"] != null)
				{
					string connInfo = (string)HttpContext.Current.Session["k3conninfo"];
					string[] parts = Regex.Split(connInfo, Regex.Escape("*^&%"));
					if (parts.Length == 4)
					{
						K3PDMMessageUtil.SendMessage(parts[0], parts[1], parts[2], int.Parse(parts[3]), bizObjId);
					}
				}
				return;
			}
            // Any other process looks up its registered service; if none is found, the method does
            // nothing.
            Service service = ServiceFactory.Instance.GetServiceByProcessId(processId, -1);

			if (service != null)
			{
                 if(bPassed)
				{
                    // On approval, a negative HandleId, or 0 on a built-in service, is completed
                    // through OnServiceProcessComplete with bizObjId and initiatorId as Guids. The
                    // process-instance handler is then skipped.
                    if(service.HandleId<0 || (service.HandleId==0 && service.IsBuildIn))//外部处理程序及内置处理程序
                    {
                        Guid id =service.ID;
                           WorkflowWebUtils.OnServiceProcessComplete(id.ToString(),new Guid(bizObjId),new Guid(initiatorId),"");
                        return;
                    }

					// bizObjId doubles as the process instance key here and in the branches below.
					ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(bizObjId));
                    
					if (instance != null)
					{
                        // Without a web context, the handler receives the account of the runtime
                        // connection's user. With a context it receives bizObjId as a Guid, and
                        // any handler exception is rethrown as a new Exception with a fixed
                        // message and no inner exception.
                        if (HttpContext.Current == null)
                        {
                            string empAccount = Employee.GetEmployeeAccount((WorkflowRuntime.DbSetting as DefaultDbSetting).KDConnectionInfo.ConnectionString, new Guid((WorkflowRuntime.DbSetting as DefaultDbSetting).KDConnectionInfo.UserID));
							service.BizInfoHandler.Handle(instance,instance.ProcessData,empAccount);
                        }
                        else
                        {
                            try
                            {
							service.BizInfoHandler.Handle(instance,instance.ProcessData,new Guid(bizObjId));
                            }
                            catch (Exception)
                            {
                                throw new Exception("Input data format error");
                            }
                        }  
                    }
				}
				else
				{
					// On rejection, HandleId 12 uses InDutyHandler to set status 3 on the employee
					// whose id is read from the process data key "职员姓名". Every other handler id
					// gets OnServiceProcessBreak instead.
					ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(bizObjId));
					if(service.HandleId==12)
					{
						InDutyHandler handler = (InDutyHandler)service.BizInfoHandler;									
						Guid empId = instance.ProcessData.GetID(handler.GetKeyData(instance.ProcessId,"职员姓名"));
						handler.UpdateEmploeePorcessStatus(empId,3);
					}
					else
					{
								WorkflowWebUtils.OnServiceProcessBreak(service.ID.ToString(),new Guid(bizObjId));
							}
					// A positive HandleId deletes the business data by id, while 0 on a
					// non-built-in service deletes it by the service's table name and id. In both
					// cases HandleOnNoPass runs after the rows are already removed.
					if(service.HandleId>0 || (service.HandleId==0 && !service.IsBuildIn))
					{
						if(service.HandleId>0)
						{
							service.BizInfoHandler.DeleteBusinissData(new Guid(bizObjId));
                            }
						else
						{
						string tablename=service.Table.SchemaData.TableName;
							service.BizInfoHandler.DeleteBusinissData(tablename,new Guid(bizObjId));
						}

						service.BizInfoHandler.HandleOnNoPass(instance,instance.ProcessData);
					}
				}
			}
			
	    }

        public override void HandleServiceDataOnTerminate(string processId, string bizObjId,string initiatorId)
		{

			// Follows the same order as the rejection branch above but finishes with
			// HandleOnTerminate. There is no special process id and no check for a missing
			// service.
			Service service = ServiceFactory.Instance.GetServiceByProcessId(processId, -1);
			ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(bizObjId));
			
			if(service.HandleId==12)
			{
				InDutyHandler handler = (InDutyHandler)service.BizInfoHandler;									
				Guid empId = instance.ProcessData.GetID(handler.GetKeyData(instance.ProcessId,"职员姓名"));
				handler.UpdateEmploeePorcessStatus(empId,3);
				}
			else
			{
			WorkflowWebUtils.OnServiceProcessBreak(service.ID.ToString(),new Guid(bizObjId));
		            }
			if(service.HandleId>0 || (service.HandleId==0 && !service.IsBuildIn))
			{
				if(service.HandleId>0)
				{
					service.BizInfoHandler.DeleteBusinissData(new Guid(bizObjId));
				}
				else
				{
				string tablename=service.Table.SchemaData.TableName;
					service.BizInfoHandler.DeleteBusinissData(tablename,new Guid(bizObjId));
				}

				service.BizInfoHandler.HandleOnTerminate(instance,instance.ProcessData);
        }
        }
        
        public override string GetHandlerEmployee(string _processDefId, string bizObjId, out string employeeUnitName, out string employeePositionName)
        {
            // Returns empty strings for all three values when the process has no service handler
            // or bizObjId matches no instance; otherwise the handler supplies the name, unit and
            // position.
            Service service = ServiceFactory.Instance.GetServiceByProcessId(_processDefId, -1);
            ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(bizObjId));

            IBizInfoHandler bizInfoHandler = service == null ? null : service.BizInfoHandler;
            if (bizInfoHandler == null || instance == null)
            {
                employeeUnitName = "";
                employeePositionName = "";
                return "";
            }

            string employeeName = "";
            bizInfoHandler.GetHandleEmpInfo(instance, instance.ProcessData, out employeeName, out employeeUnitName, out employeePositionName);
            return employeeName;
            
        }

        public override bool ExpressionCheck(string expression, Hashtable listParams)
        {
			Hashtable tmp=new Hashtable();
			object result;
			try
			{
			// Each parameter whose key appears as "[key]" is copied into tmp and unbracketed, so
			// only referenced parameters reach the evaluator. With Days and Type, "[Days] > 3
			// &amp;&amp; [Type] == 1" becomes "Days > 3 && Type == 1".
			IDictionaryEnumerator ide=listParams.GetEnumerator();
            while (ide.MoveNext())
            {
                string key = ide.Key.ToString();
				string keyleft="["+key+"]";
                if (expression.IndexOf(keyleft) != -1)
                {
                    tmp.Add(key, listParams[key]);
                    expression = expression.Replace(keyleft,key);
                }
            }
            expression = expression.Replace("&amp;&amp;", "&&");
			result = CSharpShellWrapperForClient.ExecuteExpression(expression, tmp);
			}catch(Exception exception)
			{throw new Exception("Execute expression error! maybe the expresstion is invalid!\n" + exception.Message);}
			// The bool cast sits outside the try block. A non-bool result therefore throws
			// InvalidCastException directly instead of the wrapped expression error.
			return (bool)result;
        }

        public override object Eval(string expression,Hashtable context)
        {
            // A new Interpreter is made for each call, so no state carries over between
            // evaluations.
            Interpreter interpreter = new Interpreter();
            return interpreter.Eval(expression, context);
        }

        public override void GetEmployeeInfo(string userId, out string employeeName, out string orgUnitName, out string positionName)
        {
            // All out values start as "", so a user without an owning employee returns three empty
            // strings. userId must parse as a Guid, and the position name stays empty when there
            // is no primary position.
            employeeName = "";
            positionName = "";
            orgUnitName = "";
            User user = User.GetUser(new Guid(userId));
            Employee employee = user.Owner;
            if (null == employee)
            {
            
                return;
            }
            employeeName = employee.Name;
            orgUnitName = employee.OrgUnitName;
            Position position = employee.PrimaryPosition;
            if (position != null)
            {
                positionName = position.Name;
            }

        }

        #region Batch messages
        /// <summary>
        /// 同批单据中是否已经有一条消息被批量发送给指定的接收者。（同批单据是指某一个活动的一次派发）
        /// </summary>
        /// <param name="processInstId">流程实例ID</param>
        /// <param name="activityDefId">活动定义ID</param>
        /// <param name="recieverID">消息接收者ID</param>
        /// <param name="assignmentID">指派号ID</param>
        /// <returns>如果已经存在发送给该接收者的消息则返回True，否则返回False</returns>
        public override bool HasSentMessageForOneBizObject(string processInstId, string activityDefId, string recieverID, string assignmentID)
        {
            if (string.IsNullOrEmpty(recieverID))
                throw new WfException("工作流错误：找不到活动参与人");

            // Starts as true and becomes false either when no attendance business object is found
            // or when this assignment becomes the first batch message.
            bool hasSent = true;
            string strSql = @"Select RBI.FBOInstId,RBI.FBOName
                                From T_WF_RunBusinessInfo RBI
                                    Inner Join T_WF_RunAssignment RA On RA.FProcessInstID = RBI.FProcInstId
                                Where RBI.FBOName Like 'HR_ATS_%' And RA.FActivityDefId = ? And RA.FProcessInstID = ?";

            // Finds business objects of the process instance whose name begins with HR_ATS_ and
            // that have an assignment at this activity. Only the first row's sub-bill id and
            // object name are used.
            DataTable dt = null;
            DbUtils.RunSelectCommand(strSql, out dt, 
                DbUtils.MakeVarCharInParam("FActivityDefId", activityDefId, 36),
                DbUtils.MakeVarCharInParam("FProcessInstID", processInstId, 36));

            if (dt.Rows.Count > 0)
            {
                string subBillID = (string)dt.Rows[0]["FBOInstId"];
                string subBillName = (string)dt.Rows[0]["FBOName"];

                string strSqlFormat = @"Select Top 1 Msg.SourceID From HR_WF_BatchMessage BM
                                            Inner Join {0} AtsBill On  BM.FBillID = AtsBill.FBillID
                                            Inner Join MS_Message Msg 
                                                 On Msg.SourceID = BM.FMessageID AND Msg.RecieverID = BM.RecieverID 
                                                    And Msg.MsgType = 1 And Msg.IsDeal = 0 
                                            Inner Join T_WF_RunAssignment RA ON Msg.SourceID = RA.FID And RA.FStatus = 0
                                            Inner Join HRMS_Users U On U.ID = Msg.RecieverID
                                        Where U.FEmpID = ? And AtsBill.FSubBillID = ? And RA.FActivityDefId = ?";
                // The object name becomes the table joined on FBillID. The query then looks for an
                // open message already sent to the receiver's user for the same sub-bill and
                // activity, using the MsgType, IsDeal and FStatus filters.
                strSql = string.Format(strSqlFormat, subBillName);
                object msgID = DbUtils.RunScalarCommand(strSql, 
                    DbUtils.MakeGuidInParam("FEmpID", new Guid(recieverID)),
                    DbUtils.MakeGuidInParam("FSubBillID", new Guid(subBillID)),
                    DbUtils.MakeVarCharInParam("FActivityDefId", activityDefId, 36));

                if (msgID == null)	//In this situation, as all the task are done, 
                {                     
                    msgID = assignmentID;   //we just need to create the relationship between 
                    hasSent = false;        //batch message and message detail.

                    // This assignment's id is recorded as FMessageID for every bill row of the
                    // sub-bill, paired with the receiver's user id. The '?' markers bind by
                    // position, so the parameter names given do not matter.
                    strSqlFormat = @"Insert Into HR_WF_BatchMessage(FBillID,RecieverID,FMessageID)
                                            Select AtsBill.FBillID,U.ID As FRecieverID,? As FMessageID 
                                                  From {0} AtsBill, 
                                                       HRMS_Users U 
                                                Where U.FEmpID = ? And AtsBill.FSubBillID = ?";
                    strSql = string.Format(strSqlFormat, subBillName);
                    DbUtils.RunCommand(strSql, 
                        DbUtils.MakeGuidInParam("FMessageID", new Guid(assignmentID)),
                        DbUtils.MakeGuidInParam("FRecieverID", new Guid(recieverID)),
                        DbUtils.MakeGuidInParam("FSubBillID", new Guid(subBillID)));
                }

                // In both cases the assignment is added as a detail under the batch message id. A
                // second assignment for the same receiver is linked to the first one's message and
                // returns true.
                strSql = @"Insert Into HR_WF_BatchMessageDtl (FMessageID,FSubBillID,FAssignmentID)
                         Values(?,?,?)";

                DbUtils.RunCommand(strSql, 
                    DbUtils.MakeGuidInParam("FMessageID", new Guid(msgID.ToString())),
                    DbUtils.MakeGuidInParam("FSubBillID", new Guid(subBillID)),
                    DbUtils.MakeNVarCharInParam("FAssignmentID", assignmentID, 36));
            }
            else
            {
                hasSent = false;
            }

            return hasSent;
        }

        /// <summary>
        /// 获取一条消息对应的所有指派信息
        /// </summary>
        /// <param name="msgID"></param>
        /// <returns>msgID对应的所有指派信息的数据表，包括指派号ID（FAssignmentID），订阅单ID（FSubBillID）</returns>
        public override DataTable GetAssignmentForOneBizObject(string msgID)
        {
            // msgID is MS_Message.ID, not its SourceID. It reaches the batch details through
            // SourceID, which holds the batch message id.
            string strSql = @"Select distinct MsgDtl.FAssignmentID,MsgDtl.FSubBillID 
                                From HR_WF_BatchMessageDtl MsgDtl 
                                    Inner Join MS_Message Msg On Msg.SourceID =  MsgDtl.FMessageID
                                Where  Msg.ID = ?";
            DataTable dt = null;
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("ID", new Guid(msgID)));
            return dt;
        }

        /// <summary>
        /// 通过人员ID查找对应的用户ID
        /// </summary>
        /// <param name="empID">人员ID</param>
        /// <returns>用户ID</returns>
        public override string GetUserID(string empID)
        {
            // Reads HR_Base_User rather than the HRMS_Users table used by the messaging methods.
            // It returns string.Empty when no user is found, and empID must parse as a Guid.
            string strSql = "SELECT ID FROM HR_Base_User WHERE FEmpID = ?";
            object objUserID = DbUtils.RunScalarCommand(strSql, DbUtils.MakeGuidInParam("", new Guid(empID)));
            if (objUserID != null)
            {
                return objUserID.ToString();
            }
            return string.Empty;
        }
        
        #endregion
    }

	#endregion
	}
