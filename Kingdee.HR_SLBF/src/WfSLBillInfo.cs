using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬审批单据（定薪 FServiceType=1，调薪 FServiceType=2）的单据头。
    /// FWorking：1 走工作流，2 不走工作流直接生效；FState：1 新建，2 已提交，4 已生效。
    /// </summary>
    public class WfSLBillInfo : SLBFBase
    {
        public Guid ID = Guid.Empty;
        public string Subject = "";
        public Guid VersionID = Guid.Empty;
        public int ServiceType;
        public int Working;
        public int State = 1;
        public Guid UserID = Guid.Empty;
        public DateTime CreateDate = DateTime.Now;

        protected override string TableName
        {
            get { return "HR_PL_WfSLBill"; }
        }

        public WfSLBillInfo()
        {
        }

        /// <summary>
        /// 读取已保存的单据头；单据不存在时只带上 ID，保存时新增。
        /// </summary>
        public WfSLBillInfo(Guid billID)
        {
            ID = billID;
            DataTable dt = SelectTable("select * from HR_PL_WfSLBill where FID = ?", GuidParam("FID", billID));
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                Subject = row["FSubject"].ToString();
                VersionID = row["FVersionID"] == DBNull.Value ? Guid.Empty : (Guid)row["FVersionID"];
                ServiceType = Convert.ToInt32(row["FServiceType"]);
                Working = Convert.ToInt32(row["FWorking"]);
                State = Convert.ToInt32(row["FState"]);
                UserID = row["FUserID"] == DBNull.Value ? Guid.Empty : (Guid)row["FUserID"];
                CreateDate = Convert.ToDateTime(row["FCreateDate"]);
            }
        }

        /// <summary>
        /// 保存单据头：已存在则更新，否则新增
        /// </summary>
        public void Save()
        {
            IDbDataParameter[] prams = new IDbDataParameter[] {
                TextParam("FSubject", Subject), GuidParam("FVersionID", VersionID), IntParam("FServiceType", ServiceType),
                IntParam("FWorking", Working), IntParam("FState", State), GuidParam("FUserID", UserID),
                DbUtils.MakeDateTimeInParam("FCreateDate", CreateDate), GuidParam("FID", ID) };
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_WfSLBill where FID = ?", GuidParam("FID", ID))) > 0)
            {
                Execute("update HR_PL_WfSLBill set FSubject = ?, FVersionID = ?, FServiceType = ?, FWorking = ?, FState = ?, FUserID = ?, FCreateDate = ? where FID = ?", prams);
            }
            else
            {
                Execute("insert into HR_PL_WfSLBill (FSubject, FVersionID, FServiceType, FWorking, FState, FUserID, FCreateDate, FID) values (?, ?, ?, ?, ?, ?, ?, ?)", prams);
            }
        }

        /// <summary>
        /// 删除单据头
        /// </summary>
        public static void DelBillInfo(Guid billID)
        {
            Execute("delete from HR_PL_WfSLBill where FID = ?", GuidParam("FID", billID));
        }
    }
}
