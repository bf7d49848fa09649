namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// 招聘计划发布状态
    /// </summary>
    public enum AnnouceStatus
    {
        /// <summary>
        /// 未发布
        /// </summary>
        NotAnnouced = 1,
        /// <summary>
        /// 已经发布
        /// </summary>
        Annouced = 2,
        /// <summary>
        /// 已经结束
        /// </summary>
        Closed = 3
    }

    /// <summary>
    /// 发布渠道枚举
    /// </summary>
    public enum AnnouceType
    {
        /// <summary>
        /// 内部发布
        /// </summary>
        Inside,
        /// <summary>
        /// 外部发布
        /// </summary>
        Outside,
        /// <summary>
        /// 双渠道发布
        /// </summary>
        Both
    }

    /// <summary>
    /// 定岗审批流程状态
    /// </summary>
    public enum EmploymentWorkflowStatus
    {
        /// <summary>
        /// 未启动
        /// </summary>
        NotStart, 
        /// <summary>
        /// 运行中
        /// </summary>
        InProcess,
        /// <summary>
        /// 已经完成
        /// </summary>
        Finished,
        /// <summary>
        /// 已进入录用审批流程（= 运行中）
        /// </summary>
        EmploymentWorkflowed = InProcess,
        /// <summary>
        /// 录用审批流程已启动（= 运行中；录用通知页据此略去“已在录用审批流程中”的人员）
        /// </summary>
        Opened = InProcess
    }

    /// <summary>
    /// 面试结果
    /// </summary>
    public enum InterViewGrade
    {
        /// <summary>
        /// 不合格
        /// </summary>
        NoPass,
        /// <summary>
        /// 优秀
        /// </summary>
        Excellent,
        /// <summary>
        /// 良好
        /// </summary>
        Favorable,
        /// <summary>
        /// 一般
        /// </summary>
        Generic
    }

    /// <summary>
    /// 面试管理状态
    /// </summary>
    public enum InterViewStatus
    {
        /// <summary>
        /// 初始化阶段
        /// </summary>
        Initializtion,
        /// <summary>
        /// 筛选阶段
        /// </summary>
        Filtration,
        /// <summary>
        /// 笔试面试确认阶段
        /// </summary>
        Candidacy,
        /// <summary>
        /// 淘汰
        /// </summary>
        Elimination,
        /// <summary>
        /// 不需面试
        /// </summary>
        NoInterview,
        /// <summary>
        /// 阶段已经确认，无计划
        /// </summary>
        ConfirmAndNoPlan,
        /// <summary>
        /// 应聘人员状态：过程中
        /// </summary>
        Processing,
        /// <summary>
        /// 未通过
        /// </summary>
        NoPass,
        /// <summary>
        /// 已通过不准备录用
        /// </summary>
        PassAndNoHire,
        /// <summary>
        /// 已经入职或者1入账建员工
        /// </summary>
        Hired,
        /// <summary>
        /// 2当即建员工
        /// </summary>
        Hiving
        
    }

    /// <summary>
    /// 人事部收到面试通知回复状态
    /// </summary>
    public enum NoticeReplyStatus
    {
        /// <summary>
        /// 未回复
        /// </summary>
        NotReplied,
        /// <summary>
        /// 已经回复
        /// </summary>
        Replied
    }

    /// <summary>
    /// 招募阶段活动过程状态
    /// </summary>
    public enum PhaseActiviyStatus
    {
        /// <summary>
        /// 未接收
        /// </summary>
        unDeal,
        /// <summary>
        /// 已经保存
        /// </summary>
        Save,
        /// <summary>
        /// 已经提交
        /// </summary>
        Submit,
        /// <summary>
        /// 处理中（= 已经保存）
        /// </summary>
        Doing = Save,
        /// <summary>
        /// 已提交（= 已经提交）
        /// </summary>
        Submited = Submit,
        /// <summary>
        /// 已审核：提交后可修改的阶段记录（= 已经提交）
        /// </summary>
        Audited = Submit,
        /// <summary>
        /// 已完成：直接登记的阶段记录（= 已经提交）
        /// </summary>
        Completed = Submit
    }

    /// <summary>
    /// 岗位的来源
    /// </summary>
    public enum PlanPositionOrigin
    {
        /// <summary>
        /// 人力资源规划
        /// </summary>
        HRPlan,
        /// <summary>
        /// 临时需求分析
        /// </summary>
        TempReq
    }

    /// <summary>
    /// 岗位更新状态
    /// </summary>
    public enum PositionUpdateStatus
    {
        /// <summary>
        /// 未更新
        /// </summary>
        NotUpdated, 
        /// <summary>
        /// 已经更新
        /// </summary>
        Updated,
        /// <summary>
        /// 已提交到人力规划（= 已经更新：导入人力规划后不再重复申请；规划职位删除时改回 0）
        /// </summary>
        Submit = Updated
    }

    /// <summary>
    /// 招聘活动阶段进程运行状态
    /// </summary>
    public enum RecruitActivityRunStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NoStart,
        /// <summary>
        /// 处理中
        /// </summary>
        Processing,
        /// <summary>
        /// 已完成
        /// </summary>
        Finished
    }

    /// <summary>
    /// 需求分析申请类型
    /// </summary>
    public enum ReqAndPlanType
    {
        /// <summary>
        /// 提升岗位需求人数
        /// </summary>
        IncreasePositionNeedingNumber,
        /// <summary>
        /// 减少岗位需求人数
        /// </summary>
        ReducePositionNeedingNumber,
        /// <summary>
        /// 增加岗位
        /// </summary>
        AddPosition,
        /// <summary>
        /// 做岗位减少
        /// </summary>
        RemovePosition,
        /// <summary>
        /// 提升岗位编制人数
        /// </summary>
        IncreaseEmpNumber,
        /// <summary>
        /// 减少岗位编制人数
        /// </summary>
        ReduceEmpNumber
    }

    /// <summary>
    /// 人力资源需求分析提交外部发布状态
    /// </summary>
    public enum ReqApplicationSubmitStatus
    {
        /// <summary>
        /// 未提交
        /// </summary>
        NotSubmit,
        /// <summary>
        /// 已经提交
        /// </summary>
        Submitted
    }

    /// <summary>
    /// 需求来源的分类
    /// </summary>
    public enum ReqCategory
    {
        /// <summary>
        /// 人力资源规划
        /// </summary>
        HRPlan,
        /// <summary>
        /// 临时需求分析
        /// </summary>
        TempReq
    }

    /// <summary>
    /// 人力资源需求分析发送给人力资源部状态
    /// </summary>
    public enum ReqRecruitSendStatus
    {
        /// <summary>
        /// 未发送
        /// </summary>
        NotSent,
        /// <summary>
        /// 已经发送
        /// </summary>
        Sent
    }

    /// <summary>
    /// 人力资源需求分析审批状态
    /// </summary>
    public enum WfApproveStatus
    {
        /// <summary>
        /// 未提交审批
        /// </summary>
        NotSubmit, 
        /// <summary>
        /// 审批中
        /// </summary>
        Approving,
        /// <summary>
        /// 已经审批
        /// </summary>
        Approved, 
        /// <summary>
        /// 审批未通过
        /// </summary>
        NotApproved
    }

    /// <summary>
    /// 用工申请类型（ReqApplication.AppType）：0 人力规划，1 临时申请（见需求申请列表）
    /// </summary>
    public static class ReqAppType
    {
        public const int Plan = 0;
    }

    /// <summary>
    /// 用工申请状态（ReqApplication.Status）：0 未提交，1 已通过，2 审批中，3 未通过（见需求申请列表）。
    /// 推断：按通知新建的申请待提交 = 0（未提交，仍可编辑）
    /// </summary>
    public static class ReqAppStatus
    {
        public const int Submitting = 0;
    }

    /// <summary>
    /// 缺编申请职位的申请类型（ReqPosition.ReqType，CodeConvert.GetRequirementType 的代码，同 ReqAndPlanType）
    /// </summary>
    public static class ReqPosType
    {
        /// <summary>增加职位</summary>
        public const int NewPosition = (int)ReqAndPlanType.AddPosition;
    }

    /// <summary>
    /// 人力规划职位的来源（HRPlanPosition.PlanOrigin）：0 人力规划，其他为部门申请（见人力规划职位列表）
    /// </summary>
    public static class PlanOrigin
    {
        /// <summary>由部门的缺编申请导入（推断：列表把 0 以外的来源显示为“部门申请”）</summary>
        public const int Traditional = 1;
    }

    /// <summary>
    /// 人力规划职位的更新状态（HRPlanPosition.UpdateStatus）：0 未更新，1 已更新
    /// </summary>
    public static class UpdateStatus
    {
        /// <summary>新建，未更新（新建规划职位时为 0）</summary>
        public const int Draft = 0;
    }

    /// <summary>
    /// 人力规划职位的审批状态（HRPlanPosition.ApproveStatus）
    /// </summary>
    public static class ApproveStatus
    {
        /// <summary>新建，未提交（新建规划职位时为 0）</summary>
        public const int Draft = 0;
    }

    /// <summary>
    /// 录用事项
    /// </summary>
    public class EmployItems
    {
        /// <summary>
        /// 应聘者的录用情况：REC_InterView.Status 的代码（CodeConvert.GetApplicantStatus）
        /// </summary>
        public enum ApplicantState
        {
            /// <summary>候选面试</summary>
            Candidate = 2,
            /// <summary>不参加面试</summary>
            notJoin = 4,
            /// <summary>面试未通过</summary>
            Failure = 7,
            /// <summary>面试通过未录用（可录用）</summary>
            DoEmploy = 8,
            /// <summary>后备</summary>
            Reserve = 10
        }
    }
}
