using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 无效申请者异常
	/// </summary>
    [Serializable]
	public class InvalidRequesterException : WfException
	{
		#region 构造函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public InvalidRequesterException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public InvalidRequesterException(string message):base(message) 
		{
		}

		/// <summary>
		/// 指定异常信息和内部异常的构造函数
		/// </summary>
		public InvalidRequesterException(string message, Exception inner):base(message, inner) 
		{
			
		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		protected InvalidRequesterException(SerializationInfo info, StreamingContext context):base(info, context)
		{

		}
		#endregion
	}
}
