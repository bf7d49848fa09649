using System;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 借调调回业务的数据处理程序：调回单为 Wf_biz_TransferInInfo（019 的 TransferInDB），所调回的借调调出单为
    /// Wf_biz_TransferOutInfo（IsValidStatus 1 已生效、IsTransferIn 0 未调回）。
    /// </summary>
    public class TransferInHandler : BizInfoHandler
    {
        public TransferInHandler(Service service)
            : base(service)
        {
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
