using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class CannotCompleteException : WfException
	{
		#region 构造函数

		public CannotCompleteException():base() 
		{
		}

		public CannotCompleteException(string message):base(message) 
		{
		}

		public CannotCompleteException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected CannotCompleteException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
