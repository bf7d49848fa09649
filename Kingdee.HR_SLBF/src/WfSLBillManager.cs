using System;
using System.Collections;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬审批单据列表（WfSLBillList）：按单据类型、是否走工作流、状态和建立人取单据，删除单据。
    /// </summary>
    public class WfSLBillManager : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_WfSLBill"; }
        }

        public WfSLBillManager()
        {
        }

        private static string Where(Hashtable param, string stateKey, ArrayList prams)
        {
            prams.Add(IntParam("FWorking", Convert.ToInt32(param["working"])));
            prams.Add(IntParam("FServiceType", Convert.ToInt32(param["serviceType"])));
            prams.Add(IntParam("FState", Convert.ToInt32(param[stateKey])));
            prams.Add(GuidParam("FUserID", new Guid(param["createorID"].ToString())));
            return " where FWorking = ? and FServiceType = ? and FState = ? and FUserID = ?";
        }

        /// <summary>
        /// 单据列表。param：working、serviceType、status、createorID，conditionSql 为页面拼好的附加条件（如按主题查找）。
        /// </summary>
        public DataTable GetBillsInfo(Hashtable param)
        {
            ArrayList prams = new ArrayList();
            string strSql = "select FID as ID, FSubject, FCreateDate, FVersionID, FServiceType, FWorking, FState from HR_PL_WfSLBill"
                + Where(param, "status", prams);
            string condition = (string)param["conditionSql"];
            if (condition != null && condition.Trim() != "")
            {
                strSql += " and " + condition;
            }
            return SelectTable(strSql + " order by FCreateDate desc", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        /// <summary>
        /// 是否存在单据。param：working、serviceType、state、createorID。
        /// </summary>
        public bool IsExistBill(Hashtable param)
        {
            ArrayList prams = new ArrayList();
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_WfSLBill" + Where(param, "state", prams),
                (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)))) > 0;
        }

        /// <summary>
        /// 删除单据，ids 以逗号分隔
        /// </summary>
        public void DelBills(string ids)
        {
            foreach (string id in ids.Split(','))
            {
                if (id.Trim() != "")
                {
                    WfSLBillInfo.DelBillInfo(new Guid(id.Trim()));
                }
            }
        }
    }
}
