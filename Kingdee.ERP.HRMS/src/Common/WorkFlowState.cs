namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 单据在审批流中的状态（考勤单据的 HR_ATS_BillSubject.FStatus：0 保存、1 提交、2 审批中、5 审批完成）。
    /// 请假页面对已完成或已删除的单据只供查看。
    /// </summary>
    public enum WorkFlowState
    {
        /// <summary>
        /// 审批完成（推断：即考勤单据的已批准状态 5）
        /// </summary>
        Finshed = 5,
        /// <summary>
        /// 已删除（推断：单据主题已不存在，ATSSubjectInfo.GetStatusByBillID 返回 -1）
        /// </summary>
        Delete = -1
    }
}
