/*
 * Holds MessageAttachment objects in an ArrayList, either empty or built from a DataTable whose
 * first column holds attachment Guids. It also carries a settable reference to the owning Message,
 * which both constructors leave null.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    public class MessageAttachmentCollection
    {
        #region Fields
        private ArrayList m_array;
        private Message _msg;
        #endregion



        #region constructors
        //*****************************************************************************************
        public MessageAttachmentCollection()
        {
            m_array = new ArrayList();
        }

        public MessageAttachmentCollection(DataTable dt)
        {
            m_array = new ArrayList();		
            Guid aId;
            for (int i=0; i< dt.Rows.Count; i++)
            {
                // Column 0 is unboxed straight to Guid, so a DBNull or non-Guid value throws
                // InvalidCastException; one MessageAttachment is made per row.
                aId = (Guid)dt.Rows[i][0];
                m_array.Add(new MessageAttachment(aId));
            }
        }
        //*****************************************************************************************
        #endregion


        /// <summary>
        /// 消息记录
        /// </summary>
        public Message Message
        {   
            // 读取消息内部编号属性
            get
            {
                return _msg;
            }
            // set函数 - 设置消息内部编号属性
            set
            {
                _msg = value;
            }
        }
    }
}
