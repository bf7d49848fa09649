/*
 * Represents one work item that assigns a workflow activity to a resource, loaded from a
 * T_WF_RunAssignment row and kept in step with that table. The constructor copies the row into
 * fields and rejects rows that lack an activity, a resource or a start date. Accept, Complete,
 * Reject, Cancel and Reassign check the current status and write the new one through the Status
 * setter, which also notifies the runtime adapter; they may complete or suspend the owning
 * activity. Activity, Process and Assignee are fetched through WfFactory on each get rather than
 * held in fields.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Assignment - the key by which the work item is owned by a resource.
	/// Entity: Assignment is a richly interactive workflow entity from the application
	/// perspective. It should allow complete control over the management of the resource.
	/// </summary>
	public class WfAssignment: MarshalByRefObject, IDisposable
	{
		private string _id;
		private string _activityKey;
		private string _processKey;
		private string _processDefId;
		private string _activityDefId;
		private string _resourceKey;
		private string _resourcePosId;
		private DateTime _creationDateTime;
		private DateTime _fromDate;
		private DateTime _completedDateTime;
		private AssignmentStatus _status;
		private int _priority;
		private string _subject;
		private string _Url;

		private string _senderId;
		private string _senderName;
		private bool _isReaded;
		private string _operate;

		/// <summary>
		/// Both tables are filled by a single DefinitionManager.GetAppOutParameters call, so
		/// whichever property is read first loads both of them.
		/// </summary>
		private Hashtable _outFormalParameters = null;
		private Hashtable _actualParameters = null;

		private string _desc;

		/// <summary>
		/// Fields are filled first and then validated, so a row that lacks FNodeInstID, FResourceId
		/// or FFromDateTime makes construction throw WfException.
		/// </summary>
		internal WfAssignment(DataRow data)
		{
			Init(data);
			CheckAssignment();
		}

		internal void Init(DataRow data)
		{
			this._id = DbUtils.GetStringValue(data["FID"]);
			this._activityKey = DbUtils.GetStringValue(data["FNodeInstID"]);
			this._activityDefId = DbUtils.GetStringValue( data["FActivityDefId"] ) ;
			this._processKey = DbUtils.GetStringValue( data["FProcessInstID"] ) ;
			this._processDefId = DbUtils.GetStringValue( data["FProcessDefID"] );
			this._resourceKey = DbUtils.GetStringValue(data["FResourceId"]);
            this._resourcePosId = DbUtils.GetStringValue(data["FResourcePositionID"]);
            this._creationDateTime = DbUtils.GetDateTimeValue(data["FCreationDateTime"]);
			this._fromDate = DbUtils.GetDateTimeValue(data["FFromDateTime"]) ;
			this._completedDateTime = DbUtils.GetDateTimeValue(data["FCompleteDateTime"]);
			// Enum.Parse accepts either a member name or its numeric text; the Status setter
			// writes the integer form.
			this._status = (AssignmentStatus)Enum.Parse(typeof(AssignmentStatus), DbUtils.GetStringValue(data["FStatus"]));
			this._subject = DbUtils.GetStringValue(data["FSubject"]);
			this._priority = DbUtils.GetInt16Value( data["FPriority"] );
			this._Url = DbUtils.GetStringValue(data["FUrl"]);

			this._senderId = DbUtils.GetStringValue(data["FSenderId"]);
			this._senderName = DbUtils.GetStringValue(data["FSenderName"]);
			this._isReaded = DbUtils.GetBooleanValue(data["FReaded"]);
			this._operate = DbUtils.GetStringValue(data["FOperate"]);

			this._desc= DbUtils.GetStringValue(data["FDescription"]);
		}

		private void CheckAssignment()
		{
			if (this._activityKey == null)
			{
				throw new WfException("activityKey could not be found for assignment");
			}

			if (this._resourceKey == null)
			{
                throw new WfException("resourceKey could not be found for assignment");
			}

			// A from date equal to DateTime.MinValue counts as missing and is rejected.
			if (this._fromDate == DateTime.MinValue)
			{
                throw new WfException("From date cannot be null") ;
			}
		}
		/// <summary>
		/// ID
		/// </summary>
		public string Id
		{
			get
			{
				return _id;
			}
		}
		
        /// <summary>
        ///领用用户ID
        /// </summary>
        public string ResourceID
        {
            get
            {
                return _resourceKey;
            }
        }

        /// <summary>
        /// 分配的被领用的角色的ID
        /// </summary>
        public string ResourcePostionId
        {
            get
            {
                return _resourcePosId;
            }
        }
			
		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			get
			{
				return _desc;
			}
		}

		/// <summary>
		/// 是否阅读
		/// </summary>
		public bool IsRead
		{
			get
			{
				return _isReaded;
			}
		}

        /// <summary>
        /// 活动实例的ID
        /// </summary>
		public string ActivityInstId
		{
			get
			{
				return _activityKey;
			}
		}

        /// <summary>
        /// 活动定义ID
        /// </summary>
		public string ActivityDefId
		{
			get
			{
				return _activityDefId;
			}
		}

        /// <summary>
        /// 流程实例的ID
        /// </summary>
		public string ProcessInstId
		{
			get
			{
				return _processKey;
			}
		}

        /// <summary>
        /// 流程定义的ID
        /// </summary>
		public string ProcessDefId
		{
			get
			{
				return _processDefId;
			}
		}
		
		/// <summary>
		/// 活动实例
		/// </summary>
		public WfActivity Activity
		{
			get
			{
				return WfFactory.GetWfActivity(_activityKey);
			}
		}

		/// <summary>
		/// 流程实例
		/// </summary>
		public WfProcess Process
		{
			get
			{
				return WfFactory.GetWfProcess(_processKey);
			}

		}

		/// <summary>
		/// 被指派的领用用户
		/// </summary>
		public WfResource Assignee
		{
			get
			{
				return WfFactory.GetWfResource(_resourceKey);
			}
			// Hands the item to another resource in the table and restarts FFromDateTime at the
			// current time, then mirrors both changes in the fields and validates them again.
			set
			{
				DateTime now = DateTime.Now; 

				string sql = 
					@"
						UPDATE T_WF_RunAssignment
							SET FResourceId = ?, FFromDateTime = ?
								WHERE (FID = ?)
						";
	
				DbUtils.RunCommand( sql, 
					DbUtils.MakeVarCharInParam("", value.Key, 36),
					DbUtils.MakeDateTimeInParam("", now), 
					DbUtils.MakeVarCharInParam("", this.Id, 36) );				
				
				_fromDate = now;
				_resourceKey = value.Key; 
				CheckAssignment();
			}
		}

		public AssignmentStatus Status
		{
			get
			{
				return _status; 
			}
			set
			{
				string sql = 
					@"
						UPDATE T_WF_RunAssignment
							SET FStatus = ?
								WHERE (FId = ?)
							";

				// The row is written before the field changes and the adapter is notified; if the
				// update throws, neither of them changes.
				DbUtils.RunCommand( sql, 
					DbUtils.MakeInt32InParam("", (int)value), 
					DbUtils.MakeVarCharInParam("", this._id, 36) );
				
				_status = value; 

				WorkflowRuntime.Adapter.OnChangeAssignmentStatus( this._id, ( int )value ) ;  
			}
		}

		public int Priority
		{
			get
			{
				return this._priority;
			}
		}
	
		public DateTime CreateDateTime
		{
			get
			{
				return this._creationDateTime;
			}
		}

		public DateTime FromDate
		{
			get
			{
				return this._fromDate;
			}
		}

		/// <summary>
		/// 标题
		/// </summary>
		public string Subject
		{
			get
			{
				return this._subject;
			}
		}

		/// <summary>
		/// URL
		/// </summary>
		public string Url
		{
			get
			{
				return this._Url;
			}
		}

		/// <summary>
		/// 操作属性
		/// </summary>
		public string Operate
		{
			get
			{
				return this._operate;
			}
		}

		/// <summary>
		/// 提交人ID
		/// </summary>
		public string SenderId
		{
			get
			{
				return this._senderId;
			}
		}

		/// <summary>
		/// 提交人姓名
		/// </summary>
		public string SenderName
		{
			get
			{
				return this._senderName;
			}
		}

		/// <summary>
		/// OutFormalParameters of App,出参数对应关系,FieldORVariable FieldName/VariableName,应用对象
		/// </summary>
		public Hashtable OutFormalParameters
		{
			get
			{
				if(this._outFormalParameters == null)
				{
					// Loading fills the actual-parameter table as well, so ActrualParameters does
					// not query again afterwards.
					this._outFormalParameters = DefinitionManager.GetAppOutParameters(_activityKey, out this._actualParameters);
				}
				return this._outFormalParameters;
			}
		}

		public Hashtable ActrualParameters
		{
			get
			{
				if(this._actualParameters == null)
				{
					this._outFormalParameters = DefinitionManager.GetAppOutParameters(_activityKey, out this._actualParameters);
				}
				return this._actualParameters;
			}
		}

		/// <summary>
		/// 删除
		/// </summary>
		public void Delete()
		{
			// Rows are removed by activity instance and resource rather than by FID, so every row
			// for this resource on this activity is deleted; this id is then dropped from the
			// assignment cache.
			try
			{

				string sql = 
					@"
							DELETE FROM T_WF_RunAssignment
								WHERE (FNodeInstID =?)
									AND (FResourceId =?)	
						";
				DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("", _activityKey, 36),
					DbUtils.MakeVarCharInParam("", _resourceKey, 36));

				WfAssignmentManager.ClearAssignmentCache(this._id);
				
			}
			catch (Exception e)
			{
				// Any failure is wrapped in WfException with the original as inner exception.
				throw new WfException(e.Message, e);
			}
		}

		/// <summary>
		/// 完成
		/// </summary>
		public void Complete()
		{
			// Any activity state that starts with "closed" blocks completion.
			if (this.Activity.State.StartsWith("closed")) 
			{
				throw new CannotCompleteException();
			}
			else 
			{
				// An Assigned item is accepted first, so completion works from either Assigned or
				// Accepted; Accept may itself throw when another assignment already holds the
				// activity.
				if (this.Status == AssignmentStatus.Assigned)
				{
					this.Accept();
				}

				if (this.Status == AssignmentStatus.Accepted) 
				{
					this.Status = AssignmentStatus.Completed;
				} 
				else 
				{
					// Any status other than Accepted at this point, such as Rejected or Canceled,
					// ends in CannotCompleteException.
					throw new CannotCompleteException("assignment cannot completed. because assignment's status is '" + this.Status.ToString() + "'");
				}

				try 
				{
					WfActivity activity = this.Activity; 
					// When the definition requires every assignment to finish, the activity
					// completes only once all its assignments are Completed or Delegated;
					// otherwise each completed assignment completes the activity. Example:
					// statuses Completed, Delegated and Accepted leave the activity open.
					if (activity.Definition.CompleteAllAssignments) 
					{
						bool isAllCompleted = true; 
						foreach (WfAssignment assignment in activity.Assignments) 
						{
							if ((assignment.Status != AssignmentStatus.Completed) && (assignment.Status != AssignmentStatus.Delegated))
							{
								isAllCompleted = false; 
								break;
							}
						}
						if (isAllCompleted) 
						{
							activity.Complete();
						}
					}
					else 
					{
						activity.Complete();
					}
				} 
				catch (CannotCompleteException e) 
				{
					throw new WfException(e.Message, e);
				}
			}
		}

		/// <summary>
		/// 接收
		/// </summary>
		public void Accept()
		{
			bool alreadyAccepted = false; 
			// Unless the definition lets every assignment be accepted, acceptance is exclusive: if
			// any assignment of the activity, this one included, is already Accepted or Completed,
			// accepting throws.
			if (!this.Activity.Definition.AcceptAllAssignments) 
			{
				foreach (WfAssignment assignment in this.Activity.Assignments) 
				{
					if ((assignment.Status == AssignmentStatus.Completed) || (assignment.Status == AssignmentStatus.Accepted) )
						alreadyAccepted = true; 
				}
				if (alreadyAccepted)
					throw new WfException(WfEnactmentRuntime.FormatResourceString("Cannot accept. Activity already accepted.")); 
			}
			this.Status = AssignmentStatus.Accepted;
		}

        /// <summary>
        /// 取消
        /// </summary>
		public void Cancel()
		{
            AssignmentStatus status = this.Status;
            // Only Assigned, Accepted or Rejected items can be canceled; any other status throws.
            if( (status == AssignmentStatus.Assigned) || (status == AssignmentStatus.Accepted) || (status == AssignmentStatus.Rejected))
			{
				this.Status = AssignmentStatus.Canceled;
			}
			else
			{
				throw new WfException(WorkflowRuntime.FormatResourceString("任务不能够被取消", "011002024231"));
			}
		}

        /// <summary>
        /// 拒绝
        /// </summary>
		public void Reject()
		{
			AssignmentStatus status = this.Status;
			// A rejection notifies each reject-event subscriber at this item's priority. It then
			// suspends the activity once none of its assignments is Accepted, Assigned or
			// Completed.
			if ((status == AssignmentStatus.Assigned) || (status == AssignmentStatus.Accepted))
			{
				this.Status = AssignmentStatus.Rejected;

				///通知流程次发送人
				Activity activity = this.Activity.Definition;
				foreach (EventSubscriberInfo es in activity.AssignmentRejectEventSubscribers)
				{ 
					WorkflowRuntime.Adapter.SendMessage(es.EmployeeId, WorkflowRuntime.FormatResourceString("任务被拒绝", "011002024248"), es.Description, this.Priority);
				}
				if ((this.Activity.GetAssignmentInStatus(AssignmentStatus.Accepted).Count == 0) && (this.Activity.GetAssignmentInStatus(AssignmentStatus.Assigned).Count == 0) && (this.Activity.GetAssignmentInStatus(AssignmentStatus.Completed).Count == 0))
				{				
					this.Activity.Suspend();
				}
			}
			else
			{
				throw new WfException(WorkflowRuntime.FormatResourceString("任务不能被拒绝。", "011002024232"));
			}
		}

		/// <param name="results"></param>
		public void SetResults(IList results)
		{

			Hashtable vars = this.Process.ProcessContext;
			// Returns without changes when the process context is null or empty.
			if (vars == null || vars.Count == 0)
				return;

			// Results are matched by position to actual parameters sorted by numeric key: keys 2,
			// 0, 5 give the order 0, 2, 5, so results[0] goes to key 0 and results[2] to key 5.
			// The list needs at least as many entries as there are actual parameters.
			int[] keys = new int[ActrualParameters.Count];
			int j = 0;
			foreach(DictionaryEntry de in ActrualParameters)
			{
				keys[j] = Int32.Parse(de.Key.ToString());
				j++;
			}
			System.Array.Sort(keys);

			for(int i=0;i<keys.Length;i++)
			{
				
				ActualParameter actualParameter = (ActualParameter)ActrualParameters[keys[i]];

				if(actualParameter == null)
					throw new WfException("Unknown Error, actualParam's value is null.");
				
				object currentValue = vars[ actualParameter.Value ];
				// A variable that currently holds a bool takes an Int32 result as true only when
				// it is 1, so 0 or 2 become false; a result of any other type replaces the value
				// unchanged.
				if (currentValue is bool)
				{
					object result = results[i];
					if (result is Int32)
					{
						int result1 = ( int ) result;
						vars[ actualParameter.Value ] = ( result1 == 1 ) ;
					}
					else
					{
						vars[ actualParameter.Value ] = results[i];
					}
				}
				else
				{
					vars[ actualParameter.Value ] = results[i];
				}
			}
			// The changed table is assigned back through the process's ProcessContext setter.
			this.Process.ProcessContext = vars;
		}

		/// <summary>
		/// 与IDisposable相关的方法，编辑时防止错误
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// 设置事项的信息
		/// </summary>
		/// <param name="subject">主题</param>
		/// <param name="url">打开事项的URL</param>
		/// <param name="senderName">提交人姓名</param>
		public void SetAssignmentInfo(string subject, string url, string senderName)
		{
			string sql = 
				@"
						UPDATE T_WF_RunAssignment
							SET FSubject = ?, FUrl = ?, FSenderName = ?
								WHERE (FID = ?)
						";
			// The subject, URL and sender name parameters are declared with sizes 500, 1000 and
			// 50.
			DbUtils.RunCommand(sql, 
				DbUtils.MakeNVarCharInParam("FSubject", subject, 500),
				DbUtils.MakeNVarCharInParam("FUrl", url, 1000),
				DbUtils.MakeNVarCharInParam("FSenderName", senderName, 50),
				DbUtils.MakeVarCharInParam("FID", this.Id, 36));
		}

		/// <summary>
		/// 转交
		/// </summary>
		/// <param name="resource"></param>
		public void Forward(WfResource resource)
		{
            //通知流程次发送人
            Activity activity = this.Activity.Definition;
            // Forward-event subscribers are notified before reassigning, so they are messaged even
            // if Reassign then refuses the item.
            foreach ( EventSubscriberInfo es in activity.AssignmentForwardEventSubscribers )
            {
                WorkflowRuntime.Adapter.SendMessage( es.EmployeeId, WorkflowRuntime.FormatResourceString("任务被转交", "011002024250"), es.Description, this.Priority ) ;
            }
			Reassign(resource);
		}

        /// <summary>
        /// 重新分配
        /// </summary>
		public WfAssignment Reassign(WfResource resource)
		{

			// Captures the current assignee before anything changes, for the audit record built
			// later.
			WfResource oldAssignee = this.Assignee;
			if (resource == null)
			{
                throw new ArgumentNullException("resource");
			}
			
			// Canceled, Completed and Delegated assignments cannot be reassigned.
			if (this.Status == AssignmentStatus.Canceled) 
			{
				throw new WfException(WfEnactmentRuntime.FormatResourceString("assignment already canceled.") + 
					WfEnactmentRuntime.FormatResourceString("can not reassign."));
			} 
			else if (this.Status == AssignmentStatus.Completed) 
			{
				throw new WfException(WfEnactmentRuntime.FormatResourceString("assignment already completed.") +
					WfEnactmentRuntime.FormatResourceString("can not reassign."));
			} 
			else if (this.Status == AssignmentStatus.Delegated) 
			{
                throw new WfException(WfEnactmentRuntime.FormatResourceString("assignment already delegated.") + 
					WfEnactmentRuntime.FormatResourceString("can not reassign.")); 
			}



			//写数据库
			string newAssignmenId = Guid.NewGuid().ToString() ;
			// Each occurrence of the old id in the URL is replaced by the new id for the pushed
			// message.
			string url = this.Url.Replace(this.Id, newAssignmenId);

			// Copies this row into a new one with a fresh id, the new resource's key, name and
			// position, and the current time as from date; all other columns, status included, are
			// carried over from the source row.
			string sql = 
				@"
					INSERT INTO T_WF_RunAssignment
						(FID, FNodeInstID, FProcessInstID, FResourceId, FResourceName, FProcessDefId, 
						FProcessDefName, FActivityDefId, FActivityDefName, FPackageId, FPackageName, 
						FDocHashCode, FCreationDateTime, FFromDateTime, FCompleteDateTime, FStatus, 
						FSubject, FUrl, FPriority, FSenderName, FSenderId, FReaded, FOperate,FResourcePositionID)
						SELECT ?, FNodeInstID, FProcessInstID, ?, ?, FProcessDefId, 
							FProcessDefName, FActivityDefId, FActivityDefName, FPackageId, FPackageName, 
							FDocHashCode, FCreationDateTime, ?, FCompleteDateTime, FStatus, 
							FSubject, ?, FPriority, FSenderName, FSenderId, FReaded, FOperate,?
							FROM T_WF_RunAssignment
								WHERE (FID = ?)
					" ;

			DbUtils.RunCommand( sql, 
				DbUtils.MakeVarCharInParam("", newAssignmenId, 36),
				DbUtils.MakeVarCharInParam("", resource.Key, 36),
				DbUtils.MakeNVarCharInParam("", resource.Name, 50),
				DbUtils.MakeDateTimeInParam("",DateTime.Now), 
				DbUtils.MakeNVarCharInParam("", this.Url, 2000), 
                DbUtils.MakeVarCharInParam("", resource.ResourcePostionId, 36),
				DbUtils.MakeVarCharInParam("", this._id, 36)
                );

			//发送小气泡提示消息
			string senderID = "";
			// Messages are sent in the name of the top-level process initiator: for a subprocess
			// the parent activity's container is used, and a missing initiator falls back to a
			// localized platform name.
			WfProcess process = this.Activity.Container.ParentActivity == null ? 
				this.Activity.Container : this.Activity.Container.ParentActivity.Container;

            string defInitiatorId = WorkflowRuntime.FormatResourceString("工作流管理平台", "011002024240");

			if(process.InitiatorId == null)
				senderID = defInitiatorId;
			else 
				senderID = process.InitiatorId;

			string locateName = this.Activity.Definition.Name;
			WorkflowRuntime.Adapter.PushMessage(newAssignmenId, senderID, resource.Key,1, locateName, url, this.Description, 0, DateTime.Now);

			WfAssignmentEventAudit auditRecord = WfEventAuditManager.GenerateAssignmentEventAudit(
				this.Activity, oldAssignee, resource);

			try 
			{
				// Audit failures are wrapped in WfException and happen before the cancel, so the
				// old item then stays active next to the inserted copy.
				this.Activity.Container.Requester.ReceiveEvent(auditRecord);
				WfEventAuditManager.ReceiveEvent(EventType.ProcessCreated, new WfContext(this.Activity), "");
			} 
			catch (Exception e) 
			{
                throw new WfException(e.Message, e);
			}
			
			//取消当前的任务
			this.Cancel();
			return WfAssignmentManager.GetWfAssignment(newAssignmenId);
		}

		internal static readonly string ModuleName = typeof(WfAssignment).FullName;
	}
}
