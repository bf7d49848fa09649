/*
 * Evaluates a workflow condition by compiling and running a script engine for it, then returns the
 * Result left on this object. Check compiles through ConditionHost and saves the source and
 * compiled state under a moniker built from the container id. It then loads that state into a new
 * Runtime, with this object as the RunCondition event source, and runs it. Last, it raises
 * CheckCondition and reads Result.
 */
using System;

using Microsoft.Vsa ;
using Microsoft.Vsa.Hosting ;

using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// WfRunCondition 的摘要说明。
	/// </summary>
	public class WfRunCondition
	{
		string _xpression;
		ConditionType _type;
		bool _result;
		string _containerId;
		Condition _conditionDef; 

		string _language;
		public event System.EventHandler CheckCondition;

		public string ContainerId
		{
			get
			{
				return this._containerId;
			}
		}
	
		public string Language
		{
			get 
			{
				return this._language;
			}
			set
			{
				this._language = value;
			}
		}

		public Condition ConditionDefinition
		{
			get
			{
				return this._conditionDef;
			}

		}
		
		public string Xpression
		{
			get
			{
				return this._xpression;
			}
		}

		public ConditionType Type
		{
			get
			{
				return this._type;
			}
		}
		
		public bool Result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		
		public WfRunCondition()
		{}

		/// <summary>
		/// Copies the expression and type from the definition, starts Result at false and sets the
		/// script language to the Visual Basic engine by default.
		/// </summary>
		public WfRunCondition(Condition condition, string containerId)
		{
			if (condition == null)
			{
				throw new ArgumentNullException("Condition is null."); 
			}

			this._containerId = containerId; 
			this._conditionDef = condition;
			this._xpression = condition.Xpression;
			this._type = condition.Type;
			this._result = false;

			this._language = "Microsoft.VisualBasic.Vsa" ; 

		}

		public bool Check(WfProcess wfProcess)
		{

			ConditionHost.ConditionHost vsaEngine = new ConditionHost.ConditionHost(); 

			ICodeProvider isrcProv  =  new ConditionHost.CodeProvider(); 

			vsaEngine.CreateVsaEngine(this, wfProcess);
			vsaEngine.SetCodeProviderLocal(isrcProv); 

		
			try
			{
				// A failed compile, or any exception while compiling or saving, yields false; any
				// failure while loading or running the runtime below also yields false.
				if(!vsaEngine.VsaEngine.Compile()) 
					return false; 

				bool useDebug = false;
				if (useDebug)
				{
					vsaEngine.ShowIDE(true); 
				} 
				// The runtime below loads from the same moniker, so both strings must stay
				// identical.
				string cacheId = "Kingdee.Erp.Base.Workflow.Enactment://" + this._containerId;
				vsaEngine.SaveEngineSource(cacheId, null); 
				vsaEngine.SaveEngineCompiledState(cacheId, null);

			}
			catch(Exception)
			{
				return false; 
			}


			IRuntime irtm;
			irtm = new Runtime("Enactment", "Kingdee.Erp.Base.Workflow.Enactment://" + this._containerId);
						
			try 
			{
				irtm.SetCodeProviderLocal(isrcProv);
				irtm.Load(null); 
				
				irtm.AddEventSourceObject("ConditionHost.ConditionHandler", "RunCondition", this);
				
				irtm.RootNamespace  = "ConditionHost" ;

				irtm.Run();
			}
			catch(VsaHostException)
			{
				return false;
			}
			catch(Exception)
			{
				return false;
				
			}

			// Result is read after the event is raised, so a value a handler sets there is what
			// Check returns.
			this.CheckCondition(this, EventArgs.Empty);

			return this.Result;
		}
	}
}
