using System;
using System.Data;
using System.Text;

namespace Kingdee.HR_SLBF.SLSystemBF
{
    /// <summary>
    /// 薪酬审批单据（定薪申请 WfSLWageApply、调薪申请 WfSLAdjustmentApply、申请报表 WfSLApplyRpt）：单据头（WfSLBillInfo）和单据上
    /// 职员的薪酬行——单据的记录（HR_PL_SalaryLayout_DefProp.FBillID，别名 A）及其金额（HR_PL_SalaryLayout_DefAmount，B），列由
    /// SLHistoryTitleAndSql 按单据的项目和属性生成。也是提交工作流的业务对象（ID）。
    /// </summary>
    public class WfSLBill : WfSLBillInfo
    {
        public WfSLBill()
        {
        }

        public WfSLBill(Guid billID)
            : base(billID)
        {
        }

        /// <summary>
        /// 薪酬记录所在的单据（单据已删除时，取记录的版本）
        /// </summary>
        public static WfSLBill GetWfSLBill(Guid hisID)
        {
            DataTable dt = SelectTable("select FBillID, FVersionID from HR_PL_SalaryLayout_DefProp where FID = ?", GuidParam("FID", hisID));
            WfSLBill bill = new WfSLBill(dt.Rows[0]["FBillID"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[0]["FBillID"]);
            if (bill.VersionID == Guid.Empty)
            {
                bill.VersionID = (Guid)dt.Rows[0]["FVersionID"];
            }
            return bill;
        }

        /// <summary>
        /// 单据的薪酬行（sqlSelect 为 SLHistoryTitleAndSql.SqlSelect），按职员代码
        /// </summary>
        public DataTable GetKDSpreadData(string sqlSelect)
        {
            return SelectTable("select " + sqlSelect + SLReport.RecordFrom + " where A.FBillID = ? order by C.Code", GuidParam("FBillID", ID));
        }

        /// <summary>
        /// 一条薪酬记录（hisID）的行
        /// </summary>
        public DataTable GetKDSpreadData(string sqlSelect, string hisID)
        {
            return SelectTable("select " + sqlSelect + SLReport.RecordFrom + " where A.FID = ?", GuidParam("FID", new Guid(hisID)));
        }

        /// <summary>
        /// 单据的薪酬行，列按单据的项目和属性（同定薪单）
        /// </summary>
        public DataTable GetKDSpreadData()
        {
            StringBuilder sql = new StringBuilder("A.FID, A.EM_ID, C.Code, C.Name");
            foreach (DataRow dr in GetSalaryItemSchema().Rows)
            {
                sql.Append(", B." + Col(dr["FEmpField"].ToString()));
            }
            return GetKDSpreadData(sql.ToString());
        }

        /// <summary>
        /// 申请报表的行：单据上的职员（empIds 为以逗号分隔的 EM_ID，空时为全部）
        /// </summary>
        public DataTable GetSLApplyData(string sqlSelect, string empIds)
        {
            string sql = "select " + sqlSelect + SLReport.RecordFrom + " where A.FBillID = ?";
            if (empIds != null && empIds.Trim() != "")
            {
                sql += " and A.EM_ID in (" + SLGradeModify.GuidList(empIds) + ")";
            }
            return SelectTable(sql + " order by C.Code", GuidParam("FBillID", ID));
        }

        /// <summary>
        /// 从单据中删除薪酬行（记录ID 以逗号分隔）
        /// </summary>
        public void DelDataByIds(string ids)
        {
            foreach (string table in new string[] { "HR_PL_DefGrade", "HR_PL_SalaryLayout_DefAmount" })
            {
                Execute("delete from " + table + " where FID in (select FID from HR_PL_SalaryLayout_DefProp where FBillID = ? and FID in (" + SLGradeModify.GuidList(ids) + "))",
                    GuidParam("FBillID", ID));
            }
            Execute("delete from HR_PL_SalaryLayout_DefProp where FBillID = ? and FID in (" + SLGradeModify.GuidList(ids) + ")", GuidParam("FBillID", ID));
        }

        /// <summary>
        /// 单据状态：2 已提交（薪酬行审批中），4 已生效（薪酬行启用，启用日为今天，未填生效日期的生效日期为今天；推断）
        /// </summary>
        public void SetStatus(int state)
        {
            State = state;
            Execute("update HR_PL_WfSLBill set FState = ? where FID = ?", IntParam("FState", state), GuidParam("FID", ID));
            if (state == 2 || state == 4)
            {
                Execute("update HR_PL_SalaryLayout_DefAmount set FStatus = ?, FEnabledDate = case when ? = 4 then ? else FEnabledDate end,"
                    + " FValidDate = case when ? = 4 then coalesce(FValidDate, ?) else FValidDate end"
                    + " where FID in (select FID from HR_PL_SalaryLayout_DefProp where FBillID = ?)",
                    IntParam("FStatus", state == 4 ? (int)OperateStatus.Enabled : (int)OperateStatus.Approving), IntParam("S1", state),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FEnabledDate", DateTime.Now), IntParam("S2", state),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FValidDate", DateTime.Today), GuidParam("FBillID", ID));
            }
        }

