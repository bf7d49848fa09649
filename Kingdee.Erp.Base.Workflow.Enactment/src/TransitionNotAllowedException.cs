using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class TransitionNotAllowedException : WfException
	{
		#region 构造函数

		public TransitionNotAllowedException():base() 
		{
		}

		public TransitionNotAllowedException(string message):base(message) 
		{
		}

		public TransitionNotAllowedException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected TransitionNotAllowedException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
