extern alias workflow;
using System;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using workflow::Kingdee.Erp.Base.Workflow;
using BaseDB = workflow::Kingdee.ERP.HRMS.Data.BaseDB;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 借调调回业务（处理程序 6，推断同撤消页面的业务类型）的数据处理程序：调回单为 Wf_biz_TransferInInfo（019 的 TransferInDB），
    /// 所调回的借调调出单为 Wf_biz_TransferOutInfo（IsValidStatus 1 已生效、IsTransferIn 0 未调回）。生效时职员不再借调
    /// （借调调入的职位除去），主职为调回的职位（C_PositionID），调出单记为已调回（推断）。
    /// </summary>
    public class TransferInHandler : PersonnelBillHandler
    {
        public TransferInHandler(Service service)
            : base(service)
        {
        }

        protected override BaseDB BillDB { get { return TransferInDB.Instance; } }
        protected override string EmployeeKey { get { return "借调对象"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=借调对象", "TransferOutID=借调调出ID#ID", "C_PositionID=借调后调回的职位#ID",
                    "ApplicationDate=申请日期", "TransferInDate=拟生效日期" };
            }
        }

        protected override void TakeEffect(Guid id)
        {
            Guid emId = DbUtils.GetGuidValue(BillValue(id, "EM_ID"));
            DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE EmID = ? AND TempTransferType = 1", DbUtils.MakeGuidInParam("EmID", emId));
            DbUtils.RunCommand("UPDATE ORG_Position_Employee SET PositionID = ?, TempTransferType = NULL WHERE EmID = ? AND IsPrimary = 1",
                DbUtils.MakeGuidInParam("PositionID", DbUtils.GetGuidValue(BillValue(id, "C_PositionID"))), DbUtils.MakeGuidInParam("EmID", emId));
            DbUtils.RunCommand("UPDATE Wf_biz_TransferOutInfo SET IsTransferIn = 1 WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", DbUtils.GetGuidValue(BillValue(id, "TransferOutID"))));
        }

        /// <summary>
        /// 借调类型（借调调出单的 TransferOutType）的名称，按语言（zh-cht、en，其余为简体）取：
        /// 借调类型为基础资料项目 HR_Base_Item（推断，同合同类别）；没有时为空串
        /// </summary>
        public static string GetTransferTypeName(Guid typeId, string cultureName)
        {
            string column = "FName";
            switch ((cultureName ?? "").ToLower())
            {
                case "zh-cht":
                    column = "FName_CHT";
                    break;
                case "en":
                    column = "FName_EN";
                    break;
            }
            return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT " + column + " FROM HR_Base_Item WHERE FItemID = ?",
                DbUtils.MakeGuidInParam("FItemID", typeId)));
        }
    }
}
