using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class NotEnabledException : WfException
	{
		#region 构造函数

		public NotEnabledException():base() 
		{
		}

		public NotEnabledException(string message):base(message) 
		{
		}

		public NotEnabledException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected NotEnabledException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
