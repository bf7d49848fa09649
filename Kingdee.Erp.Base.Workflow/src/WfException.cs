using System;
using System.Runtime.Serialization;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// Represents an error that occurs in the workflow.
    /// </summary>
    [Serializable]
    public class WfException : KDException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WfException" /> class.
        /// </summary>
        public WfException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WfException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public WfException(string message)
            : base(message, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WfException" /> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="exception">The exception that is the cause of the current exception.</param>
        public WfException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WfException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected WfException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
