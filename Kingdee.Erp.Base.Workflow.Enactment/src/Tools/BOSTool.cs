/*
 * Runs a workflow tool by calling a business object method through the runtime adapter and copying
 * the results into the activity's process context. Run builds an InvokedBussinessObjectInfo from
 * the configured application. It chooses a static or an instance call, orders the In arguments by
 * formal index, calls the adapter, then writes the returned values and the fetched field values
 * into the process context. A failure during the call aborts the process instance, records a
 * ProcessException event and rethrows.
 */
using System;
using System.Collections;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment.Tools
{
	/// <summary>
	/// BOSTool
	/// </summary>
	public class BOSTool : IWfTool
	{
		/// <summary>
		/// Supplies the business object and method names; a tool built without it does nothing when
		/// run.
		/// </summary>
		Application _application;

		public BOSTool()
		{
		}

		/// <param name="application"></param>
		public BOSTool(Application application)
		{
			_application = application;
		}

		/// <param name="tool"></param>
		/// <param name="context"></param>
		/// <param name="prams"></param>
		public void Run(Tool tool, WfContext context, object[] prams)
		{
			// A tool made with the parameterless constructor has no application, so Run returns
			// silently without calling anything.
			if(_application == null)
			{
				return;
			}

			if(WorkflowRuntime.Adapter == null)
			{
				throw new AdepterNullException() ;
			}

			WfActivity activity =  context.ActivityInstance;

			//invoke bos business object
			InvokedBussinessObjectInfo invokingInfo  = new InvokedBussinessObjectInfo();
			invokingInfo.ObjectName = _application.BOName ;
			invokingInfo.ObjectInstId = (string)activity.ProcessContext[tool.BusinessObjectInstId];
			invokingInfo.InvokedMethodName = _application.MethodName ;

			// When the process context holds no instance id, the method is called statically; an
			// empty string counts the same as null.
			if (invokingInfo.ObjectInstId == null || invokingInfo.ObjectInstId.Length == 0)
			{
				invokingInfo.InvokeType = "static";
			}
			else
			{
				invokingInfo.InvokeType = "normal";
			}

			//set  MethodParams
			int i=0;
			string s;
			int index;
			ArrayList indexList = new ArrayList();
			// Collects the keys of actual parameters that match an In formal parameter by index,
			// compared as strings; a key matched by several formal parameters is added once per
			// match.
			foreach(DictionaryEntry de in tool.ActualParameters)
			{
				foreach(FormalParameter fp in tool.Application.FormalParameters.Values)
				{
					int iFPIndex = fp.Index;
					if(iFPIndex.ToString() == de.Key.ToString() && fp.Mode == FormalParameterMode.In)
					{
						indexList.Add(int.Parse(de.Key.ToString()));
					}
				}
			}

			int[] indexArray = (int[]) indexList.ToArray(typeof(int));
			object[] MethodParams = new Object[indexArray.Length];

			// Sorting makes argument position follow formal index: keys 3, 1, 2 are passed as
			// arguments 0, 1, 2 in the order 1, 2, 3.
			System.Array.Sort(indexArray);

			for(i=0;i<indexArray.Length;i++)
			{
				index=indexArray[i];
				ActualParameter ap = (ActualParameter)tool.ActualParameters[index.ToString()];
				s = ap.Value;
				// Two reserved values, compared without case, become a fresh connection info and
				// the process initiator id; any other value names a process context variable whose
				// current value is passed.
				if(s.ToLower() == "@process.conninfo")
				{
					//创建连接对象
					MethodParams[i] = WorkflowRuntime.MakeKDConnectionInfo();
				}
				else if(s.ToLower() == "@process.initiatorid")
				{
					MethodParams[i] = activity.Container.InitiatorId;
				}
				else
				{
					MethodParams[i] = activity.ProcessContext[s];
				}
			}

			invokingInfo.MethodParams = MethodParams; 

			try
			{
				Hashtable dic; 
				invokingInfo.InvokedFieldNames = WfBusinessManager.GetAppOutParameters(activity, out dic); 

				object[] getResult = WorkflowRuntime.Adapter.InvokeBusinessObjMethod(invokingInfo); 

				Hashtable processContext = activity.ProcessContext; 
				foreach (FormalParameter fp in tool.Application.FormalParameters.Values) 
				{
					if (fp.Mode == FormalParameterMode.In)
					{
						ActualParameter actualParameter = (ActualParameter) tool.ActualParameters[fp.Index.ToString()];
						processContext[actualParameter.Value] = getResult[fp.Index]; 
					}
				}

				// GetFieldValues
				string tableName, FieldName; 
				object[] resValue = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(invokingInfo, invokingInfo.ObjectName, 
					invokingInfo.ObjectInstId, out tableName, out FieldName); 
				// The context has to be assigned back before SetResult, because SetResult reads
				// the activity's process context.
				activity.ProcessContext = processContext;  // 一定要先设参数， 因为下面的Set有获取activity process 的Context操作。 

				activity.ProcessContext = WfToolManager.SetResult(activity.ProcessContext, resValue, dic);
			}
			catch ( Exception e )
			{
				// 如果执行方法时抛出了异常, 记录异常信息和流程退回事件记录
				string strError = e.Message; 
				
				// 将流程作废掉。
				context.ProcessInstance.Abort();  // 回退。 							// 流程监控， 记录退回事件
				WfEventAuditManager.ReceiveEvent(EventType.ProcessException, context, strError) ; 
				// 调用出现力异常, 把异常再次抛出
				throw; 
			}
			return ;
		}
	}



}
