/*
 * Wraps a WfClient obtained from WfClient.GetClient. The parameterless constructor uses the
 * Assembly client and also sets WorkflowRuntime.Adapter from a new BOSManager, while the
 * InvokeType constructor leaves the adapter untouched.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using Kingdee.Erp.Base.Workflow.WfAdapter;
	using Kingdee.Erp.Base.Workflow.Common;
	using KD = Kingdee.BOS.SystemFramework;

	public class WfClientManager
	{
		private WfClient _wfClient;
		public WfClientManager()
		{
			_wfClient = WfClient.GetClient(InvokeType.Assembly);
			WorkflowRuntime.Adapter = new BOSManager().Adapter;
		}

		public WfClientManager(InvokeType invokeType)
		{
			_wfClient = WfClient.GetClient(invokeType);
		}
		
		public WfClient Client
		{
			get{return _wfClient;}
		}
	}
}
