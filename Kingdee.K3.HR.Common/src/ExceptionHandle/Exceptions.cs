using System;
using System.Runtime.Serialization;

namespace Kingdee.K3.HR.Common.ExceptionHandle
{
    /// <summary>
    /// 登录认证失败
    /// </summary>
    [Serializable]
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message) : base(message) { }
        public AuthenticationException(string message, Exception inner) : base(message, inner) { }
        protected AuthenticationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// 数据检查不通过
    /// </summary>
    [Serializable]
    public class CheckException : Exception
    {
        public CheckException(string message) : base(message) { }
        protected CheckException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// 服务端(或其依赖的服务)不可用
    /// </summary>
    [Serializable]
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
        public ServerException(string message, Exception inner) : base(message, inner) { }
        protected ServerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// 权限检查失败
    /// </summary>
    [Serializable]
    public class SecurityException : Exception
    {
        public SecurityException(string message) : base(message) { }
        public SecurityException(string message, Exception inner) : base(message, inner) { }
        protected SecurityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
