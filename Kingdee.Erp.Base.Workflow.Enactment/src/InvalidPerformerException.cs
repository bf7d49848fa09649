using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 操作者无效异常
	/// </summary>
	[Serializable]
	public class InvalidPerformerException : WfException
	{
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public InvalidPerformerException() 
		{
		}

		/// <summary>
        /// 指定异常信息的构造函数
		/// </summary>
        /// <param name="message">异常信息</param>
		public InvalidPerformerException(string message) : base(message)
		{
		}


		/// <summary>
        /// 制定异常信息和一个指定当期异常的内部异常的引用的构造函数
		/// </summary>
        /// <param name="message">异常信息</param>
        /// <param name="inner">引发当前异常的异常</param>
		public InvalidPerformerException(string message, Exception inner) : base (message, inner)
		{
			
		}

		/// <summary>
        /// 反序列化的构造函数
		/// </summary>
        /// <param name="info">保存序列化对象数据的Serializationinfo</param>
        /// <param name="context">有关所引序列化流的源或目标的StreamingContext</param>
		protected InvalidPerformerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		}
}
