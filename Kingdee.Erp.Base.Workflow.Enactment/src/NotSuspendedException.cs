using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// NotSuspendedException class is used to represent the not suspended exception occurred in the execution of the current step WorkObject. It is a subclass of WfException class.
	/// </summary>
	[Serializable]
	public class NotSuspendedException : WfException
	{
		/// <summary>
		/// NotSuspendedException Constructor
		/// </summary>
		public NotSuspendedException() : base()
		{ }

		/// <summary>
		/// NotSuspendedException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		public NotSuspendedException(string message) : base(message)
		{ }

		/// <summary>
		/// NotSuspendedException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="inner">Inner exception.</param>
		public NotSuspendedException(string message, Exception inner) : base(message, inner)
		{ }

		/// <summary>
		/// NotSuspendedException Constructor
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected NotSuspendedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
