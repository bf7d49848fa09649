using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    #region 人员类型
    /// <summary>
    /// 人员类型
    /// </summary>
    public enum AttendeeType
    {
        /// <summary>
        /// 职员
        /// </summary>
        Person = 0,
        /// <summary>
        /// 当前用户指定的人员
        /// </summary>
        User,
        /// <summary>
        /// 外部人员
        /// </summary>
        ExternalPerson,
        /// <summary>
        /// 申请人
        /// </summary>
        Applicant,
        /// <summary>
        /// 联系人
        /// </summary>
        ContactPerson,
        /// <summary>
        /// 公司
        /// </summary>
        Company,
        /// <summary>
        /// 部门
        /// </summary>
        OrganizationalUnit,
        /// <summary>
        /// 客户
        /// </summary>
        Customer,
        /// <summary>
        /// 意向方
        /// </summary>
        InterestedParty
    }

    /// <summary>
    /// 审核状态
    /// </summary>
    public enum AuditStatus
    {
        /// <summary>
        /// 审核不通过
        /// </summary>
        NoPass = -1,
        /// <summary>
        /// 未启动
        /// </summary>
        Deactivate =0,
        /// <summary>
        /// 运行中
        /// </summary>
        Running =1,
        /// <summary>
        /// 已完成
        /// </summary>
        Completed =2
    }

    /// <summary>
    /// 报名状态
    /// </summary>
    public enum EmpSubmitStatus
    {
        /// <summary>
        /// 放弃报名
        /// </summary>
        Cancel = -1,
        /// <summary>
        /// 未报名
        /// </summary>
        Deactivate = 0,
        
        /// <summary>
        /// 已报名
        /// </summary>
        Completed =1
    }

    /// <summary>
    /// 通知结果
    /// </summary>
    public enum InformStatus
    {
        /// <summary>
        /// 未启动
        /// </summary>
        Deactivate = 0,
        /// <summary>
        /// 运行中
        /// </summary>
        Running,
        /// <summary>
        /// 已完成
        /// </summary>
        Completed
    }

    /// <summary>
    /// 考察成绩
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 不合格
        /// </summary>
        NoPass =-1,
        /// <summary>
        /// 未启动
        /// </summary>
        Deactivate = 0,
        /// <summary>
        /// 进行中
        /// </summary>
        Running,
        /// <summary>
        /// 缺考
        /// </summary>
        NoSummary,
        /// <summary>
        /// 评分中
        /// </summary>
        Summaring,
        /// <summary>
        /// 合格
        /// </summary>
        Completed
    }

    /// <summary>
    /// 发起类型
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// 从系统直接发起
        /// </summary>
        New = 0,
        /// <summary>
        /// 根据
        /// </summary>
        FromSystem,
        /// <summary>
        /// 从需求管理发起
        /// </summary>
        FromRequirement,
        /// <summary>
        /// 从自主报名发起
        /// </summary>
        FromPersonal,
        /// <summary>
        /// 从规划反写
        /// </summary>
        FromProgram
    }
    #endregion
}
