/*
 * Runs one activity instance of a workflow process: it is built from a stored row, turns its
 * participants into assignments, and starts, completes, suspends, resumes, aborts or deletes
 * itself, passing each state change to its containing process and, for subflow activities, to the
 * child process. Activate sets the running state, filters the performers by their guard
 * expressions, creates assignments and, when the start mode is automatic, runs tools, starts a
 * child process or checks completion, depending on the activity type. Complete requires the
 * definition's assignment rule to be met, hands results to the process, cancels open assignments
 * and then notifies the process. Shared data sits in the process context table (keys such as
 * @FirstActivityRun, @AllAssignmentID, @NextActivityParticipantIds and previousActivityKey) and,
 * during a web request, in session entries. The symbol defined here keeps the conditional
 * RunSubFlow call compiled in.
 */
#define RunSubFlow

using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public class WfActivity : WfExecutionObject, IDisposable
	{
		/// <summary>
		/// Fully qualified type name, held as a module identifier.
		/// </summary>
		private static readonly string ModuleName = typeof(WfActivity).FullName;
	
		/// <summary>
		/// Key of the process instance that owns this activity, read from FProcessInstId; Container
		/// resolves it through WfFactory on each access.
		/// </summary>
		private string _containerId = null;
		
		#region WfContext
		/// <summary>
		/// Created on first use by the WfContext property and then reused; RunTool passes it to
		/// each tool it runs.
		/// </summary>
		private WfContext  _wfContext	= null;
		internal WfContext WfContext
		{
			get 
			{
				if (_wfContext == null)
				{
					_wfContext = new WfContext(this);
				}
				return _wfContext;
			}
		}
		#endregion

		/// <summary>
		/// Id of this activity inside the process definition; Definition uses it to look up the
		/// model activity.
		/// </summary>
		private string _definitionId = null;
		/// <summary>
		/// Deserialized activity context and result tables. The constructor always assigns both,
		/// falling back to a one-entry table when the stored bytes cannot be read.
		/// </summary>
		private Hashtable _context = null;
		private Hashtable _result = null;

		#region constructor
		/// <summary>
		/// Builds the instance from a T_WF_RunObject-style row. It rejects rows whose FObjectType
		/// is not WfActivity, then restores the context and result blobs.
		/// </summary>
		internal WfActivity(DataRow data)
			: base(data)
		{
			// The type check comes before any field is read, so a row for another object type
			// never produces a half-filled activity.
			String objectType = DbUtils.GetStringValue(data["FObjectType"]);
			if (objectType != "WfActivity")
				throw new WfException("Execution object is not of type WfActivity.");
			_containerId = DbUtils.GetStringValue(data["FProcessInstId"]);
			_definitionId = DbUtils.GetStringValue(data["FActivityDefId"]);

			//deserialized context and result
			byte[] binaryValue;
			// When FContextData cannot be read or deserialized, a small table is serialized with
			// BinaryFormatter and fed back through the same deserializer, so _context always ends
			// up as a table built by WfRelevantDataManager.
			try
			{
				binaryValue = DbUtils.GetBinaryValue(data["FContextData"]);
				WfRelevantDataManager.DeserializedData(binaryValue, out this._context);
			}
			catch
			{
				Hashtable context = new Hashtable();
				context.Add("myKey","myValue");
				
				BinaryFormatter formatter = new BinaryFormatter();
				MemoryStream memoryStream = new MemoryStream();
				formatter.Serialize(memoryStream , context);
				binaryValue = memoryStream.ToArray();
				memoryStream.Close();
				WfRelevantDataManager.DeserializedData(binaryValue, out this._context);
			}

			// Same fallback for FResultData, so Result is set even when no result has been stored
			// yet.
			try
			{
				binaryValue = DbUtils.GetBinaryValue(data["FResultData"]);
				WfRelevantDataManager.DeserializedData(binaryValue, out this._result);
			}
			catch
			{
				Hashtable result = new Hashtable();
				result.Add("myKey","myValue");
				
				BinaryFormatter formatter = new BinaryFormatter();
				MemoryStream memoryStream = new MemoryStream();
				formatter.Serialize(memoryStream , result);
				binaryValue = memoryStream.ToArray();
				memoryStream.Close();
				WfRelevantDataManager.DeserializedData(binaryValue, out this._result);
			}
		}


		/// <summary>
		/// Re-reads the base fields, the type check and the two ids from a new row. Unlike the
		/// constructor, it leaves _context and _result as they are.
		/// </summary>
		internal void Init(DataRow data)
		{
			BaseInit(data);
			String objectType = DbUtils.GetStringValue(data["FObjectType"]);
			if (objectType != "WfActivity")
				throw new WfException(WfEnactmentRuntime.FormatResourceString("Execution object is not of type WfActivity"));
			
			_containerId = DbUtils.GetStringValue(data["FProcessInstId"]);
			_definitionId = DbUtils.GetStringValue(data["FActivityDefId"]);
		}
		#endregion

		#region History
		/// <summary>
		/// Each read runs a new query on the run event log, filtered by this activity's key.
		/// </summary>
		public override WfEventAuditCollection History
		{
			get
			{
				DataTable dataTable;
				string strSQL = @"
					SELECT *
						FROM T_WF_RunEventLog
							WHERE (FActivityKey = ?)
					";
		        // The 36-character limit matches a GUID string in its standard hyphenated form,
		        // which is how keys are generated in this class.
		        IDbDataParameter[] commandParameters = {
            		DbUtils.MakeNVarCharInParam("", this.Key, 36)};
		        DbUtils.RunSelectCommand(strSQL, out dataTable, commandParameters);
				return new WfEventAuditCollection(dataTable);
			}
		}
		#endregion

		#region HowManyAssignment
		/// <summary>
		/// Counts through the assignment manager instead of loading the Assignments collection.
		/// </summary>
		public int HowManyAssignment 
		{
			get
			{
				return WfEnactmentRuntime.AssignmentManager.GetAssignmentsCount(this);
			}
		}		
		#endregion

		#region Assignments
		/// <summary>
		/// Each access lists the assignments again through WfAssignmentManager, so loops that read
		/// it several times query several times.
		/// </summary>
		public WfAssignmentCollection Assignments 
		{
			get
			{
				return WfAssignmentManager.ListAssignment(this);
			}	
		}	

		/// <summary>
		/// Returns a new collection holding the assignments whose status equals the one asked for;
		/// it is empty when none match.
		/// </summary>
		public virtual WfAssignmentCollection GetAssignmentInStatus(AssignmentStatus status)
		{
			WfAssignmentCollection col = new WfAssignmentCollection();
			foreach (WfAssignment assignment in this.Assignments)
			{
				if (assignment.Status == status)
					col.Add(assignment);
			}
			return col;
		}	

		public bool IsMemberOfAssignment(WfAssignment assignment)
		{
			return (this.Assignments.Contains(assignment));
		}
		#endregion

		#region Container
		/// <summary>
		/// Each access looks the process up again by _containerId through WfFactory.
		/// </summary>
		public WfProcess Container
		{
			get
			{
				return WfFactory.GetWfProcess(_containerId);
			}
		}
		#endregion
		
		/// <summary>
		///	IsAllowEndFlow
		/// o	 权限1：用于控制该活动的当前处理人是否有“流程流出”的权限；
		/// </summary>
		public bool IsAllowEndFlow
		{
			// Returns false when the definition is not an Activity.
			get	
			{
				Activity activity = this.Definition as Activity;
				if(activity != null)
				return activity.IsAllowEndFlow;
				return false;
			}
		}
		
		
		/// <summary>
		/// IsAllowChooseNextActivityParticipant
		/// o	权限2：用于控制该活动的当前处理人是否有“选择下一个活动及下一个活动的参与者”的权限；
		/// </summary>
		public bool IsAllowChooseNextActivityParticipant
		{
			// When the definition requires all assignments to complete, it counts Completed and
			// Delegated assignments and refuses while that count is below total minus one. With 3
			// assignments and 1 done, 1 < 2 returns false; with 2 done it goes on to the
			// definition's IsAllowChooseParticipant flag.
			get	
			{
				Activity activity = this.Definition as Activity;

				if(activity.CompleteAllAssignments)//如果活动完成了所有的参与者
				{
					int assignCount = (this.Assignments == null)?
						0:this.Assignments.Count;
					int assignedCount = 0;
					foreach(WfAssignment assignment in this.Assignments)
					{
						if (assignment.Status == AssignmentStatus.Completed
							||assignment.Status == AssignmentStatus.Delegated)
							assignedCount ++;
					}

					if(assignedCount < (assignCount-1))
						return false;
				}


				if(activity.IsAllowChooseParticipant == true)
					return true;
			
				return false;
			}
		}

		/// <summary>
		/// IsCompleteAllAssignment
		/// </summary>
		public bool IsCompleteAllAssignment
		{
			// Uses the same counting as IsAllowChooseNextActivityParticipant, but returns true
			// once the threshold is met. For example, 4 assignments with 3 Completed or Delegated
			// gives 3 < 3, which is false, so it returns true. It is always true when
			// CompleteAllAssignments is off.
			get	
			{
				Activity activity = this.Definition as Activity;

				if(activity.CompleteAllAssignments)//如果活动完成了所有的参与者
				{
					int assignCount = (this.Assignments == null)?
						0:this.Assignments.Count;
					int assignedCount = 0;
					foreach(WfAssignment assignment in this.Assignments)
					{
						if (assignment.Status == AssignmentStatus.Completed
							||assignment.Status == AssignmentStatus.Delegated)
							assignedCount ++;
					}

					if(assignedCount < (assignCount-1))
						return false;
				}			
				
				return true;
			}
		}

		internal void Init()
		{}
		
		
		/// <summary>
		/// Turns participant definitions into resources and then into assignments. It records new
		/// assignment ids in the process context, or adds an activity-instance record to the
		/// caller's list or the session. bSendTask is passed to assignment creation; the list
		/// parameter is filled only on the collecting paths.
		/// </summary>
		private void CreateAssignments(ParticipantCollection participantDefList, bool bSendTask,ArrayList acitivityInstanceInforList)
		{
			// Create assignee list

			Activity activityDef = (Activity) this.Definition;
			// AcceptAllAssignments decides whether every resolved resource gets an assignment or
			// only the first one does.
			bool isAccept = activityDef.AcceptAllAssignments;
            WfResourceCollection resourceList = new WfResourceCollection();

            WfProcess wfProcess = this.Container;
			{
				// Applies when the start activity is a direct predecessor and the process has a
				// parent activity, that is, it runs as a child process. An Initiator participant,
				// if present, is used alone; otherwise every participant is resolved.
				if(activityDef.PreviousActivities.Contains( ((Kingdee.Erp.Base.Workflow.Model.Process)activityDef.Process).StartActivity.Id )
					&& wfProcess.ParentActivityKey != null && wfProcess.ParentActivityKey.Length != 0)
				{
					//If this is the first activity in the process, direct create its assignment as process InitiatorId
					Participant participantDef = null;
					foreach (Participant participant in participantDefList)
					{
						if(participant.ParticipantType == ParticipantType.Initiator)
						{
							participantDef = participant;
							break;
						}
					}

					if(participantDef == null)
					{
						foreach (Participant participant in participantDefList)
						{
							resourceList.AddRange(WfResourceManager.GetResource(participant,this));
						}
					}
					else
					{
						resourceList.AddRange(WfResourceManager.GetResource(participantDef,this));
					}
						//如果当前活动为流程的第一个活动，则直接设置这个活动的参与者为当前流程的发起人
				}
				else
				{
					// For every other activity, each participant is resolved. When the process
					// context carries @NextActivityParticipantIds, only resources whose key
					// appears in it are kept. The match is a case-insensitive substring test: with
					// "A01;B02", the key "b02" is kept and "C03" is dropped.
					foreach (Participant participant in participantDefList)
					{
						WfResourceCollection tmpresourceList = WfResourceManager.GetResource(participant,this);

						string subActivityPerformers = "";//如果指定了菜单的参与者,将按照菜单给出的人员来设置,如果没有指定,则按照缺省的方式
						if(this.ProcessContext.ContainsKey("@NextActivityParticipantIds"))
							subActivityPerformers = (string)this.ProcessContext["@NextActivityParticipantIds"];
						if( subActivityPerformers != string.Empty)
						{
							WfResourceCollection tmpLimitcolls = new WfResourceCollection();
							
							foreach(WfResource res in tmpresourceList)
							{
								if(subActivityPerformers.ToUpper().IndexOf(res.Key.ToUpper()) != -1)
									tmpLimitcolls.Add(res);
							}
							resourceList.AddRange(tmpLimitcolls);
						}
						else
							resourceList.AddRange(tmpresourceList);
					}
				}
			}

			// When no resource resolves and the activity is running, it suspends the activity (and
			// with it the process) and appends the activity name to the workflowacitivitynohandler
			// session entry, separated by ";".
			if(resourceList.Count == 0)
			{
				if(this.WhileOpen == WhileOpenType.Running)
				{
					IAdapter adapter = WorkflowRuntime.Adapter;
					Suspend();
					//Throw an event
					string subject = WorkflowRuntime.FormatResourceString("工作流消息：找不到活动的参与人", "011002024242");
					string content = WorkflowRuntime.FormatResourceString("流程名：", "011002024243") + activityDef.Process.Name;
					content += "\r\n--";
					string processName = activityDef.Name;
					content = content + WorkflowRuntime.FormatResourceString("活动名：", "011002024244") + processName;
					if(System.Web.HttpContext.Current != null)
					{
						string workflowactivityresp =(string) System.Web.HttpContext.Current.Session["workflowacitivitynohandler"];

						if(workflowactivityresp == null || workflowactivityresp == "")
						{
							System.Web.HttpContext.Current.Session["workflowacitivitynohandler"] = processName;
						}
						else
						{
							System.Web.HttpContext.Current.Session["workflowacitivitynohandler"] = workflowactivityresp + ";" + processName;
						}
					}
				}
				else
				{
					throw new Exception("TODO");
				}
			}
			else
			{	
				// Accept-all path: every resolved resource gets an assignment.
				if(isAccept) //同时接收
				{
					// During a web request, an existing workflowacitivityassignment session list
					// means assignments are being collected. Each resource is assigned without
					// sending a task, and an activity-instance record mapping the new ids to
					// resources is appended to that session list.
					if(System.Web.HttpContext.Current != null)
					{
						object sessionList = System.Web.HttpContext.Current.Session["workflowacitivityassignment"];
						if( sessionList != null)
						{
							Hashtable h = new Hashtable();
							foreach (WfResource resource in resourceList)
							{
								Guid assignmentId = System.Guid.NewGuid();
								string guidTmp = assignmentId.ToString();
								h.Add(guidTmp,resource);
								WfAssignment assignment = this.Assign(guidTmp,resource, true,false);
							}

							AcitivityInstanceInfor aii = new AcitivityInstanceInfor(
								Definition.Id ,Key,h);
							try
							{
								acitivityInstanceInforList = (ArrayList) sessionList;
								acitivityInstanceInforList.Add(aii);
								System.Web.HttpContext.Current.Session["workflowacitivityassignment"] = acitivityInstanceInforList;
							}
							catch{}
						}
						else
						{
							// Otherwise resources are deduplicated by key, so a person reached
							// through two participants gets one assignment. Each new id is
							// appended to @AllAssignmentID with "|": existing "g1" plus new "g2"
							// becomes "g1|g2".
							Hashtable resourceHasHashtable = new Hashtable();//用于记录已经发送的资源
							bool isChangeFlag = false;
							Hashtable processHsHT = wfProcess.ProcessContext;
							foreach (WfResource resource in resourceList)
							{
								if(!resourceHasHashtable.ContainsKey(resource.Key))
								{
									isChangeFlag = true;
									Guid assignmentId = System.Guid.NewGuid();
									string guidstr = assignmentId.ToString();
									if(processHsHT.ContainsKey("@AllAssignmentID"))
									{
										processHsHT["@AllAssignmentID"]=(string)processHsHT["@AllAssignmentID"] +"|"+guidstr;
									}
									else
										processHsHT.Add("@AllAssignmentID",guidstr);
									WfAssignment assignment = this.Assign(guidstr,resource, true,bSendTask);
									resourceHasHashtable.Add(resource.Key,resource.Key);
								}
							}
							// The process context is written back only when at least one
							// assignment was added.
							if(isChangeFlag)
							{
								wfProcess.ProcessContext = processHsHT;
							}
						}
					}
					else
					{
						// Outside a web request, the same two modes are chosen by a
						// workflowacitivityassignment entry in the process context instead of the
						// session.
						Hashtable resourceHasHashtable = new Hashtable();//用于记录已经发送的资源
						bool isChangeFlag = false;
						Hashtable processHsHT = wfProcess.ProcessContext;
						if(processHsHT.Contains("workflowacitivityassignment")) //net 已经创建任务
						{
							
							Hashtable h = new Hashtable();
							foreach (WfResource resource in resourceList)
							{
								Guid assignmentId = System.Guid.NewGuid();
								string guidTmp = assignmentId.ToString();
								h.Add(guidTmp,resource);
								WfAssignment assignment = this.Assign(guidTmp,resource, true,false);
							}

							AcitivityInstanceInfor aii = new AcitivityInstanceInfor(
								Definition.Id ,Key,h);
							try
							{
								// In this collecting mode, the caller's list is cleared and then
								// receives the single record for this activity.
								acitivityInstanceInforList.Clear();
								acitivityInstanceInforList.Add(aii);
							}
							catch{}
						}
						else
						{
							foreach (WfResource resource in resourceList)
							{
								if(!resourceHasHashtable.ContainsKey(resource.Key))
								{
									isChangeFlag = true;
									Guid assignmentId = System.Guid.NewGuid();
									string guidstr = assignmentId.ToString();
									if(processHsHT.ContainsKey("@AllAssignmentID"))
									{
										processHsHT["@AllAssignmentID"]=(string)processHsHT["@AllAssignmentID"] +"|"+guidstr;
									}
									else
										processHsHT.Add("@AllAssignmentID",guidstr);
									WfAssignment assignment = this.Assign(guidstr,resource, true,bSendTask);
									resourceHasHashtable.Add(resource.Key,resource.Key);
								}
							}
						}
						if(isChangeFlag)
						{
							wfProcess.ProcessContext = processHsHT;
						}
					}
				}
				else //不同时完成
				{
					// Not-accept-all path: only the first resolved resource gets an assignment,
					// because each loop below breaks after one pass.
					object storedInstanceInfo = null;
					if(System.Web.HttpContext.Current != null)
					{
						storedInstanceInfo = System.Web.HttpContext.Current.Session["workflowacitivityassignment"];
					}
					else
					{
						storedInstanceInfo = wfProcess.ProcessContext["workflowacitivityassignment"];
					}
					// A stored collection marker, from the session or the process context, selects
					// collecting mode. The first assignment is created without sending a task, its
					// record replaces the caller's list contents, and under a web request the list
					// is stored in the session.
					if( storedInstanceInfo != null)
					{
						Hashtable h = new Hashtable();
						foreach (WfResource resource in resourceList)
						{
							Guid assignmentId = System.Guid.NewGuid();
							string guidTmp = assignmentId.ToString();
							h.Add(guidTmp,resource);
							WfAssignment assignment = this.Assign(guidTmp,resource, true,false);
							break;//只完成一个就离开
						}

						AcitivityInstanceInfor aii = new AcitivityInstanceInfor(
							Definition.Id,Key,h);
						try
						{
							acitivityInstanceInforList.Clear();
							acitivityInstanceInforList.Add(aii);
							if(System.Web.HttpContext.Current != null)
							{
								System.Web.HttpContext.Current.Session["workflowacitivityassignment"] = acitivityInstanceInforList;
							}
						}
						catch{}
					}
					else
					{
						// Without a marker, the first resource's id is added to @AllAssignmentID
						// and saved before the assignment is created with bSendTask.
						foreach( WfResource resource in resourceList)
						{
							Guid assignmentId = System.Guid.NewGuid();
							string guidstr = assignmentId.ToString();
							Hashtable processHsHT = wfProcess.ProcessContext;
							if(processHsHT.ContainsKey("@AllAssignmentID"))
							{
								processHsHT["@AllAssignmentID"]=(string)processHsHT["@AllAssignmentID"]  +"|"+guidstr;
							}
							else
								processHsHT.Add("@AllAssignmentID",guidstr);
							wfProcess.ProcessContext = processHsHT;
							WfAssignment assignment = this.Assign(guidstr,resource, true,bSendTask);
							break;//只完成一个就离开
						}
					}
				}
			}
		}

		/// <summary>
		/// Suspends the activity when it is running and records the activity name in the
		/// workflowacitivitynohandler session entry, as CreateAssignments does. The session is read
		/// without checking that an HTTP context exists.
		/// </summary>
		private void SuspendProcess()
		{
			if( this.WhileOpen == WhileOpenType.Running)
			{
				Activity activityDef = (Activity) this.Definition;
				IAdapter adapter = WorkflowRuntime.Adapter;
				
				Suspend();
					
				//Throw an event
				string subject = WorkflowRuntime.FormatResourceString("工作流消息：找不到活动的参与人", "011002024242");
				string content = WorkflowRuntime.FormatResourceString("流程名：", "011002024243") + activityDef.Process.Name;
				content += "\r\n--";
				string processName = activityDef.Name;
				content = content + WorkflowRuntime.FormatResourceString("活动名：", "011002024244") + processName;
				string workflowactivityresp =(string) System.Web.HttpContext.Current.Session["workflowacitivitynohandler"];

				if(workflowactivityresp == null || workflowactivityresp == "")
				{
					System.Web.HttpContext.Current.Session["workflowacitivitynohandler"] = processName;
				}
				else
				{
					System.Web.HttpContext.Current.Session["workflowacitivitynohandler"] = workflowactivityresp + ";" + processName;
				}

			}
			else
			{
				throw new Exception("Activity SuspendProcess TODO");
			}
		}

		/// <summary>
		/// With append false, every existing assignment of this activity is deleted before the new
		/// one is created under the given id.
		/// </summary>
		public WfAssignment Assign(string assignmentId, WfResource resource, bool append,bool bSendTask)
		{
			if (resource == null)
				throw new ArgumentNullException("resource");
			if (!append)
			{
				foreach (WfAssignment assignment in this.Assignments)
				{
					assignment.Delete();
				}
			}
			WfAssignment retVal = WfEnactmentRuntime.AssignmentManager.CreateWfAssignment(assignmentId,
				null, this, resource, System.DateTime.Now,bSendTask);
			return retVal;
		}

		/// <summary>
		/// Same append rule as the id-based overload, but passes the extra key, url, operation,
		/// business-object name and description to the assignment manager instead of an assignment
		/// id.
		/// </summary>
		public WfAssignment Assign(WfResource resource, bool append, string newKey, string url, string operate, string BOName, string description)
		{

			if (resource == null)
				throw new ArgumentNullException("resource");
			if (!append)
			{
				foreach (WfAssignment assignment in this.Assignments)
				{
					assignment.Delete();
				}
			}
			WfAssignment retVal = WfEnactmentRuntime.AssignmentManager.CreateWfAssignment(
				null, this, resource, System.DateTime.Now, newKey, url, operate, BOName, description);
			return retVal;
		}

		/// <summary>
		/// Resolves an employee resource from its id and rejects an empty id or one that resolves
		/// to nothing. The new assignment gets a fresh GUID and always sends a task.
		/// </summary>
		public WfAssignment Assign(string resourceId, bool append)
		{
			if (resourceId == null || resourceId.Length == 0)
				throw new ArgumentException("resourceId");

			WfResource resource = WfResourceManager.GetEmployeeResourceInternal(resourceId);

			if (resource == null)
				throw new ArgumentException(WorkflowRuntime.FormatResourceString("无法通过resourceId获取资源", "011002024239") + " :''" , "resourceId");

			if (!append)
			{
				foreach (WfAssignment assignment in this.Assignments)
				{
					assignment.Delete();
				}
			}
			WfAssignment retVal = WfEnactmentRuntime.AssignmentManager.CreateWfAssignment(System.Guid.NewGuid().ToString(),
				null, this, resource, System.DateTime.Now,true);
			return retVal;
		}

		/// <summary>
		/// Creates an assignment straight from raw ids and names without resolving a resource and
		/// without removing existing assignments.
		/// </summary>
		public void Assign(string id, string resourceId, string resourceName, string userId, string userName,string resoucePosId)
		{
			WfEnactmentRuntime.AssignmentManager.CreateWfAssignment(id ,this, resourceId, resourceName, userId, userName,resoucePosId);
		}		

		#region Context, Result
		public Hashtable Context
		{
			get
			{
				return _context;
			}
			set
			{
				// The old table is cloned before saving so the audit record can compare the values
				// before and after.
				Hashtable oldContext = (Hashtable)this.Context.Clone();
				try
				{
					// Persists the new table under this activity's key. Serialization and I/O
					// failures are rethrown as InvalidDataException. FileNotFoundException derives
					// from IOException, so C# requires its catch to come before the IOException
					// catch.
					WfRelevantDataManager.SetContext(this.Key, value);
				}
				catch(System.Runtime.Serialization.SerializationException ex_)
				{
					throw new InvalidDataException(ex_.Message, ex_);
				}
				catch(FileNotFoundException ex_)
				{
					throw new InvalidDataException(ex_.Message, ex_);
				}
				catch(IOException ex_)
				{
					throw new InvalidDataException(ex_.Message, ex_);
				}

				// Generate Data Event Audit
				WfEventAuditManager.GenerateDataEventAudit(
					this,
					oldContext,
					value,
					EventType.ActivityContextChanged);
			}
		}

		public Hashtable Result
		{
			get
			{
				return _result;
			}
			set
			{
                throw new Exception("TODO");
			}
		}
		#endregion

		/// <summary>
		/// 激活
		/// </summary>
		public bool Activate(ArrayList acitivityInstanceInforList)
		{
			if (this.State == "open.running")
				throw new AlreadyRunningException();

			try
			{
				// The state setter can refuse the transition; both refusal types are rethrown as
				// CannotStartException.
				this.State = "open.running";
			}
			catch(InvalidStateException ex_)
			{
				throw new CannotStartException(ex_.Message, ex_);
			}
			catch(TransitionNotAllowedException ex_)
			{
				throw new CannotStartException(ex_.Message, ex_);
			}

			Activity activityDef = (Activity)this.Definition;
            ParticipantCollection participantDefList = activityDef.Performers;

			// The count is taken before GetParticipant filters the list, so assignment creation
			// runs whenever the definition names any performer. If every performer is filtered
			// out, CreateAssignments receives an empty list and takes its no-participant path.
			int participantDefListCount = participantDefList.Count;
	    
			ParticipantCollection rightParticipantDefList = GetParticipant(participantDefList);
			
			WfProcess wfProcess = this.Container;
			WfProcessMgr wfManager = wfProcess.Manager;
			if(participantDefListCount != 0) //是否有员工
			{
                bool isPrvoiusFlowstart = false;
				 
				Hashtable ht = this.ProcessContext; 
				// Only the first activation in a process does this check. It looks at the start
				// activity's outgoing transitions to see whether this activity directly follows
				// the start; the flag is then saved so later activations skip the check.
				if(!ht.ContainsKey("@FirstActivityRun"))//检查是否流程的第一个活动第一次进行运转 
				{ 
					Kingdee.Erp.Base.Workflow.Model.Process pdd = wfProcess.Definition; 
				
					IList transs = WfBusinessManager.GetTransFrom(pdd.StartActivity); 
				
					if(transs != null) 
					{ 
						foreach(Transition tran in transs) 
						{ 
							Activity acttmp = tran.ToActivity; 
						
							if(acttmp.Id == this.Definition.Id) 
							{ 
								isPrvoiusFlowstart = true; 
								break; 
							} 
						} 
					} 

					ht.Add("@FirstActivityRun",true);
					this.ProcessContext =ht;

				}  

				// An activity that directly follows the start on that first run creates its
				// assignments without sending tasks; every other case sends them.
				if(isPrvoiusFlowstart) 
					CreateAssignments(rightParticipantDefList, false ,acitivityInstanceInforList);
				else 
					CreateAssignments(rightParticipantDefList, true,acitivityInstanceInforList);  

			}

			// CreateAssignments may have suspended the activity for lack of participants. In that
			// case nothing is started and false is returned.
			if(this.State == "open.running")//查看任务是否是不自动开始
			{
				AutomationMode startMode = this.Definition.StartMode;
				switch (startMode)
				{
					case AutomationMode.Automatic:
						StartActivity();
						break;
					case AutomationMode.Assisted:
						break;
					default:
						break;
				}
				return true;
			}
			return false;
		}

		
		/// <summary>
		/// 检查当前的参与者是否活动
		/// </summary>
		/// <param name="participantDefListAll"></param>
		private ParticipantCollection GetParticipant(
			ParticipantCollection participantDefListAll)
		{
			ParticipantCollection participantDefList = participantDefListAll;

			Activity activity = this.Definition as Activity;

			ArrayList performersGroup = activity.PerformersGroup;

			foreach(Hashtable ht in performersGroup)
			{
			
				string[] expressValues = new string[1];
				ht.Keys.CopyTo(expressValues ,0);
				ParticipantCollection[] pCol = new ParticipantCollection[1];
				ht.Values.CopyTo(pCol ,0);

				string express = expressValues[0];
				ParticipantCollection rolesCol = pCol[0];

				if(!IsExpressValid(express))
				{
					foreach(Participant role in rolesCol)
					{
						participantDefList.Remove(role);
					}
				}
			}

			return participantDefList;
		}

		/// <summary>
		/// Evaluates the expression through the adapter against the container's process context; it
		/// returns false when that context is null.
		/// </summary>
		private bool IsExpressValid(string express)
		{
			Hashtable ht = this.Container.ProcessContext;
			if(ht != null)
			{
				IAdapter adapter = WorkflowRuntime.Adapter;
				return adapter.ExpressionCheck(express,ht);
			}
			else 
				return false;
		}


		/// <summary>
		/// 完成活动
		/// </summary>
		public void Complete()
		{
			//检查活动的选择任务是否完成
			bool assignmentCompleted = CheckAssignStatus(AssignmentStatus.Completed);
			// An activity with no assignments skips the status check entirely.
			if (this.HowManyAssignment > 0 && assignmentCompleted == false)
				throw new CannotCompleteException("All assignments have not been completed");

			WfProcess wfProcess = this.Container;
			
			//设置活动的运行结果
			try
			{
				// A bad result payload is rethrown as CannotCompleteException before any state
				// changes.
				wfProcess.ReceiveResults(this, this.Result);
			}
			catch (InvalidDataException ex_)
			{
				throw new CannotCompleteException(WorkflowRuntime.FormatResourceString("传输了错误的数据。", "011002024217")
					, ex_);
			}
			
			//更新活动的状态
			try
			{
				// Once the activity is closed, assignments still Pending or Accepted are set to
				// Canceled, so no open task remains on a completed activity.
				this.State = "closed.completed";

				foreach (WfAssignment assignment in this.Assignments)
				{
					if (assignment.Status == AssignmentStatus.Pending ||
						assignment.Status == AssignmentStatus.Accepted)
					{
						assignment.Status = AssignmentStatus.Canceled;
					}
				}		
			}
			catch(InvalidStateException ex_)
			{
				throw new CannotCompleteException(ex_.Message, ex_);
			}
			catch(TransitionNotAllowedException ex_)
			{
				throw new CannotCompleteException(ex_.Message, ex_);
			}


			Kingdee.Erp.Base.Workflow.Model.Activity definition = this.Definition;

			// For a subflow, each FormalParameter element with mode inout or out copies the
			// child's value at Id into the parent context under ParentParameterId. Mode in copies
			// nothing back.
			if (this.Definition is Subflow)
			{
				Subflow subFlowDefinition = (Subflow)this.Definition;
				WfProcess subflowInstInfor = this.SubflowInstance;
				
				string parameter = (string)subFlowDefinition.ExtendedAttributes["SubFlowParameter"];

				// The parameter text is a fragment of sibling elements; wrapping it in a root
				// element lets XmlDocument parse it.
				string xmlStr = "<root>" + parameter+ "</root>";
                
				XmlDocument xmlDoc =new XmlDocument();
          
				xmlDoc.LoadXml(xmlStr);
				XmlNodeList XNL =  xmlDoc.SelectNodes("/root/FormalParameter");
          

				System.Console.WriteLine(XNL.Count);
          
				Hashtable subWorkflowDataHt = subflowInstInfor.ProcessContext;
				Hashtable parentWorkflowDataHt = this.ProcessContext;
          
				string id ;
				string mode ;
				string actual ;
		
				foreach(XmlElement      QTEEL     in     XNL)       
				{
					id = QTEEL.Attributes["Id"].Value;
					mode = QTEEL.Attributes["Mode"].Value;
					actual = QTEEL.Attributes["ParentParameterId"].Value;

					if(mode.ToLower() == "in")
					{
					}
					else if(mode.ToLower() == "inout")
					{
						parentWorkflowDataHt[actual] = subWorkflowDataHt[id];
					
					}
					else if(mode.ToLower() == "out")
					{
						parentWorkflowDataHt[actual] = subWorkflowDataHt[id];
					}
				}
			}

			//throw Activity complete event
			foreach (EventSubscriberInfo eventSubscriberDef in definition.CompleteEventSubscribers)
				WorkflowRuntime.Adapter.SendMessage(
					eventSubscriberDef.EmployeeId,
					WorkflowRuntime.FormatResourceString("活动完成", "011002024249"),
					eventSubscriberDef.Description,
					this.Priority);
			
			// The process is notified last, so it sees the activity already closed and the data
			// already copied.
			wfProcess.ActivityComplete(this);
			
		}

		
		//Abort Activity
		public override void Abort()
		{
			AbortInternal();
			WfProcess wfProcess = this.Container;
			//Abort Process
			wfProcess.Abort();
		}

		//Abort
		internal void AbortInternal()
		{
			foreach (WfAssignment assignment in this.Assignments)
			{
				if (assignment.Status == AssignmentStatus.Pending ||
					assignment.Status == AssignmentStatus.Accepted)
				{
					assignment.Status = AssignmentStatus.Canceled;
				}
			}
			//StateSetAbort
			base.Abort();

			//abort sub workflow
			if (this.Definition is Subflow)
			{
		        Subflow subFlowDefinition = (Subflow)this.Definition;
		        ExecutionMode mode = subFlowDefinition.ExecutionMode;
				WfProcess childProcess = WfFactory.GetWfProcessByParentActivityId(this.Key);
				if (childProcess.WorkflowState == WorkflowState.Open)
				{
					childProcess.Abort();
				}
			}
		}
		
		//Terminate
		public override void Terminate()
		{
			TerminateInternal();
			WfProcess wfProcess = this.Container;
			//Terminate Process
			wfProcess.Terminate();
		}

		//Terminate
		internal void TerminateInternal()
		{
			foreach (WfAssignment assignment in this.Assignments)
			{
				if (assignment.Status == AssignmentStatus.Pending ||
					assignment.Status == AssignmentStatus.Accepted)
				{
					assignment.Status = AssignmentStatus.Canceled;
				}
			}
			//StateSet Terminate
			base.Terminate();

			//terminate sub workflow
			if (this.Definition is Subflow)
			{
				Subflow subFlowDefinition = (Subflow)this.Definition;
				ExecutionMode mode = subFlowDefinition.ExecutionMode;
				WfProcess childProcess = WfFactory.GetWfProcessByParentActivityId(this.Key);
				if (childProcess.WorkflowState == WorkflowState.Open)
				{
					childProcess.Terminate();
				}
			}
		}


		//Suspend
		public override void Suspend()
		{
			SuspendInternal();
			WfProcess wfProcess = this.Container;
			//Suspend Process
			wfProcess.Suspend();
		}

		/// <summary>
		/// For a subflow, the child is suspended only when it is open and in the running state, so
		/// a child that is already suspended or closed is left alone.
		/// </summary>
		internal void SuspendInternal()
		{
			//StateSet Suspend
			base.Suspend();

			if (this.Definition is Subflow)
			{
		        Subflow subFlowDefinition = (Subflow)this.Definition;
		        ExecutionMode mode = subFlowDefinition.ExecutionMode;
				WfProcess childProcess = WfFactory.GetWfProcessByParentActivityId(this.Key);
				if (childProcess.WorkflowState == WorkflowState.Open
					&& childProcess.State == "open.running")
				{
					childProcess.Suspend();
				}
			}
		}
	
		//Resume
		public override void Resume()
		{
			ResumeInternal();
			WfProcess wfProcess = this.Container;
			//Resume Process
			wfProcess.Resume();
		}

		/// <summary>
		/// For a subflow, the child is resumed only when its state starts with
		/// open.not_running.suspended.
		/// </summary>
		internal void ResumeInternal()
		{
			//StateSetResume
			base.Resume();

			if (this.Definition is Subflow)
			{
		        Subflow subFlowDefinition = (Subflow)this.Definition;
		        ExecutionMode mode = subFlowDefinition.ExecutionMode;
				WfProcess childProcess = WfFactory.GetWfProcessByParentActivityId(this.Key);
				if (childProcess.State.StartsWith("open.not_running.suspended"))
				{
					childProcess.Resume();
				}
			}
		}
		/// <summary>
		/// Looks up, on each access, the process whose parent activity key is this activity's key.
		/// </summary>
		public WfProcess SubflowInstance
		{
			get
			{
				return WfFactory.GetWfProcessByParentActivityId(this.Key);
			}
		}

		#region Definition
		private Kingdee.Erp.Base.Workflow.Model.Activity _definitionActivity = null;
		/// <summary>
		/// Loaded on first use from the process definition identified by the base package id,
		/// process definition id and document hash, then cached for the life of this object.
		/// </summary>
		public Kingdee.Erp.Base.Workflow.Model.Activity Definition
		{
			get
			{
				if (_definitionActivity == null)
				{
					Kingdee.Erp.Base.Workflow.Model.Process process = DefinitionManager.GetProcessDefinition(
						this._packageId,
						this._processDefId,
						this.XpdlDocumentHashCode);
					_definitionActivity = process.GetActivity(_definitionId);
				}
				return _definitionActivity;
			}
		}
		#endregion	

		/// <summary>
		/// Checks whether the assignments satisfy the requested status. For Completed with
		/// CompleteAllAssignments set, any assignment that is neither Completed nor Delegated
		/// returns false at once. Statuses [Completed, Delegated] give true. When the flag is off,
		/// a single matching assignment is enough: [Pending, Completed] gives true, while [Pending]
		/// alone gives false.
		/// </summary>
		private bool  CheckAssignStatus(AssignmentStatus status)
		{	
			bool acceptActivity = this.Definition.AcceptAllAssignments;
			bool completeActivity = this.Definition.CompleteAllAssignments;
			bool hasAssignment = false;

			foreach (WfAssignment assignment in this.Assignments)
			{	
				//hasAssignment is only a flag that means current user has a valid assignment
				if (assignment.Status == status)
				{
					hasAssignment =true;
					continue;
				}
				else if (assignment.Status == AssignmentStatus.Delegated && completeActivity != false)
				{
					hasAssignment = true;
					continue;
				}

				//There is not such an assignment and we wait for all of the assignment finished
				if ((status == AssignmentStatus.Completed && 
						completeActivity != false) ||
					(status == AssignmentStatus.Accepted &&
						acceptActivity != false))
				{
					return(false);
				}		

			}

			//There is not any assignment
			if ((status == AssignmentStatus.Completed && 
					completeActivity != false) ||
				(status == AssignmentStatus.Accepted &&
					acceptActivity != false))
			{
				return (true);
			}
			//Assignment(s) competed and the other(s) are delegated
			if (hasAssignment) 
			{
				return (true);
			}
			return (false);
		}
		
		//Satrt Activity, include all kind of Activity Type
		private void StartActivity()
		{
			Kingdee.Erp.Base.Workflow.Model.Activity activityDef = (Activity) this.Definition;
			foreach (EventSubscriberInfo eventSubscriberDef in activityDef.StartEventSubscribers)
				WorkflowRuntime.Adapter.SendMessage(
					eventSubscriberDef.EmployeeId,
					WorkflowRuntime.FormatResourceString("活动启动", "011002024247"),
					eventSubscriberDef.Description,
					this.Priority);

			//设置活动开始的参数
			Hashtable ht = this.ProcessContext;
			ht["previousActivityKey"] = this.Key;
			this.ProcessContext =ht;
            ActivityType actType = this.Definition.Type;
			switch (actType)
			{
				case ActivityType.Route:
                case ActivityType.BlockActivity:
				case ActivityType.CompositeActivity:
				{
					CheckComplete();
					break;
				}
                case ActivityType.AtomicActivity:
				{
					// An atomic activity with assignments waits for them; without any, it runs its
					// tools at once.
					if (this.HowManyAssignment == 0)
					{
						RunTool();
					}
					else
					{
						//do nothing because we must wait for assignment completed
						//it may have not been accepted.
					}
					break;
				}
                case ActivityType.SubFlowActivity:
				{
					RunSubFlow();
					break;
				}
				default:
					throw new WfException("Illegal activity type");
			} //end switch
		}

		/// <summary>
		/// With an automatic finish mode, every assignment is forced to Completed so the check in
		/// Complete passes, and the activity completes at once. Other modes wait for Complete to be
		/// called from outside.
		/// </summary>
		internal void CheckComplete()
		{
			AutomationMode mode = this.Definition.FinishMode;
			switch (mode)
			{
				case AutomationMode.Automatic:
					//Complete all Assignments
					foreach (WfAssignment assignment in this.Assignments)
					{
						assignment.Status = AssignmentStatus.Completed;
					}
					Complete();
					break;
				case AutomationMode.Assisted:
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Runs each tool of an atomic activity with this activity's WfContext, then checks for
		/// completion. When there are no tools, it goes straight to CheckComplete.
		/// </summary>
		private void  RunTool()
		{
			ToolCollection toolDefList = null;
			
			try
			{
				// A definition that is not an AtomicActivity fails the cast, which is rethrown as
				// WfException.
				toolDefList = ((AtomicActivity)this.Definition).Tools;
			}
			catch (Exception ex_)
			{
				throw new WfException(ex_.Message, ex_);
			}

			if (toolDefList == null)
			{
				CheckComplete();
				return;
			}

			ArrayList results = new ArrayList();

			WfProcess wfProcess = this.Container;
		    foreach ( Tool toolDef in toolDefList)  
		    {
				string applicationId = toolDef.Id;
				// For application tools, the tool id is used to look up the application in the
				// process definition.
				if(toolDef.Type ==  ToolType.Application)
				{
					Application application = ((Kingdee.Erp.Base.Workflow.Model.Process)wfProcess.Definition).GetApplication(applicationId);
					WfToolManager.Run(
						toolDef,
						application,
						this.WfContext);
				}
				else
				{
					throw new WfException("TODO");
				}
			} //end for

			CheckComplete();
		}

		/// <summary>
		/// Under the Conditional attribute, calls to this method are compiled only where RunSubFlow
		/// is defined, which the #define at the top of the file ensures.
		/// </summary>
		[System.Diagnostics.Conditional("RunSubFlow")]
		private void RunSubFlow()
		{
			Subflow subFlowDef = null;
			try
			{
				subFlowDef = (Subflow) this.Definition;
			}
			catch (Exception ex_)
			{
				throw new WfException(ex_.Message, ex_);
			}
			if (subFlowDef == null)
				throw new WfException(WorkflowRuntime.FormatResourceString("找不到子流程，Id是", "011002024241") + subFlowDef.Id + "'");

			ExecutionMode mode = subFlowDef.ExecutionMode;

			WfProcessMgr wfProcessMgr = WfFactory.GetWfProcessMgr(
				subFlowDef.Package.Id,
				subFlowDef.SubProcessId);

			//use the same requester, because the requester must be someone allowed to run the parent process
			WfProcess wfProcess = this.Container;
			
			// The child process uses the parent's requester, this activity as its parent, a new
			// GUID key and the parent's instance name; its initiator is then copied from the
			// parent.
			WfProcess subflowInstance = wfProcessMgr.CreateProcess(
				wfProcess.Requester, 
				this,
				System.Guid.NewGuid().ToString(),
				wfProcess.ProcessInstName
				);

			WfFactory.SetWfProcessInitiator(subflowInstance.Key, wfProcess.InitiatorId, wfProcess.InitiatorName);
			//启动子流程

			try
			{
				string parameter = (string)subFlowDef.ExtendedAttributes["SubFlowParameter"];

				string xmlStr = "<root>" + parameter+ "</root>";
                
				XmlDocument xmlDoc =new XmlDocument();
          
				xmlDoc.LoadXml(xmlStr);
				// Each SubFlowParameter element with mode in or inout copies the parent context
				// value at ParentParemeterId into the child context under Id; mode out copies
				// nothing here.
				XmlNodeList XNL =  xmlDoc.SelectNodes("/root/SubFlowParameter");
          

				System.Console.WriteLine(XNL.Count);
          
				Hashtable subWorkflowDataHt = subflowInstance.ProcessContext;
				Hashtable parentWorkflowDataHt =this.ProcessContext;
          
				string id ;
				string parameterMode ;
				XmlAttribute xmlAttr ;
				string actual ;
		
				foreach(XmlElement      QTEEL     in     XNL)       
				{
					id = QTEEL.Attributes["Id"].Value;
					parameterMode = QTEEL.Attributes["Mode"].Value;
					xmlAttr = QTEEL.Attributes["ParentParemeterId"];
					actual = xmlAttr.Value;
					
					if(parameterMode.ToLower() == "in")
					{
						subWorkflowDataHt[id] = parentWorkflowDataHt[actual];
					}
					else if(parameterMode.ToLower() == "inout")
					{
						subWorkflowDataHt[id] = parentWorkflowDataHt[actual];
					}
					else if(parameterMode.ToLower() == "out")
					{
					}
				}

				// Setting @FirstActivityRun makes the child's first activation skip the
				// start-transition check in Activate, so the child's first activity sends tasks.
				if(!subWorkflowDataHt.ContainsKey("@FirstActivityRun"))
				{
					subWorkflowDataHt.Add("@FirstActivityRun",true);
				}
				subflowInstance.ProcessContext = subWorkflowDataHt;
			}
			catch(Exception ex)
			{
				// A failure while mapping parameters suspends this activity and its process; the
				// child is still started below.
				string test = ex.Message;
				this.Suspend();
			}
			
			subflowInstance.Start();

			// An asynchronous subflow leaves this activity open after starting the child; a
			// synchronous one checks completion right after Start returns.
			if (mode == ExecutionMode.Asynchronous)
			{
				return;
			}		

			CheckComplete();
		}

		/// <summary>
		/// Disposes each assignment and drops this activity from the activity cache, without
		/// deleting stored rows.
		/// </summary>
		public void Dispose()
		{
            foreach (WfAssignment assignment in this.Assignments)
			{
				assignment.Dispose();
			}

			WfFactory.ActivityCache.Remove(this.Key);
		}
		
		//Delete Activity
		public override void Delete()
		{
			//Delete Assignment
			foreach (WfAssignment assignment in this.Assignments)
			{
				assignment.Delete();
			}

			//Delete Activity
			DeleteInternal(true);
		}

		//Delete Activity
		internal void Delete(bool deleteCache)
		{
			//Delete Assignment
			foreach (WfAssignment assignment in this.Assignments)
			{
				assignment.Delete();
			}

			//Delete Activity
			DeleteInternal(deleteCache);
		}

		//Delete Activity
		private void DeleteInternal(bool deleteCache)
		{
			// The object-type filter keeps the delete limited to the activity row with this key.
			string strSQL = @"
				DELETE FROM T_WF_RunObject
					WHERE (FKey = ?) AND (FObjectType = N'WfActivity')
				";
			IDbDataParameter[] commandParameters = {
            	DbUtils.MakeVarCharInParam("", this.Key, 36)};
			DbUtils.RunCommand(strSQL, commandParameters);

			if (deleteCache == true)
				WfFactory.ActivityCache.Remove(this.Key);
		}

		private void setLimitService()
		{
		}

		/// <summary>
		/// Hands the current Result to the process without changing this activity's state, unlike
		/// Complete.
		/// </summary>
		public void SetResults()
		{
			this.Container.ReceiveResults(this, this.Result);
		} 



		/// <summary>
		/// Returns the assignee keys of Completed assignments, in assignment order, duplicates
		/// included.
		/// </summary>
		internal string[] GetPerformerList()
		{
			ArrayList resultArray = new ArrayList(); 

			WfAssignmentCollection assignmentList 
				= this.GetAssignmentInStatus(AssignmentStatus.Completed);

			foreach(WfAssignment assignment in assignmentList)
			{
				resultArray.Add(assignment.Assignee.Key);
			}

			string [] results = new string [resultArray.Count];
			resultArray.CopyTo(results);
			return results;
		}

		/// <summary>
		/// 得到指定活动分配的任务中的岗位列表,主要是对Net而言
		/// </summary>
		internal string[] GetPerformerListByAssignmentAssigned()
		{
			// Collects each distinct position id from Pending or Completed assignments, keeping
			// the order of first appearance.
			ArrayList resultArray = new ArrayList(); 
			WfAssignmentCollection assignmentList = new WfAssignmentCollection();
			foreach(WfAssignment assignment in this.Assignments)
			{
				if(assignment.Status == AssignmentStatus.Pending 
					|| assignment.Status == AssignmentStatus.Completed)
				{
					if(!resultArray.Contains(assignment.ResourcePostionId ))
						resultArray.Add(assignment.ResourcePostionId);
				}
			}
			string [] results = new string [resultArray.Count];
			resultArray.CopyTo(results);
			return results;
		}

		/// <summary>
		/// Returns the position ids of Completed assignments, duplicates included.
		/// </summary>
		internal string[] GetPerformerPosList()
		{
			ArrayList resultArray = new ArrayList(); 

			WfAssignmentCollection assignmentList 
				= this.GetAssignmentInStatus(AssignmentStatus.Completed);

			foreach(WfAssignment assignment in assignmentList)
			{
				resultArray.Add(assignment.ResourcePostionId );
			}

			string [] results = new string [resultArray.Count];
			resultArray.CopyTo(results);
			return results;
		}
		/// <summary>
		/// 得到指定活动已完成任务的人员名称列表
		/// </summary>
		internal string[] GetPerformerNameList()
		{
			// Returns the assignee names of Completed assignments, in assignment order.
			ArrayList resultArray = new ArrayList(); 

			WfAssignmentCollection assignmentList 
				= this.GetAssignmentInStatus(AssignmentStatus.Completed);

			foreach(WfAssignment assignment in assignmentList)
			{
				resultArray.Add(assignment.Assignee.Name);
			}

			string [] results = new string [resultArray.Count];
			resultArray.CopyTo(results);
			return results;
		}


		private Kingdee.Erp.Base.Workflow.Model.Process _processDefinition = null;
		/// <summary>
		/// Taken from the container's definition on first read and cached afterwards.
		/// </summary>
		public override Kingdee.Erp.Base.Workflow.Model.Process ProcessDefinition
		{
			get
			{
				if (_processDefinition == null)
					_processDefinition = (Kingdee.Erp.Base.Workflow.Model.Process)(this.Container.Definition);
				return _processDefinition;
			}
		}
		internal override WfProcess ProcessInstance
		{
			get
			{
				return this.Container;
			}
		}
		/// <summary>
		/// Sends the message to each responsible listed in the process definition's redefinable
		/// header; when there is no header, nothing is sent.
		/// </summary>
		private void SendMessageToResponsible(string subject, string content, int priority)
		{
			IAdapter adp = WorkflowRuntime.Adapter;
			Kingdee.Erp.Base.Workflow.Model.Process wfProcessDefinition = Container.Definition as Kingdee.Erp.Base.Workflow.Model.Process;

			if (wfProcessDefinition.RedefinableHeader != null)
			{
				foreach (Responsible responsible in wfProcessDefinition.RedefinableHeader.Responsibles)
				{
					adp.SendMessage(responsible.Id, subject, content, priority);
				}
			}
		}
	}

}