        /// <summary>
        /// 保存单据：主题和页面改动的薪酬行（dt 为 KDSpread 的改动表，列为 SLHistoryTitleAndSql 的字段：A.FID 行，
        /// B.项目_B 金额，B.FRecordeTypeID、B.FReasonID、B.FValidDate、B.FIsAgree、B.FCheckUser、B.FRemark）
        /// </summary>
        public void SaveData(DataTable dt, string subject)
        {
            Subject = subject == null || subject.Trim() == "" ? Subject : subject;
            Execute("update HR_PL_WfSLBill set FSubject = ? where FID = ?", TextParam("FSubject", Subject), GuidParam("FID", ID));
            if (dt == null || !dt.Columns.Contains("A.FID"))
            {
                return;
            }
            DataTable items = GetSalaryItemSchema();
            foreach (DataRow row in dt.Rows)
            {
                Guid recID = new Guid(row["A.FID"].ToString());
                foreach (DataRow item in items.Rows)
                {
                    string column = "B." + item["FEmpField"] + "_B";
                    if (dt.Columns.Contains(column))
                    {
                        Execute("update HR_PL_SalaryLayout_DefAmount set " + Col(item["FEmpField"].ToString()) + " = ? where FID = ?", DecimalParam("Value", row[column]), GuidParam("FID", recID));
                    }
                }
                SetField(dt, row, "B.FRecordeTypeID", "FRecordType", recID, true);
                SetField(dt, row, "B.FReasonID", "FReason", recID, true);
                SetField(dt, row, "B.FCheckUser", "FCheckUser", recID, false);
                SetField(dt, row, "B.FRemark", "FRemark", recID, false);
                if (dt.Columns.Contains("B.FValidDate"))
                {
                    Execute("update HR_PL_SalaryLayout_DefAmount set FValidDate = ? where FID = ?", DateParam("FValidDate", row["B.FValidDate"].ToString()), GuidParam("FID", recID));
                }
                if (dt.Columns.Contains("B.FIsAgree"))
                {
                    string agree = row["B.FIsAgree"].ToString().Trim().ToLower();
                    Execute("update HR_PL_SalaryLayout_DefAmount set FIsAgree = ? where FID = ?", IntParam("FIsAgree", agree == "1" || agree == "true" ? 1 : 0), GuidParam("FID", recID));
                }
            }
        }

        private static void SetField(DataTable dt, DataRow row, string column, string field, Guid recID, bool guid)
        {
            if (dt.Columns.Contains(column))
            {
                Execute("update HR_PL_SalaryLayout_DefAmount set " + field + " = ? where FID = ?",
                    guid ? ObjectGuidParam(field, row[column]) : TextParam(field, row[column].ToString()), GuidParam("FID", recID));
            }
        }
    }
}
