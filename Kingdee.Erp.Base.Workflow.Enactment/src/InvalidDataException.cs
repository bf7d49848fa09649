using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    [Serializable]
	public class InvalidDataException : WfException
	{
		#region 构造函数

		public InvalidDataException():base() 
		{
		}

		public InvalidDataException(string message):base(message) 
		{
		}

		public InvalidDataException(string message, Exception inner):base(message, inner) 
		{
			
		}

		protected InvalidDataException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
