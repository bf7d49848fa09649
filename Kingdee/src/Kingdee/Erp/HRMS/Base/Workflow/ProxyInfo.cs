using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 审批代理（HR_WF_Proxy）：代理人在生效与失效日期之间替被代理人审批所列流程（HR_WF_ProxyProcess）。
    /// </summary>
    [Serializable]
    public class ProxyInfo
    {
        #region 属性
        public Guid ID;
        /// <summary>
        /// 代理人（职员）
        /// </summary>
        public Guid AgentID;
        public string Agent = string.Empty;
        /// <summary>
        /// 被代理人（职员）
        /// </summary>
        public Guid PrincipalID;
        public string Principal = string.Empty;
        /// <summary>
        /// 申请用户
        /// </summary>
        public Guid CreatorID;
        public DateTime CreateDate = DateTime.Now;
        public DateTime StartDate;
        public DateTime EndDate;
        public string Note = string.Empty;
        public ProxyStatus Status = ProxyStatus.NotEnable;
        /// <summary>
        /// 代理的流程定义ID
        /// </summary>
        public IList<Guid> ProcessList = new List<Guid>();
        #endregion

        public ProxyInfo()
        {
        }

        internal ProxyInfo(DataRow row)
        {
            ID = DbUtils.GetGuidValue(row["FID"]);
            AgentID = DbUtils.GetGuidValue(row["FAgentID"]);
            Agent = DbUtils.GetStringValue(row["FAgent"]);
            PrincipalID = DbUtils.GetGuidValue(row["FPrincipalID"]);
            Principal = DbUtils.GetStringValue(row["FPrincipal"]);
            CreatorID = DbUtils.GetGuidValue(row["FCreatorID"]);
            CreateDate = DbUtils.GetDateTimeValue(row["FCreateDate"]);
            StartDate = DbUtils.GetDateTimeValue(row["FStartDate"]);
            EndDate = DbUtils.GetDateTimeValue(row["FEndDate"]);
            Note = DbUtils.GetStringValue(row["FNote"]);
            Status = (ProxyStatus)DbUtils.GetInt32Value(row["FStatus"], 0);
            List<Guid> processes = new List<Guid>();
            foreach (DataRow process in new ProxyDB().GetProcessList(ID).Rows)
            {
                processes.Add(new Guid(process["FProcessID"].ToString()));
            }
            ProcessList = processes;
        }

        #region 保存
        /// <summary>
        /// 保存代理及其流程：新代理（ID 为空）以未启用状态加入；返回保存后的代理
        /// </summary>
        public ProxyInfo Save()
        {
            ProxyDB db = new ProxyDB();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["FAgentID"] = AgentID;
            dict["FPrincipalID"] = PrincipalID;
            dict["FNote"] = Note ?? string.Empty;
            dict["FStartDate"] = StartDate;
            dict["FEndDate"] = EndDate;
            if (ID == Guid.Empty)
            {
                ID = Guid.NewGuid();
                dict["FID"] = ID;
                dict["FCreateDate"] = DateTime.Now;
                dict["FCreatorID"] = CreatorID;
                dict["FStatus"] = (int)ProxyStatus.NotEnable;
                db.Insert(dict);
            }
            else
            {
                dict["FID"] = ID;
                db.Update(dict);
            }
            db.ClearProcess(ID);
            if (ProcessList != null)
            {
                foreach (Guid processID in ProcessList)
                {
                    db.AddProcess(ID, processID);
                }
            }
            return new Proxy().GetProxyInfo(ID);
        }

        /// <summary>
        /// 复制为一个新的、未启用的代理（未保存）
        /// </summary>
        public ProxyInfo Copy()
        {
            ProxyInfo copy = (ProxyInfo)MemberwiseClone();
            copy.ID = Guid.Empty;
            copy.Status = ProxyStatus.NotEnable;
            copy.ProcessList = ProcessList == null ? new List<Guid>() : new List<Guid>(ProcessList);
            return copy;
        }

        /// <summary>
        /// 复制并保存为新代理
        /// </summary>
        public ProxyInfo CopyAndSave()
        {
            return Copy().Save();
        }
        #endregion

        #region 检查（规则为推断：已启用的代理不能删除；未启用或停用、且未过失效日期的可启用；已启用的可停用）
        public bool CheckedDelete(out string message)
        {
            message = string.Empty;
            if (Status == ProxyStatus.Enabled)
            {
                message = HRResource.GetResource("已启用的审批代理项目不能删除！", "");
                return false;
            }
            return true;
        }

        public bool CheckedChangeToEnable(out string message)
        {
            message = string.Empty;
            if (Status != ProxyStatus.NotEnable && Status != ProxyStatus.Disabled)
            {
                message = HRResource.GetResource("只有未启用或停用的审批代理项目可以启用！", "");
                return false;
            }
            if (EndDate.Date < DateTime.Today)
            {
                message = HRResource.GetResource("审批代理项目已过失效日期，不能启用！", "");
                return false;
            }
            return true;
        }

        public bool CheckedChangeToDisable(out string message)
        {
            message = string.Empty;
            if (Status != ProxyStatus.Enabled)
            {
                message = HRResource.GetResource("只有已启用的审批代理项目可以停用！", "");
                return false;
            }
            return true;
        }
        #endregion
    }
}
