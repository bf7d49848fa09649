using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class InvalidStateException : WfException
	{
		#region 构造函数

		public InvalidStateException():base() 
		{
		}

		public InvalidStateException(string message):base(message) 
		{
		}

		public InvalidStateException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected InvalidStateException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
