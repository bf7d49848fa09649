// Stand-in for the platform's base exception (Kingdee.BOS), which cannot be had here: plain
// stand-in, the constructors its callers use.
using System;
using System.Runtime.Serialization;

namespace Kingdee.BOS.SystemFramework
{
    [Serializable]
    public class KDException : ApplicationException
    {
        public KDException()
        {
        }

        /// <param name="message">the text of the error</param>
        public KDException(string message)
            : base(message)
        {
        }

        /// <param name="message">the text of the error</param>
        /// <param name="resourceId">the id of the text in the platform's resource store</param>
        public KDException(string message, string resourceId)
            : base(message)
        {
        }

        public KDException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected KDException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
