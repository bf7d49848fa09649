using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class AlreadyRunningException : WfException
	{
		#region 构造函数

		public AlreadyRunningException():base() 
		{
		}

		public AlreadyRunningException(string message):base(message) 
		{
		}

		public AlreadyRunningException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected AlreadyRunningException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
