using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class NotAssignedException : WfException
	{
		#region 构造函数

		public NotAssignedException():base() 
		{
		}

		public NotAssignedException(string message):base(message) 
		{
		}

		public NotAssignedException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected NotAssignedException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
