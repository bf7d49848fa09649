using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 操作申请者异常
	/// </summary>
    [Serializable]
	public class RequesterRequiredException : WfException
	{
		#region 构造函数
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public RequesterRequiredException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public RequesterRequiredException(string message):base(message) 
		{

		}

		/// <summary>
		/// 指定异常信息和内部异常的构造函数
		/// </summary>
		public RequesterRequiredException(string message, Exception inner):base(message, inner) 
		{
		
		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		protected RequesterRequiredException(SerializationInfo info, StreamingContext context):base(info, context) 
		{
				
		}
		#endregion
	}
}
