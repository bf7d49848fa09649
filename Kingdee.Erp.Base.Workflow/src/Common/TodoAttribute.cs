/*
 * Marker attribute for any code element, holding an optional text note privately.
 */
using System;

namespace Kingdee.Erp.Base.Workflow.Common
{
	[AttributeUsage(AttributeTargets.All)]
	public class TodoAttribute : System.Attribute
	{
		private string _comment;

		public TodoAttribute()
		{
		}

		public TodoAttribute(string comment) 
		{
			_comment=comment;
		}
	}
}
