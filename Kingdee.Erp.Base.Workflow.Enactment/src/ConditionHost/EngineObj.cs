/*
 * A value type pairing a name with a type string; its copies are independent.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment.ConditionHost
{
	internal struct EngineObj
	{

		public string name;


		public string type;
	}
}
