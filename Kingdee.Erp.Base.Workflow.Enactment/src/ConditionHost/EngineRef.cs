/*
 * A value type pairing a name with an assembly string; its copies are independent.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment.ConditionHost
{
	internal struct EngineRef
	{

		public string name;


		public string assembly;
	}
}
