using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// ResultNotAvailableException class is used to represent the result not available exception occurred in the execution of the current step WorkObject. It is a subclass of WfException class.
	/// </summary>
	[Serializable]
	public class ResultNotAvailableException : WfException
	{
		/// <summary>
		/// ResultNotAvailableException Constructor
		/// </summary>
		public ResultNotAvailableException() : base()
		{ }

		/// <summary>
		/// ResultNotAvailableException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		public ResultNotAvailableException(string message) : base(message)
		{ }

		/// <summary>
		/// ResultNotAvailableException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="inner">Inner exception.</param>
		public ResultNotAvailableException(string message, Exception inner) : base(message, inner)
		{ }

		/// <summary>
		/// ResultNotAvailableException Constructor
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected ResultNotAvailableException(SerializationInfo info, StreamingContext context)
			: base (info, context)
		{ }
	}
}
