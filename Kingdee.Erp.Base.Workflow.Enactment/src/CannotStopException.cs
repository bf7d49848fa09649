using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 停止异常
	/// </summary>
    [Serializable]
	public class CannotStopException : WfException
	{
		#region 构造函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public CannotStopException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public CannotStopException(string message):base(message) 
		{
		}

		/// <summary>
		/// 指定异常信息和内部异常引用的构造函数
		/// </summary>
		public CannotStopException(string message, Exception inner):base(message, inner) 
		{
			
		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		protected CannotStopException(SerializationInfo info, StreamingContext context):base(info, context) 
		{

		}
		#endregion
	}
}
