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
        public Guid ID { get; set; } // 属性：工作流按属性名 ID 取业务对象的ID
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

        #region 单据的薪酬项目和属性

        /// <summary>
        /// 记下单据所用的薪酬项目和属性：方案中的薪酬项目（定薪单 serviceType 1 取定薪的，调薪单 2 取调薪的）和方案选中的属性
        /// </summary>
        public static void AddBillSchemaInfo(Guid billID, Guid versionID, int serviceType)
        {
            Execute("delete from HR_PL_WfSLBillSchema where FBillID = ?", GuidParam("FBillID", billID));
            Execute("insert into HR_PL_WfSLBillSchema (FBillID, FType, FRefID, FSequence) select ?, 1, FSItemID, FSequence from HR_PL_StandardSItem"
                + " where FVersionID = ? and " + (serviceType == 2 ? "FIsAdjust" : "FIsWage") + " = 1", GuidParam("FBillID", billID), GuidParam("FVersionID", versionID));
            Execute("insert into HR_PL_WfSLBillSchema (FBillID, FType, FRefID, FSequence) select ?, 2, FPropertyID, FSequence from HR_PL_VersionProperty"
                + " where FVersionID = ? and Fselected = 1", GuidParam("FBillID", billID), GuidParam("FVersionID", versionID));
        }

        /// <summary>
        /// 单据的薪酬项目：FID, FItemID, FEmpField, FITEMNAME, FITEMNAME_CHT, FITEMNAME_EN（按顺序）；其列在金额表中都已建好
        /// </summary>
        public DataTable GetSalaryItemSchema()
        {
            DataTable dt = SelectTable("select I.FID, P.FItemID, P.FEmpField, P.FItemName as FITEMNAME, P.FItemName_CHT as FITEMNAME_CHT, P.FItemName_EN as FITEMNAME_EN"
                + " from HR_PL_WfSLBillSchema S inner join HR_PL_SLItem I on I.FID = S.FRefID inner join t_PAItem P on P.FItemID = I.FItemID"
                + " where S.FBillID = ? and S.FType = 1 order by S.FSequence, P.FEmpField", GuidParam("FBillID", ID));
            foreach (DataRow dr in dt.Rows)
            {
                SalaryItem.AddItemColumns(dr["FEmpField"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// 单据的属性：FID, FFieldName, FFieldName_CHT, FFieldName_EN, SqlFieldName（记录表中的列 "表!字段"，都已建好）, FDataType, FLength, FPrecision
        /// </summary>
        public DataTable GetSalaryPropSchema()
        {
            return EntityProp.AddPropColumns(SelectTable("select P.FID, P.FFieldName, P.FFieldName_CHT, P.FFieldName_EN, P.FSqlTableName || '!' || P.FSqlFieldName as SqlFieldName,"
                + " P.FDataType, E.FLength, E.FPrecision from HR_PL_WfSLBillSchema S inner join HR_V_PL_EntityPropPool P on P.FID = S.FRefID"
                + " left join HR_PL_EntityProp E on E.FID = P.FID where S.FBillID = ? and S.FType = 2 order by S.FSequence", GuidParam("FBillID", ID)));
        }

        #endregion
    }
}
