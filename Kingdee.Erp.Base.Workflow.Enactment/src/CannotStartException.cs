using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// CannotStartException class is used to represent the cannot start exception occurred in the execution of the current step WorkObject. It is a subclass of WfException class.
	/// </summary>
	[Serializable]
	public class CannotStartException : WfException
	{
		/// <summary>
		/// CannotStartException Constructor
		/// </summary>
		public CannotStartException() : base()
		{ }

		/// <summary>
		/// CannotStartException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		public CannotStartException(string message) : base(message)
		{ }

		/// <summary>
		/// CannotStartException Constructor
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="inner">Inner exception.</param>
		public CannotStartException(string message, Exception inner) : base(message, inner)
		{ }

		/// <summary>
		/// CannotStartException Constructor
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected CannotStartException(SerializationInfo info, StreamingContext context)
			: base (info, context)
		{ }
	}
}
