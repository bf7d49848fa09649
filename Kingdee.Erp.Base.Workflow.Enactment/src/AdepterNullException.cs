using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Adepter对象为空异常
	/// </summary>
    [Serializable]
	public class AdepterNullException : WfException
	{
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public AdepterNullException():base() 
		{
		}

		/// <summary>
		/// 指定异常信息的构造函数
		/// </summary>
		public AdepterNullException(string message):base(message) 
		{
		}

		/// <summary>
		/// 指定异常信息和内部异常的构造函数
		/// </summary>
        public AdepterNullException(string message, Exception inner)
            : base(message, inner)
            {
			
            }

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
        protected AdepterNullException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {

            }
    }
}
