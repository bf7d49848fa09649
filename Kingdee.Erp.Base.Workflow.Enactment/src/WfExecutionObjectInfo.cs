/*
 * Holds a read-only snapshot of a workflow execution object loaded from a database row, and
 * interprets its dotted state string. The internal constructor calls BaseInit, which copies the
 * F-prefixed columns into fields through DbUtils.GetValue. The state properties then classify
 * State by prefix. WorkflowState splits open from closed, WhileOpen and WhyNotRunning refine open
 * states, and HowClosed refines closed ones; each of the last three throws when asked about the
 * wrong branch. ValidStates lists which of the six known states the object may move to next.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public abstract class WfExecutionObjectInfo : MarshalByRefObject
	{
		private static readonly string ModuleName = typeof (WfExecutionObjectInfo).FullName;
		internal string _packageId;
		internal string _processDefId;
		internal string _processInstId;
		private string _key; 

		private string _name;

		private string _description;

		private int _priority;

		private string _state;

		private DateTime _lastStateTime;

		private DateTime _creationTime;

		/// <summary>
		/// The six known state strings, two or three dotted levels deep; ValidStates copies this
		/// array on each call, so its removals never alter it.
		/// </summary>
		private readonly string[] _validStates = new string[]{
																 "open.running",
				"open.not_running.not_started","open.not_running.suspended",
				"closed.completed","closed.terminated","closed.aborted"
			};

		internal WfExecutionObjectInfo(DataRow data)
		{
			BaseInit(data);
		}

		protected void BaseInit(DataRow data)
		{
			DbUtils.GetValue(data, "FKey", out _key);
			DbUtils.GetValue(data, "FName", out _name);
			DbUtils.GetValue(data, "FDescription", out _description);
			// Priority is the only column read with an explicit fallback, -1.
			DbUtils.GetValue(data, "FPriority", out _priority, -1);
			DbUtils.GetValue(data, "FState", out _state);
			DbUtils.GetValue(data, "FLastStateTime", out _lastStateTime);
			DbUtils.GetValue(data, "FCreationTime", out _creationTime);

			DbUtils.GetValue(data, "FPackageId", out _packageId);
			DbUtils.GetValue(data, "FProcessDefId", out _processDefId);
			DbUtils.GetValue(data, "FProcessInstId", out _processInstId);
			
		}

		public WorkflowState WorkflowState
		{
			get
			{
				string state = this.State;
				// Any state not starting with "open", including an unrecognised one, counts as
				// Closed.
				if (state.StartsWith("open"))
					return WorkflowState.Open;
				else
					return WorkflowState.Closed;
			}
		}

		public WhileOpenType WhileOpen
		{
			get
			{
				string state = State;
				if (state.StartsWith("open.not_running"))
				{
					return WhileOpenType.NotRunning;
				}
				else if (state=="open.running")
				{
					return WhileOpenType.Running;
				}
				else
				{
					throw new WfException("object already closed.");
				}
			}
		}

		public WhyNotRunningType WhyNotRunning
		{
			get
			{

				string state = this.State;

				// Example: "open.not_running.suspended" passes this prefix test, fails the
				// not_started match, and yields Suspended.
				if (state.StartsWith("open.not_running"))
				{
					if (state=="open.not_running.not_started")
					{
						return WhyNotRunningType.NotStarted;
					}
					else
					{
						return WhyNotRunningType.Suspended;
					}
				}
				else if (state.StartsWith("closed"))
				{
					throw new WfException("object already closed.");
				}
				else
				{
					// Reached for "open.running" or any state that is neither not-running nor
					// closed.
					throw new AlreadyRunningException();
				}
			}
		}

		public HowClosedType HowClosed
		{
			get
			{
				string state = this.State;
				if (state.StartsWith("closed"))
				{
					if (state =="closed.completed")
					{
						return HowClosedType.Completed;
					}
					else if (state =="closed.terminated")
					{
						return HowClosedType.Terminated;
					}
					else
					{
						// Any closed state other than completed or terminated maps to Aborted.
						return  HowClosedType.Aborted;
					}
				}
				else
				{
					throw new WfException("object is openning");
				}
			}
		}

		public IList ValidStates
		{
			get
			{
				ArrayList validStateList = new ArrayList(_validStates);

				string state = this.State;

				// IndexOf == 0 acts as a prefix test; a closed object has no further transitions.
				if (state.IndexOf("closed") == 0)
				{
					return new ArrayList();
				}
				else if (state.IndexOf("open") != 0)
				{
					throw new WfException("Currently in an unknown state.");
				}

				// Example: from "open.running" four states remain, suspended and the three closed
				// ones.
				if (state == "open.running")
				{
					validStateList.Remove("open.running");
					validStateList.Remove("open.not_running.not_started");

					return validStateList;
				}
				else if (state == "open.not_running.not_started")
				{
					// From a not-started state only "open.running" remains.
					validStateList.Remove("open.not_running.not_started");
					validStateList.Remove("open.not_running.suspended");
					validStateList.Remove("closed.completed");
					validStateList.Remove("closed.terminated");
					validStateList.Remove("closed.aborted");
					return validStateList;
				}
				else if (state == "open.not_running.suspended")
				{
					// From a suspended state only "open.running" remains as well.
					validStateList.Remove("open.not_running.suspended");
					validStateList.Remove("open.not_running.not_started");
					validStateList.Remove("closed.completed");
					validStateList.Remove("closed.terminated");
					validStateList.Remove("closed.aborted");
					return validStateList;
				}

				// An open state outside the known list yields an empty list rather than an error.
				return new ArrayList();
			}
		}

		
		public string State
		{
			get{return _state;}
		}
		
		public string Name
		{
			get{return _name;}
		}
		
		public string Key
		{
			get{return _key;}
		}
		
		public string Description
		{
			get{return _description;}
		}
		
		public int Priority
		{
			get{return _priority;}
		}
		
		public DateTime LastStateTime
		{
			get{return _lastStateTime;}
		}
		
		public DateTime CreationTime
		{
			get{return _creationTime;}
		}
	}
}
