namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 工资系统用户的数据权限设置（t_User.FDataVokeType 的位）：CheckPermiss 为按工资项目检查权限
    /// （推断：值 2，同 016 PARightDB.IsNeedCheckRight 所测的位）。
    /// </summary>
    public enum PaItemSetting
    {
        CheckPermiss = 2
    }
}
