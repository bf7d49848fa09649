/*
 * Exception type derived from WfException whose constructors only forward to the base; the
 * protected serialization constructor lets this [Serializable] type be rebuilt on deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 当指向活动对象的实现类及程序集没有找到时引发的异常
	/// </summary>
	[Serializable()]
	public class SourceNotAvailableException:WfException
	{
		public SourceNotAvailableException() : base()
		{
		}

		public SourceNotAvailableException(string message) : base(message)
		{
		}

		public SourceNotAvailableException(string message,Exception inner) : base(message,inner)
		{
		}

		protected SourceNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
