using System;
using System.Collections.Specialized;

namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// 带附加信息的应用异常；DefaultPublisher 逐项列出 AdditionalInformation
    /// </summary>
    [Serializable]
    public class BaseApplicationException : ApplicationException
    {
        private NameValueCollection additionalInformation = new NameValueCollection();

        public BaseApplicationException()
        {
        }

        public BaseApplicationException(string message) : base(message)
        {
        }

        public BaseApplicationException(string message, Exception inner) : base(message, inner)
        {
        }

        public NameValueCollection AdditionalInformation
        {
            get { return additionalInformation; }
        }
    }
}
