/*
 * Application exception type for failures in database operations. It offers the standard
 * constructors, including the protected serialization constructor that lets [Serializable]
 * instances be rebuilt after serialization.
 */
using System;

namespace Kingdee.ERP.HRMS.Common.Exceptions
{
    /// <summary>
    /// 数据库操作时的异常
    /// </summary>
    [Serializable]
    public class BaseDBException : System.ApplicationException
    {
        public BaseDBException(){}
        public BaseDBException(string message) : base(message){}
        public BaseDBException(string message, Exception ex) : base(message, ex){}
        protected BaseDBException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}
    }
}
