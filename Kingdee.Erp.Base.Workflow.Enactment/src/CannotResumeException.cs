using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 无法恢复异常
	/// </summary>
[Serializable]
	public class CannotResumeException : WfException
	{
		#region 构造函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public CannotResumeException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public CannotResumeException(string message):base(message) 
		{
		}

		/// <summary>
		/// 指定异常信息和指向内部异常的引用的构造函数
		/// </summary>
		public CannotResumeException(string message, Exception inner):base(message, inner) 
		{
			
		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
        protected CannotResumeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
		
            }
		#endregion
	}
}
