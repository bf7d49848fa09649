/*
 * Pairs an expression string, Xpress, with its ConditionType and has no behaviour of its own.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using System;

	using Kingdee.Erp.Base.Workflow.Model;

	public class ConditionInfo
	{
		public string Xpress;
		public ConditionType Type;
	}
}
