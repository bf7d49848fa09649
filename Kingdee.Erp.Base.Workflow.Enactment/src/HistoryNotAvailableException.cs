using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 历史信息不允许使用异常
	/// </summary>
    [Serializable]
	public class HistoryNotAvailableException : WfException
	{
		#region 构造函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public HistoryNotAvailableException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public HistoryNotAvailableException(string message):base(message) 
		{
		}

		/// <summary>
		/// 指定异常信息和内部异常引用的构造函数
		/// </summary>
		public HistoryNotAvailableException(string message, System.Exception inner):base(message, inner) 
		{
			
		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		protected HistoryNotAvailableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) 
		{
				
		}
		#endregion
	}
}
