/*
 * A serializable ApplicationException for workflow client errors; every constructor simply passes
 * its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Client
{
	[Serializable]
	public class WfClientException:ApplicationException
	{
		public WfClientException()
			: base()
		{
		}

		public WfClientException(string message) : base(message)
		{
		}

		public WfClientException(string message, Exception inner)
			: base(message,inner)
		{
		}

		/// <summary>
		/// Rebuilds the exception from serialized data during deserialization.
		/// </summary>
		protected WfClientException(SerializationInfo info,StreamingContext context)
			: base(info,context)
		{
		}
	}
}
