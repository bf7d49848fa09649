/*
 * Defines an ArgumentNullException subtype for database-related null arguments; each constructor
 * passes its arguments straight to the matching base constructor and adds no state or behaviour of
 * its own.
 */
using System;
using System.Runtime.Serialization;

namespace Kingdee.ERP.HRMS.Common.Exceptions
{
    [Serializable]
    public class BaseDBArgumentNullException : ArgumentNullException
    {
        public BaseDBArgumentNullException()
        {

        }
        public BaseDBArgumentNullException(string paramName)
            : base(paramName)
        {
        }
        public BaseDBArgumentNullException(string paramName, string message)
            : base(paramName, message)
        {
        }
        /// <summary>
        /// This constructor is the one the runtime calls when rebuilding the exception from
        /// serialized data, and it goes with the Serializable attribute.
        /// </summary>
        public BaseDBArgumentNullException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
