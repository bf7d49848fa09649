using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 尝试开启无效流程异常
	/// </summary>
	[Serializable]
	public class InvalidProcessDefinition : WfException
	{
		#region 构造函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public InvalidProcessDefinition():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public InvalidProcessDefinition(string message):base(message) 
		{

		}

		/// <summary>
		/// 指定异常信息和内部异常引用的构造函数
		/// </summary>
		public InvalidProcessDefinition(string message, Exception exception):base(message, exception) 
		{

		}

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
        protected InvalidProcessDefinition(SerializationInfo info, StreamingContext context)
			: base (info, context)
		{

		}
		#endregion
	}
}
