using System;
using System.Runtime.Serialization;

namespace Kingdee.Erp.Base.Workflow.Enactment
{

    /// <summary>
    /// 由业务调用方（外部调用方）提供的上下文数据SB开头的字段被外部方修改了
    /// </summary>
    [SerializableAttribute]
    public class CannotChangeRequesterException : WfException
    {
        /// <summary>
        /// 由业务调用方（外部调用方）提供的上下文数据SB开头的字段被外部方修改了
        /// </summary>
        public CannotChangeRequesterException() { }

        /// <summary>
        /// 由业务调用方（外部调用方）提供的上下文数据SB开头的字段被外部方修改了
        /// </summary>
        public CannotChangeRequesterException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// 由业务调用方（外部调用方）提供的上下文数据SB开头的字段被外部方修改了
        /// </summary>
        public CannotChangeRequesterException(String message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// 由业务调用方（外部调用方）提供的上下文数据SB开头的字段被外部方修改了
        /// </summary>
        protected CannotChangeRequesterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
