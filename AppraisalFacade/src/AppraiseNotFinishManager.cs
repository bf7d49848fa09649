using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标考核未完成的提醒（SendMsgForAppraiseNotFinish）：给所选考核对象的当前流程处理者、方案为其指定的目标下达人
    /// 和/或指定的接收人发消息或短信，每个接收人一条，列出他要催办的考核对象。
    /// </summary>
    public class AppraiseNotFinishManager
    {
        #region 字段

        /// <summary>
        /// 目标下达人（AP_Solution_Employee.FType，见 SolutionEmployeeEdit）。
        /// </summary>
        private const int ObjectiveSenderType = 1;

        private readonly Guid _solutionId;
        private readonly Guid _periodId;
        private readonly Guid _senderUserId;
        private string _assignReceiverEmIds = string.Empty;
        // 接收人的用户 ID → 考核对象姓名（ArrayList）
        private readonly Hashtable _receivers = new Hashtable();

        #endregion

        #region 构造

        public AppraiseNotFinishManager(Guid solutionId, Guid periodId, Guid senderUserId)
        {
            _solutionId = solutionId;
            _periodId = periodId;
            _senderUserId = senderUserId;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 指定的接收人（员工 ID，“,”分隔）。
        /// </summary>
        public string AssignReceiverEmIds
        {
            get { return _assignReceiverEmIds; }
            set { _assignReceiverEmIds = value ?? string.Empty; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 定下接收人：selected 为所选的行（PerformerUserId、ActorUserId）；toActor 给当前流程处理者，toAssigned 给指定的接收人，
        /// toObjectSender 给考核对象的目标下达人。
        /// </summary>
        public void PrepareSend(bool toActor, bool toAssigned, bool toObjectSender, DataTable selected)
        {
            _receivers.Clear();
            foreach (DataRow row in selected.Rows)
            {
                DataTable performer = AppraiseNotFinishDB.GetUser(ToGuid(row["PerformerUserId"]));
                if (performer.Rows.Count == 0)
                {
                    continue;
                }
                string name = DbUtils.GetStringValue(performer.Rows[0]["Name"]);
                if (toActor)
                {
                    AddReceiver(ToGuid(row["ActorUserId"]), name);
                }
                if (toObjectSender)
                {
                    foreach (DataRow sender in AppraiseNotFinishDB.GetObjectiveSenders(_solutionId, DbUtils.GetGuidValue(performer.Rows[0]["FEmpID"]), ObjectiveSenderType).Rows)
                    {
                        AddReceiver(AppraiseNotFinishDB.GetUserId(DbUtils.GetGuidValue(sender["EM_ID"])), name);
                    }
                }
                if (toAssigned)
                {
                    foreach (Guid employeeId in PerformerSql.ParseIds(_assignReceiverEmIds))
                    {
                        AddReceiver(AppraiseNotFinishDB.GetUserId(employeeId), name);
                    }
                }
            }
        }

        /// <summary>
        /// 给每个接收人发一条消息。
        /// </summary>
        public void SendMessage()
        {
            foreach (DictionaryEntry receiver in _receivers)
            {
                Message.InsertAlertMessage(Guid.NewGuid(), (Guid)receiver.Key, _senderUserId, Subject, Body((ArrayList)receiver.Value), false);
            }
        }

        /// <summary>
        /// 给每个有手机号码的接收人发一条短信。
        /// </summary>
        public void SendSms()
        {
            foreach (DictionaryEntry receiver in _receivers)
            {
                DataTable user = AppraiseNotFinishDB.GetUser((Guid)receiver.Key);
                string mobile = user.Rows.Count == 0 ? string.Empty : DbUtils.GetStringValue(user.Rows[0]["Mobile"]);
                if (mobile.Length > 0)
                {
                    new SynSendToSmsTask(mobile, Body((ArrayList)receiver.Value)).SendSms();
                }
            }
        }

        private void AddReceiver(Guid userId, string performerName)
        {
            if (userId == Guid.Empty)
            {
                return;
            }
            ArrayList names = (ArrayList)_receivers[userId];
            if (names == null)
            {
                names = new ArrayList();
                _receivers[userId] = names;
            }
            if (!names.Contains(performerName))
            {
                names.Add(performerName);
            }
        }

        private string Subject
        {
            get
            {
                Period period = Period.GetPeriod(_periodId);
                return "目标考核未完成提醒" + (period == null ? string.Empty : "：" + period.Name);
            }
        }

        private static string Body(ArrayList performerNames)
        {
            return "以下考核对象的目标考核尚未完成，请尽快处理：" + string.Join("、", (string[])performerNames.ToArray(typeof(string)));
        }

        private static Guid ToGuid(object value)
        {
            Guid id;
            return Guid.TryParse(Convert.ToString(value), out id) ? id : Guid.Empty;
        }

        #endregion
    }
}
