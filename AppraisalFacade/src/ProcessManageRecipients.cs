using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理的收件人（HM_EM_ProcessRecipients）：某员工（发送人）的过程记录发给哪些员工。
    /// </summary>
    public class ProcessManageRecipients
    {
        private readonly Guid _senderId;

        public ProcessManageRecipients(Guid senderId)
        {
            _senderId = senderId;
        }

        /// <summary>
        /// 收件人（ID、Name、PositionName、EMail），按姓名。
        /// </summary>
        public DataTable GetEmployees()
        {
            return ProcessRecipientsDB.GetRecipients(_senderId);
        }

        /// <summary>
        /// 收件人的用户 ID（列 UserId，HRMS_Users.ID）：发消息的页面按它取用户。
        /// </summary>
        public DataTable GetRecipientsIds()
        {
            return ProcessRecipientsDB.GetRecipientUserIds(_senderId);
        }

        public bool IsExistRecipients(Guid recipientId)
        {
            return ProcessRecipientsDB.Exist(_senderId, recipientId);
        }

        public void InsertRecipients(Guid recipientId)
        {
            ProcessRecipientsDB.Add(_senderId, recipientId);
        }

        /// <summary>
        /// 去掉收件人（ids 为以逗号分隔的收件人 ID）。
        /// </summary>
        public void DeleteRecipients(string ids)
        {
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    ProcessRecipientsDB.Remove(_senderId, new Guid(id.Trim()));
                }
            }
        }
    }
}
