/*
 * Connects business documents to the workflow runtime. For a business object, an operation and a
 * user, it first looks for an open assignment already bound to that object. Failing that, it finds
 * a registered process definition whose first tool-bearing activity handles that object name and
 * operation, starts a new process instance and hands back the instance's first assignment. Three
 * tables carry the shared state: T_WF_RunBizObjProc (filled by RegisterRunBizObjProcDef and read
 * by GetWfProcessDef), T_WF_RunBusinessInfo (initiator per process instance) and
 * T_WF_RefBusinessObject (business object to process instance and assignment). Assignment queries
 * treat status 0 or 1 as open, and definitions are walked from the start activity by
 * GetFirstToolActivity.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// BusinessManager类，是Workflow Runtime和业务应用程序的接口
	/// </summary>
	public class WfBusinessManager
	{
		/// <summary>
		/// 获取工作流信息
		/// </summary>
		/// <param name="businessObjName">业务对象名称</param>
		/// <param name="businessObjId">业务对象ID</param>
		/// <param name="operation">操作类型</param>
		/// <param name="userId">用户ID</param>
		/// <param name="userName">用户姓名</param>
		/// <param name="proInstName">流程实例名称</param>
		/// <param name="assignmentId">指派ID</param>
		/// <param name="appParameters">应用程序参数　</param>
		/// <returns>布尔值</returns>
		public static bool GetWfAssignmentInfo(string businessObjName,string businessObjId,string operation,string userId,string userName,string proInstName,ref string assignmentId,out string[] appParameters)
		{
			// With no assignment given, one is resolved, which may start a new process; because
			// assignmentId is passed by ref, the resolved id reaches the caller. With an
			// assignment given, it must still exist in status 0 or 1.
			if(assignmentId == null || assignmentId.Length == 0)
			{
				assignmentId = GetAssignmentId(businessObjName,businessObjId,operation,userId,userName,proInstName);
				if(assignmentId == null || assignmentId.Length == 0)
				{
					appParameters = null;
					return false;
				}
			}//验证给定Assignment还存在，同时是打开的节点
			else if(!IsAcceptedAssignment(assignmentId))
			{
				appParameters = null;
				return false;
			}

			// An assignment with no output parameters is completed immediately, and the method
			// still returns true. GetAppOutParameters gives an empty array, not null, in that
			// case.
			GetAppOutParameters(assignmentId,out appParameters);
			if(appParameters == null || appParameters.Length == 0)
			{
				WfAssignment wfAssignment = WfAssignmentManager.GetWfAssignment(assignmentId);
				wfAssignment.Complete();
			}
			return true;
		}

		/// <summary>
		/// 获取指派
		/// </summary>
		/// <param name="businessObjName">业务对象名称</param>
		/// <param name="businessObjId">业务对象ID</param>
		/// <param name="operation">操作类型</param>
		/// <param name="userId">用户ID</param>
		/// <param name="userName">用户姓名</param>
		/// <param name="proInstName">流程实例名称</param>
		/// <returns></returns>
		public static string GetAssignmentId(string businessObjName,string businessObjId,string operation,string userId,string userName,string proInstName)
		{
			string assignmentId = null;			
			// An open assignment already bound to this object, operation and user takes priority.
			// A definition lookup and a new process start happen only when none is found.
			assignmentId = GetAssignmetIdBind(businessObjId,operation,userId);
			if(assignmentId == null || assignmentId.Length == 0)
			{
				Activity activity;
				Process process;
				// With any empty argument this returns both outs as null and nothing is started,
				// so the method returns null. When the arguments are non-empty but no definition
				// matches, it throws instead of returning.
				GetWfProcessDef(businessObjName,operation,userId,out process,out activity);
				if(process != null && activity != null)
				{	
					//启动流程实例，返回新创建的流程实例
					CreateAndStartWfProcess(process.Package.Id,process.Id,activity,userId,userName,businessObjName,businessObjId,proInstName,out assignmentId);
					return assignmentId;
				}
			}
			return assignmentId;
		}

		/// <summary>
		/// 判断是否为已接受的指派
		/// </summary>
		/// <param name="assignmentId">指派ID</param>
		/// <returns>布尔值</returns>
		public static bool IsAcceptedAssignment(string assignmentId)
		{
			//sql语句
			string sqlStr = @"
						SELECT FID
							FROM T_WF_RunAssignment
								WHERE (FID = ?)
									AND (FStatus = ? OR FStatus = ?)
						";

			// The open statuses are passed as the strings "1" and "0", matching the other
			// assignment queries in this class.
			object assignmentFid = DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeVarCharInParam("FID",assignmentId,36),
												   DbUtils.MakeNVarCharInParam("FStatus",1.ToString(),50),
												   DbUtils.MakeNVarCharInParam("FStatus",0.ToString(),50));

			// A missing row gives null from the scalar query, and a null column gives DBNull, so
			// both mean the assignment is not open.
			return (assignmentFid != null && assignmentFid != DBNull.Value);
		}

		
		/// <summary>
		/// 注册工作流信息
		/// </summary>
		/// <param name="processInstId">流程实例ID</param>
		/// <param name="userId">用户ID</param>
		/// <param name="userName">用户姓名</param>
		/// <param name="BOName">业务对象名称</param>
		/// <param name="BOId">业务对象ID</param>
		public static void RegisterProcessStartInfo(string processInstId,string userId,string userName,string BOName,string BOId)
		{
			//sql语句
			string sqlStr = @"
						INSERT INTO T_WF_RunBusinessInfo
							(FProcInstId, FInitiatorId, FInitiatorName, FBOInstId, FBOName)
						VALUES (?, ?, ?, ?,?)
						";

			// Values follow the column list, so BOId precedes BOName here even though the method
			// takes BOName first.
			DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",processInstId,36),
									  DbUtils.MakeVarCharInParam("",userId,36),
									  DbUtils.MakeVarCharInParam("",userName,50),
									  DbUtils.MakeVarCharInParam("",BOId,36),
									  DbUtils.MakeVarCharInParam("",BOName,50));
		}


		/// <summary>
		/// 注销工作流信息
		/// </summary>
		/// <param name="processInstId">流程实例ID</param>
		public static void UnRegisterProcessStartInfo(string processInstId)
		{
			//sql语句
			string sqlStr = @"
					DELETE FROM T_WF_RunBusinessInfo WHERE (FProcInstId = ?)
				";

			// Every start-info row for the instance is removed, not just one.
			DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",processInstId,36));
		}

		/// <summary>
		/// 判断流程实例是否由业务实体进行发起
		/// </summary>
		/// <param name="processInstId">流程实例ID</param>
		/// <param name="activityDef">活动定义</param>
		/// <param name="userId">用户ID</param>
		/// <returns>布尔值</returns>
		public static bool IsCreateByBusiness(string processInstId,Activity activityDef,out string userId)
		{
			// userId stays null when no start-info row exists for the instance; the method can
			// still return true in that case.
			userId = null;
			//得到流程实例发起人

			//sql语句
			string sqlStr = @" 
					SELECT FInitiatorId
						FROM T_WF_RunBusinessInfo
							WHERE (FProcInstId = ?)
					";
			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",processInstId,36));
			if(dt.Rows.Count > 0)
			{
				userId = DbUtils.GetStringValue(dt.Rows[0]["FInitiatorId"]);
			}

			ToolCollection toolCollection = new ToolCollection();
			try
			{
				// A non-atomic activity fails the cast, and the error is rethrown as WfException.
				toolCollection = ((AtomicActivity)activityDef).Tools;
			}
			catch(Exception e)
			{
				throw new WfException(e.Message,e);
			}

			// More than one tool is rejected. An empty collection passes, the loop below does
			// nothing, and the result is false.
			if(toolCollection == null || toolCollection.Count > 1)
			{
				throw new WfException("Error");//工具集为空,或者工具集中的元素个数不为1
			}

			bool isCreateByBusiness = false;

			foreach(Tool tool in toolCollection)
			{
				string applicationId = tool.Id;
				if(tool.Type == ToolType.ApplicationTool)
				{//应用程序工具
					Application app = null;
					if(!activityDef.Process.Applications.Contains(tool.Id)) //工作流实例的活动没有关联的应用程序
					{
						throw new Exception("Can't find Application");//无法获得应用程序
					}

					app = activityDef.Process.Applications[tool.Id] as Application;
					// The comparison ignores case, so an application whose Operate is "Add" or
					// "NEW" counts as a creating operation.
					if(app.Operate.ToLower().Equals("new") || app.Operate.ToLower().Equals("add"))//如果业务操作是新增
					{
						isCreateByBusiness = true;
						break;
					}
				}
			}
			return isCreateByBusiness;
		}
						
		/// <summary>
		/// 通过业务对象ID获得指派
		/// </summary>
		/// <param name="businessObjId">业务对象id</param>
		/// <param name="operation">操作类型</param>
		/// <param name="userId">用户ID</param>
		/// <returns>指派id</returns>
		public static string GetAssignmetIdBind(string businessObjId,string operation,string userId)
		{
			//SQL语句
			string sqlStr = @"		
						SELECT A.FID,A.FResourceId
						FROM T_WF_RunAssignment A INNER JOIN
							T_WF_RefBusinessObject B ON A.FProcessInstID = B.FProcInstId
						WHERE (A.FProcessInstID = B.FProcInstId) AND (B.FBOId = ?)	
								AND (A.FResourceId = ?) AND (A.FOperate = ?)
								AND (A.FStatus = ? OR A.FStatus = ?)
						";
			DataTable dt;
			// Only tasks in status 0 or 1 are taken; the first row the database returns is used.
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeNVarCharInParam("",businessObjId,36),
													 DbUtils.MakeNVarCharInParam("",userId,50),
													 DbUtils.MakeNVarCharInParam("",operation,50),
													 DbUtils.MakeNVarCharInParam("FStatus",1.ToString(),50),
													 DbUtils.MakeNVarCharInParam("FStatus",0.ToString(),50));

			// Only the first row is taken, and the result is null when no row matches. Note the
			// argument order (object id, operation, user) differs from the three-argument
			// GetAssignmentId.
			string assignId = null;
			foreach(DataRow row in dt.Rows)//保证Assignment已Open，返回唯一的Assignment
			{
				assignId = DbUtils.GetStringValue(row["FID"]);
				break;
			}
			return assignId;
		}

		
		/// <summary>
		/// 注册与业务对象相关的流程定义
		/// </summary>
		/// <param name="package">包定义</param>
		/// <param name="processDef">流程定义</param>
		/// <returns></returns>
		public static bool RegisterRunBizObjProcDef(Package package,Process processDef)
		{
			bool retVal = false;
			// Null arguments return false before anything is deleted.
			if(package == null || processDef == null)
			{
				return false;
			}

			// Existing rows for this package and process are deleted first, so registering the
			// same definition again replaces its rows instead of duplicating them.
			try
			{
				//先删除所有相关信息
				//sql语句
				string sqlStr = @"
							DELETE FROM T_WF_RunBizObjProc
								WHERE (FPackageId =?)
									AND (FProcDefId =?)		
						";

				DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",package.Id,36),
										  DbUtils.MakeVarCharInParam("",processDef.Id,36));
			}
			catch(Exception e)
			{
				throw new WfException(e.Message,e);
			}

			//获取所有具有工具集的第一个activity,如果有工具集中的工具个数不为1?
			Activity firstActivity = processDef.StartActivity;
			ArrayList firstActivityDefList = null;
			// This collects the first atomic activities reachable from the start. For a subflow,
			// these belong to the subprocess definition, yet their rows are stored under this
			// package and process id.
			GetFirstToolActivity(firstActivity,out firstActivityDefList);

			// The result is true if at least one activity inserted at least one row.
			foreach(Activity firstToolActivityDef in firstActivityDefList)
			{
				if(AddRunBizObjForSingleActivity(package.Id,processDef.Id,firstToolActivityDef))
				{
					retVal = true;
				}
			}			
			return retVal;
		}

		/// <summary>
		/// 为含有业务对象工具的活动， 给它添加记录
		/// </summary>
		/// <param name="packageId">包ID</param>
		/// <param name="processDefId">流程定义ID</param>
		/// <param name="activityDef">活动定义</param>
		/// <returns>布尔值</returns>
		private static bool AddRunBizObjForSingleActivity(string packageId,string processDefId,Activity activityDef)
		{
			bool retVal = false;
			if(activityDef == null)
			{
				return false;
			}			
			string actDefId = activityDef.Id;


			//对工具集内的工具
			ToolCollection toolCollection = new ToolCollection();
			try
			{
				toolCollection = ((AtomicActivity)activityDef).Tools;
			}
			catch(Exception e)
			{
				throw new WfException(e.Message,e);
			}

			//工具集为空,或者工具集中的元素个数不为1
			if(toolCollection == null || toolCollection.Count > 1)
			{
				throw new WfException("Error");//工具集为空,或者工具集中的元素个数不为1
			}
			
			//用中tool来得到对应的application
			foreach(Tool tool in toolCollection)
			{
				string applicationId = tool.Id;
				if(tool.Type == ToolType.ApplicationTool)
				{//应用程序工具
					Application app = null;
					if(!activityDef.Process.Applications.Contains(tool.Id)) //工作流实例的活动没有关联的应用程序
					{
						throw new Exception("Can't find Application");//无法获得应用程序
					}

					app = activityDef.Process.Applications[tool.Id] as Application;

					//得到application的操作类型
					if(app.Operate == null || app.Operate.Length == 0)
					{
						continue;
					}
					
					//得到应用程序相关的参与人
					if(activityDef.Performers.Count == 0)
					{
						continue;
					}
					
					//增补相应的记录
					foreach(Participant performer in activityDef.Performers)
					{
						try
						{
							//sql语句
							String sqlStr = @"
											INSERT INTO T_WF_RunBizObjProc
												(FPackageId,FProcDefId,FActDefId,FBizObjName,FOperation,FPerformerID,FPerformerType)
											VALUES(?, ?, ?, ?, ?, ?, ?)
											";

							DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",packageId,36),
													  DbUtils.MakeVarCharInParam("",processDefId,36),
													  DbUtils.MakeVarCharInParam("",actDefId,36),
													  DbUtils.MakeVarCharInParam("",app.BOName,36),//SendBizReqEntity
													  DbUtils.MakeNVarCharInParam("",app.Operate.ToLower(),50),//new,add
													  DbUtils.MakeVarCharInParam("",performer.Id,36),
													  DbUtils.MakeNVarCharInParam("",performer.ParticipantType.ToString(),50));
							retVal = true;
						}
						catch(Exception e)
						{
							throw new WfException(e.Message,e);
						}
					}
				}
			}
			return retVal;

		}


		/// <summary>
		/// 得到参与该业务对象处理的流程定义	
		/// </summary>
		/// <param name="businessObjName">业务对象名称</param>
		/// <param name="operate">操作类型</param>
		/// <param name="userId">用户ID</param>
		/// <param name="processDef">流程定义</param>
		/// <param name="activityDef">活动定义</param>
		public static void GetWfProcessDef(string businessObjName,string operate,string userId,out Process processDef,out Activity activityDef)
		{
			processDef = null;
			activityDef = null;
			StringBuilder strBuilder = new StringBuilder();

			// Empty input returns with both outs null and raises no error, unlike the not-found
			// case below.
			if(businessObjName == null || operate == null || userId == null || businessObjName.Length == 0 || operate.Length == 0 || userId.Length == 0)
			{
				return;
			}

			//SQL语句
			string sqlStr = @"
						SELECT *
						FROM T_WF_RunBizObjProc
						WHERE (FBizObjName = ?) AND (FOperation = ?)
						";

			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",businessObjName,36),
												   DbUtils.MakeNVarCharInParam("",operate.ToLower(),50));
			bool isFindDef = false;
			// This records whether any row matched the object name and operation, before the later
			// filters run, and only chooses which error message is thrown at the end.
			if(dt.Rows.Count > 0)
			{
				isFindDef = true;	//后面如果出现错误信息时根据这个变量的值进行判断 
			}
			
			foreach(DataRow row in dt.Rows)
			{
				//得到符合条件的参数值
				string packageId = DbUtils.GetStringValue(row["FPackageId"]);
				string procDefId = DbUtils.GetStringValue(row["FProcDefId"]);
				// Rows for process definitions that have a parent process are skipped.
				string procParentDefId = WfFactory.GetParentProcessId(procDefId);
				if(procParentDefId != null && procParentDefId.Length > 0)
				{//忽略子流程定义
					continue;
				}
				string perfId = DbUtils.GetStringValue(row["FPerformerID"]);
				string perfType = DbUtils.GetStringValue(row["FPerformerType"]);				
				string defActId = DbUtils.GetStringValue(row["FActDefId"]);

				//控制可用流程定义的有效期
				processDef = DefinitionManager.GetProcessDefinition(packageId,procDefId);	
				DateTime validFrom = processDef.Header.ValidFrom;
				DateTime validTo = processDef.Header.ValidTo;
				DateTime nowTime = DateTime.Today;
				if(validFrom> nowTime || validTo < nowTime)
				{
					processDef = null;
					continue;
				}

				Activity startActProc = processDef.StartActivity;
				ArrayList firstActivityList = new ArrayList();

				//根据defActId来获得定义
				GetFirstToolActivity(startActProc,out firstActivityList);
				// The activity recorded in the row must be one of the definition's first tool
				// activities; if it is not, processDef stays set and the next row overwrites it.
				foreach(Activity definition in firstActivityList)
				{
					if(definition.Id == defActId)
					{
						activityDef = definition;
						break;
					}
				}
				//找到了defActId相同的活动
				if(activityDef != null)
				{
					break;
				}

			}//检查完所有的记录

			// Either out still being null is an error. isFindDef picks the localized message:
			// matching rows existed but none fit (the text asks the administrator to check the
			// activity's participants), or no matching process was found at all.
			if(processDef == null || activityDef == null)
			{
				//若存在匹配的流程，则需提示用户检查节点上是否包含当前用户或角色
				if(isFindDef)
				{
					throw new Exception(Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.FormatResourceString("找到匹配的流程，但当前执行人与流程定义中的参与人不匹配，请通知工作流管理员检查工作流模型定义当前活动的参与人定义。", "011002024255"));
				}
		        else
				{
					throw new Exception(Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.FormatResourceString("未能找到匹配的工作流流程，请确定是否具有该操作的权限，或通知工作流管理员检查是否存在匹配的流程。", "011002024256"));					
				}
				
			}
		}


		/// <summary>
		/// 判断参与者和用户是否匹配
		/// </summary>
		/// <param name="performerId">参与者ID</param>
		/// <param name="performerType">参与者类型</param>
		/// <param name="userId">用户ID</param>
		/// <returns>布尔值</returns>
		private static bool IsPerformerMatch(string performerId,string performerType,string userId)
		{
			// Parsing ignores case and throws for a name that is not a ParticipantType member.
			ParticipantType perfType = (ParticipantType)System.Enum.Parse(typeof(ParticipantType),performerType,true);
			ArrayList userIdList = new ArrayList();
			switch(perfType)
			{
				// A User performer matches only by equal id. Other types collect resource ids from
				// WfResourceManager, TheRelevantPerson never matches, and unlisted types fall
				// through to the empty list and return false.
				case ParticipantType.User :
					if(performerId == userId)
					{
						return true;
					}
					break;

				case ParticipantType.OrgUnit:
					userIdList = WfResourceManager.GetOrgUnitResourceIdListById(performerId,true);
					break;

				case ParticipantType.OrgUnitPrincipal:
					userIdList = WfResourceManager.GetOrgUnitPrincipalResourceIdById(performerId);
					break;

				case ParticipantType.ScopeOrgUnit:
					userIdList = WfResourceManager.GetOrgUnitResourceIdListById(performerId,false);
					break;

				case ParticipantType.Position:
					userIdList = WfResourceManager.GetPositionResourceIdListById(performerId);
					break;
					
				case ParticipantType.TheRelevantPerson :
					return false;
											
				default:
					break;
			}

			if(userIdList.Contains(userId))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 获得流程定义中的第一个具有工具的活动
		/// </summary>
		/// <param name="activity">活动</param>
		/// <param name="activityDefList">活动定义</param>
		public static void GetFirstToolActivity(Activity activity,out ArrayList activityDefList)
		{
			// The list is always created, so the paths that return early hand back an empty list.
			activityDefList = new ArrayList();

			switch(activity.Type)
			{
				// Each outgoing branch of the start is followed and the results are concatenated.
				// For example, start to atomic A and start to subflow S, whose start leads to
				// atomic B, gives [A, B]; two transitions to the same activity add it twice.
				case ActivityType.StartingActivity :
					IList tmpActList1 = GetTransFrom(activity);
					if(tmpActList1 == null)
					{
						return ;
					}
					else if(tmpActList1.Count == 0)
					{
						return;
					}
					else if(tmpActList1.Count > 0)
					{
						foreach(Transition transition in tmpActList1)
						{
							Activity transitionActivity = transition.ToActivity;
							ArrayList nextActivityList = new ArrayList();
							GetFirstToolActivity(transitionActivity,out nextActivityList);
							activityDefList.AddRange(nextActivityList);
						}
						return;
					}
					break;
				case ActivityType.Subflow :
					GetFirstToolActivityFromSubflow(activity,out activityDefList);
					return;

				// Descent stops at the first atomic activity on each path.
				case ActivityType.Atomic :
					activityDefList.Add(activity);
					return;

				// An ending activity breaks out of the switch and reaches the exception below, as
				// does any type without its own case; a Paythrough activity yields an empty list.
				case ActivityType.EndingActivity :
					break;

				case ActivityType.Paythrough :
					return;

				case ActivityType.Routing:
					throw new Exception("TODO");
					
				default :
					break;
			}
			throw new Exception("Error type");
		}

		/// <summary>
		/// 从子流程中获得活动
		/// </summary>
		/// <param name="activity">活动</param>
		/// <param name="activityDefList">活动定义</param>
		private static void GetFirstToolActivityFromSubflow(Activity activity,out ArrayList activityDefList)
		{
			//得到对应的子流程定义
			Subflow firstSubflow = (Subflow)activity;
			// The subprocess definition is loaded from the subflow's package and its SubProcessId.
			Process subProcessDef = DefinitionManager.GetProcessDefinition(firstSubflow.Package.Id,firstSubflow.SubProcessId);
			if(subProcessDef == null)
			{
				//工作流模型定义的子流程需要提供引擎Process定义
				activityDefList = null;
			}

			// The list from the subprocess replaces the whole result. The activities found
			// therefore belong to the subprocess definition, which CreateAndStartWfProcess detects
			// by comparing process ids.
			GetFirstToolActivity(subProcessDef.StartActivity,out activityDefList);
		}

		/// <summary>
		/// 获得这个活动经过的转移
		/// </summary>
		/// <param name="activity">活动</param>
		/// <returns>经过的转移</returns>
		public static IList GetTransFrom(Activity activity)
		{
			IList transFrom = new ArrayList();			
			ICollection outgoingTransitions = null;
			try
			{
				// A failure reading the transitions is rethrown as WfException.
				outgoingTransitions = activity.OutgoingTransitions;
			}
			catch(Exception e)
			{
				throw new WfException(e.Message,e);
			}
  
			TransitionRestriction transitionRestriction = activity.TransitionRestriction;
			if(transitionRestriction != null)
			{
				SplitType splitType = transitionRestriction.Split;
				
			}

			// Outgoing transitions are copied into a new list in collection order.
			foreach(Transition transition in outgoingTransitions)
			{
				transFrom.Add(transition);
			}
	
			int iCount = transFrom.Count;
			return transFrom;
		}

		
		/// <summary>
		/// 获得应用程序外部参数
		/// </summary>
		/// <param name="assignmentId">指派id</param>
		/// <param name="outParameters"></param>
		public static void GetAppOutParameters(string assignmentId,out string[] outParameters)
		{
			// An empty id gives null, whereas an assignment with zero parameters gives an empty
			// array.
			if(assignmentId == null || assignmentId.Length == 0)
			{
				outParameters = null;
				return;
			}
			
			// Keys are parsed as integers and sorted, so values come out in numeric key order
			// whatever the Hashtable's order; for example, keys 2, 0, 1 give the values for 0, 1,
			// 2. A non-numeric key makes int.Parse throw.
			Hashtable parameters = WfAssignmentManager.GetWfAssignment(assignmentId).OutFormalParameters;
			int[] indexArr = new int[parameters.Count];
			int count = 0;
			foreach(DictionaryEntry parameter in parameters)
			{
				indexArr[count] = int.Parse(parameter.Key.ToString());
				count ++;
			}
			Array.Sort(indexArr);

			outParameters = new string[parameters.Count];
			for(int i = 0;i < outParameters.Length;i ++)
			{
				// The lookup uses the boxed int from the sorted array, so it relies on the table's
				// keys being stored as int.
				outParameters[i] = parameters[indexArr[i]] . ToString();
			}
		}

		/// <summary>
		/// 获得应用程序外部参数
		/// </summary>
		/// <param name="activityInstId">活动ID</param>
		/// <param name="actualParams"></param>
		/// <returns></returns>
		public string[] GetAppOutParameters(string activityInstId,out Hashtable actualParams)
		{
			if(activityInstId == null || activityInstId.Length == 0)
			{
				actualParams = null;
				return null;
			}

			// The activity instance is resolved by id, then the static overload does the work.
			// This overload is an instance method, so it needs a WfBusinessManager object.
			WfActivity wfActivity = WfFactory.GetWfActivity(activityInstId);
			return GetAppOutParameters(wfActivity,out actualParams);
		}

		/// <summary>
		/// 获得应用程序外部参数
		/// </summary>
		/// <param name="activity">活动</param>
		/// <param name="actualParams">实际参数</param>
		/// <returns>应用程序外部参数</returns>
		public static string[] GetAppOutParameters(WfActivity activity,out Hashtable actualParams)
		{
			if(activity == null)
			{
				actualParams = null;
				return null;
			}
			
			string[] strResults;
			// DefinitionManager also fills actualParams; the returned values get the same numeric
			// key ordering as the assignment overload.
			Hashtable parameters = DefinitionManager.GetAppOutParameters(activity,out actualParams);
			int[] indexArr = new int[parameters.Count];
			int count = 0;			
			foreach(DictionaryEntry parameter in parameters)
			{//得到对应的索引值
				indexArr[count] = int.Parse(parameter.Key.ToString());
				count ++;
			}
			Array.Sort(indexArr);			
			strResults = new string[parameters.Count];
			for(int i = 0;i < strResults.Length;i ++)
			{
				strResults[i] = parameters[indexArr[i]] . ToString();
			}
			return strResults;		
		}

	

		/// <summary>
		///	启动流程
		/// </summary>
		/// <param name="packageId">开发包id</param>
		/// <param name="processDefId">流程定义id</param>
		/// <param name="activityDef">活动定义</param>
		/// <param name="userId">用户ID</param>
		/// <param name="userName">用户姓名</param>
		/// <param name="BOName">业务对象名称</param>
		/// <param name="BOID">业务对象ID</param>
		/// <param name="proInstName">流程实例名称</param>
		/// <param name="assignmentId">指派ID</param>
		/// <param name="parm">参数数组</param>
		/// <returns>流程实例id</returns>
		public static string CreateAndStartWfProcess(string packageId,string processDefId,Activity activityDef,
													 string userId,string userName,string BOName,string BOID,string proInstName,out string assignmentId,params object[] parm)
		{						
			assignmentId = null;
			// Both package and process definition ids are required; activityDef may be null, in
			// which case no context is set and no assignment is looked up.
			if(packageId== null || packageId.Length == 0 || processDefId == null || processDefId.Length == 0)
			{
				throw new ArgumentException();
			}
			
			WfProcess wfProcess;

			try
			{
				// When parm[0] is true, the business object id becomes the process instance key;
				// otherwise a new GUID is used. A non-bool parm[0] fails the cast, and the error
				// surfaces through the catch below.
				wfProcess = WfFactory.CreateWfProcess(packageId,processDefId,parm != null && parm.Length > 0 && (bool)parm[0]?BOID:Guid.NewGuid().ToString(),proInstName);
				if(activityDef != null)
				{
					Hashtable processContext = wfProcess.ProcessContext;
					//这个是区分驱动的节点，在Wf_CanStart时使用
					processContext.Add("@Process.StartImplementationActDefId",activityDef.Id);
					//业务对象id
					processContext.Add("@BizObjId",BOID);
					// Optional parameters, in order: the custom-bill flag, a URL stored under the
					// activity name plus "_url", and a subject. For example, activity "Apply" with
					// {true, "a.aspx", "S"} stores @CustomBill=true, Apply_url="a.aspx" and
					// @TaskSubject1="S", unless a subject is already present.
					if(parm != null && parm.Length > 0)
					{
						processContext.Add("@CustomBill",(bool)parm[0]);
						if(parm.Length > 1)
						{
							processContext[activityDef.Name + "_url"] = (string)parm[1];
							if(!processContext.ContainsKey("@TaskSubject1") && parm.Length > 2)
							{
								processContext.Add("@TaskSubject1",(string)parm[2]);
							}
						}
					}
					// The edited table is written back through the ProcessContext property before
					// the process starts.
					wfProcess.ProcessContext = processContext;
				}
				//注册流程启动信息
				RegisterProcessStartInfo(wfProcess.Key,userId,userName,BOName,BOID);
				//设置发起人
				WfFactory.SetWfProcessInitiator(wfProcess.Key,userId,userName);
				//启动流程
				wfProcess.Start();

				// Registration and initiator are set before Start(), so both exist by the time the
				// process runs.
				WfAssignmentCollection assignmentCollection;

				if(activityDef != null)
				{
					WfActivityCollection conditionActivityCollection = null;
					// A differing process id means the activity came from a subflow. Only the
					// direct successors of the top-level start are searched for a subflow whose
					// SubProcessId matches; if several match, the last one wins, and if none
					// match, an exception is thrown.
					if(activityDef.Process.Id != processDefId)
					{
						//针对于子流程，activityDef与processDefId不一致说明startAct指向了subflow，需要顺着找下去
						Process process = wfProcess.Definition;
						foreach(Transition transition in process.StartActivity.OutgoingTransitions )
						{
							Activity transinActivity= transition.ToActivity;
							if(transinActivity is Subflow && (transinActivity as Subflow).SubProcessId == activityDef.Process.Id)
							{
								//从而得到该子流程定义对应的子流程实例
								conditionActivityCollection = wfProcess.GetActivitiesWithDefinition(transinActivity);
							}

						}
						if(conditionActivityCollection == null)
						{
							throw new Exception("TODO");
						}
					}
					else
					{
						//根据子流程的启动节点定义,得到实例启动节点
						conditionActivityCollection = wfProcess.GetActivitiesWithDefinition(activityDef);
					}

					// For a subflow instance, the assignments are those of the subflow for this
					// user's resource; otherwise they are the activity's assignments in Assigned
					// status. The first assignment of each collection is taken, and a later
					// activity with assignments overwrites an earlier one.
					foreach(WfActivity tmpActivity in conditionActivityCollection)
					{//这里关联到子流程的启动后的第一个任务节点						
						if(tmpActivity.SubflowInstance != null)
						{//子流程								
							assignmentCollection = tmpActivity.SubflowInstance.GetAssignmentList(WfFactory.GetWfResource(userId));						
						}
						else
						{
							assignmentCollection = tmpActivity.GetAssignmentInStatus(AssignmentStatus.Assigned);				
						}								
						if(assignmentCollection != null && assignmentCollection.Count != 0)
						{									
							IEnumerator assignmentEnumerator = assignmentCollection.GetEnumerator();
							assignmentEnumerator.MoveNext();
							assignmentId = (assignmentEnumerator.Current as WfAssignment).Id;
						}
					
					}//循环完所有活动实例
				}
			}
			catch(Exception e)
			{
				// Every failure is rethrown as a plain Exception with the original message and the
				// original as inner exception.
				throw new Exception(e.Message,e);
			}			
			return wfProcess._processInstId;
		}

		/// <summary>
		/// 注册引用的业务对象
		/// </summary>
		/// <param name="businessObjId">业务对象ID</param>
		/// <param name="businessObjName">业务对象名称</param>
		/// <param name="assignmentId">指派ID</param>
		/// <param name="procId">流程实例ID</param>
		public static void RegisterRefBusinessObj(string businessObjId,string businessObjName,string assignmentId,string procId)
		{
			//SQL语句
			string sqlStr = @"
				SELECT * FROM T_WF_RefBusinessObject
					WHERE (FBOId = ?) 
				";

			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",businessObjId,36));

			// Existing rows keep their FBOName and FAssignmentId, and only the process instance is
			// replaced. GetBusinessObjectId, which searches by FAssignmentId, therefore finds only
			// the assignment given at the first registration.
			if(dt.Rows.Count == 0)
			{//插入新的记录行
				sqlStr = @"
					INSERT INTO T_WF_RefBusinessObject
						(FBOId,FBOName,FAssignmentId,FProcInstId)
						VALUES (?,?,?,?)
					";
				DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",businessObjId,36),
										  DbUtils.MakeNVarCharInParam("",businessObjName,50),
										  DbUtils.MakeVarCharInParam("",assignmentId,36),
										  DbUtils.MakeVarCharInParam("",procId,36));
			}
			else
			{//更新已经存在的记录行
				sqlStr = @"Update T_WF_RefBusinessObject Set FProcInstId = ? WHERE FBOId = ?";
				DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",procId,36),
										  DbUtils.MakeVarCharInParam("",businessObjId,36));
			}
		}

		/// <summary>
		/// 解除业务对象的绑定
		/// </summary>
		/// <param name="procInstId">流程实例ID</param>
		public static void UnbindRefBusinessObj(string procInstId)
		{
			//SQL语句
			string sqlStr = @"
					DELETE FROM T_WF_RefBusinessObject WHERE (FProcInstId = ?)
				";

			// Every binding row pointing at the instance is removed.
			DbUtils.RunCommand(sqlStr,DbUtils.MakeVarCharInParam("",procInstId,36));
		}

		/// <summary>
		/// 根据业务对象id、操作和用户id，获得指派id
		/// </summary>
		/// <param name="businessObjId">业务对象id</param>
		/// <param name="userId">用户ID</param>
		/// <param name="operate">操作类型</param>
		/// <returns>指派id</returns>
		public static string GetAssignmentId(string businessObjId,string userId,string operate)
		{
			// Unlike the six-argument overload, an empty object id throws here. The parameter
			// order is object id, user, operation.
			if(businessObjId == null || businessObjId.Length == 0)
			{
				throw new WfException("businessObjId is null");//业务对象ID为空
			}

			string assignmentId = null;
			//SQL语句
			string sqlStr = @"
				SELECT FID FROM T_WF_RunAssignment A,T_WF_RefBusinessObject B
					WHERE (A.FProcessInstID = B.FProcInstId)
					AND (FBOId = ?)
					AND (FResourceId = ?)
					AND (FOperate = ?)
					AND (FStatus = ? OR FStatus = ?)
				";

			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",businessObjId,36),
												   DbUtils.MakeVarCharInParam("",userId,36),
												   DbUtils.MakeNVarCharInParam("",operate,50),
												   DbUtils.MakeNVarCharInParam("FStatus",1.ToString(),50),
												   DbUtils.MakeNVarCharInParam("FStatus",0.ToString(),50));
			//可能有多行记录
			if(dt.Rows.Count > 0)
			{
				// Several open assignments may match; the first row in database order is taken,
				// and the result is null when none match.
				assignmentId = (string)dt.Rows[0]["FID"];
			}

			return assignmentId;
		}

		/// <summary>
		/// 获得指派信息
		/// </summary>
		/// <param name="businessObjId">业务对象ID</param>
		/// <param name="userId">用户</param>
		/// <returns>指派信息</returns>
		public static Hashtable GetAssignmentInfo(string businessObjId,string userId)
		{
			if(businessObjId == null || businessObjId.Length == 0)
			{
				throw new WfException("businessObjId is null");//业务对象ID为空
			}
			
			// The table maps operation to assignment id, but the loop stops after the first row,
			// so it holds at most one entry, and it is empty when nothing is open.
			Hashtable assignmentIdList = new Hashtable();

			string sqlStr = @"
				SELECT Distinct A.FID, A.FOperate
					FROM T_WF_RunAssignment A INNER JOIN
						T_WF_RefBusinessObject B ON A.FProcessInstID = B.FProcInstId
							WHERE (B.FBOId = ?) AND (A.FResourceId = ?) AND (A.FStatus = ? OR A.FStatus = ?)
				";

			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",businessObjId,36),
												   DbUtils.MakeVarCharInParam("",userId,36),
												   DbUtils.MakeNVarCharInParam("FStatus",1.ToString(),50),
												   DbUtils.MakeNVarCharInParam("FStatus",0.ToString(),50));
			if(dt.Rows.Count > 0)
			{
				foreach(DataRow row in dt.Rows)
				{
					assignmentIdList.Add(row["FOperate"], row["FID"]);
					break;
				}
			}

			return assignmentIdList;
		}

		/// <summary>
		/// 判断业务对象是否已绑定流程
		/// </summary>
		/// <param name="businessObjId">业务对象ID</param>
		/// <returns>布尔值</returns>
		public static bool IsProcessBind(string businessObjId)
		{
			if(businessObjId == null || businessObjId.Length == 0)
			{
				throw new WfException("businessObjId is null");//业务对象ID为空
			}

			//SQL语句
			string sqlStr = @"
				SELECT * FROM T_WF_RefBusinessObject
					WHERE (FBOId = ?)
				";

			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,out dt,DbUtils.MakeVarCharInParam("",businessObjId,36));
			// Any binding row for the object counts, whatever the state of its process.
			if(dt.Rows.Count > 0)
			{
				return true;
			}

			return false;

		}

		/// <summary>
		/// 取得指派对应的操作
		/// </summary>
		/// <param name="assignmentId">指派ID</param>
		/// <returns>操作ID</returns>
		public static string GetOperate(string assignmentId)
		{
			if(assignmentId == null || assignmentId.Length == 0)
			{
				throw new WfException("assignmentId is null");//指派ID为空
			}

			//SQL语句
			string sqlStr = @"
					SELECT FOperate
						FROM T_WF_RunAssignment
							WHERE (FID = ?) 
					";
			object operate = DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeVarCharInParam("",assignmentId,36));
			// Null means no assignment row with that id exists.
			if(operate == null)
			{
				return null;
			}

			return DbUtils.GetStringValue(operate);			
		}

		
				
		/// <summary>
		/// 获得业务对象ID
		/// </summary>
		/// <param name="assignmentId">指派ID</param>
		/// <returns>业务对象ID</returns>
		public static string GetBusinessObjectId(string assignmentId)
		{
			if(assignmentId == null || assignmentId.Length == 0)
			{
				throw new WfException("assignmentId is null");//指派ID为空
			}

			//SQL语句
			string sqlStr = @"SELECT FBOId FROM T_WF_RefBusinessObject WHERE FAssignmentId = ?";
			object businessObjectId = DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeVarCharInParam("",assignmentId,36));
			
			if(businessObjectId != null)
			{
				return DbUtils.GetStringValue(businessObjectId);
			}
			// An unmatched id gives an empty string here, whereas GetOperate returns null in the
			// same situation.
			return string.Empty;
		}

	}
}
