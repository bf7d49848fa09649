using Kingdee.K3.HR.Common.Model;
using System.Collections.Generic;
using System.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// F7组件接口定义
    /// </summary>
    public interface IF7Service
    {
        /// <summary>
        /// 返回F7参数
        /// </summary>
        /// <returns></returns>
        F7Parameter GetF7Parameter();

        /// <summary>
        /// 获取指定分组的关键字值
        /// </summary>
        /// <param name="id">分组主键</param>
        /// <returns></returns>
        string GetGroupKeyValue(string id);

        /// <summary>
        /// 得到分组信息
        /// </summary>
        /// <returns></returns>
        DataTable GetGroupData();

        /// <summary>
        /// 得到数据数据
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        DataTable GetDetailData(List<F7FieldCondition> conditionList);

        /// <summary>
        /// 得到数据数据(无人员权限控制)
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        DataTable GetDetailDataWithoutPerssion(List<F7FieldCondition> conditionList);

        /// <summary>
        /// 设置列表过滤条件
        /// </summary>
        /// <param name="businessCondition"></param>
        void SetBusinessCondition(object businessCondition);

        /// <summary>
        /// The permission string's format is not defined here; implementations decide how to read
        /// it before they filter GetDetailData, while GetDetailDataWithoutPerssion skips that
        /// filtering.
        /// </summary>
        void SetPermissionRight(string permissionRight);
    }

    /// <summary>
    /// 任务计划管理组件接口定义
    /// </summary>
    public interface IScheduleService
    {
        /// <summary>
        /// 运行计划任务
        /// </summary>
        void Run(Schedule schedule);
    }


    /// <summary>
    /// The numeric values 0 and 1 are explicit, so they stay fixed if the members are reordered;
    /// keep them unchanged wherever they are stored or passed as numbers.
    /// </summary>
    public enum OperationTypeEnum
    {
        /// <summary>
        /// 添加
        /// </summary>
        Insert = 0,
        /// <summary>
        /// 更新
        /// </summary>
        Update = 1
    }
}
